using UnityEngine;
using System.Collections;

/// <summary>
/// Flashes the hit overlay for a moment when an enemy bullet or rocket strikes the player.
/// </summary>
public class HittedGUI : MonoBehaviour {

	public GameObject overlay;

	public void HittedBullet(){
		StartCoroutine(Flash(0.1f));
	}

	public void HittedMissile(){
		StartCoroutine(Flash(0.3f));
	}

	IEnumerator Flash(float seconds){
		overlay.SetActive(true);
		yield return new WaitForSeconds(seconds);
		overlay.SetActive(false);
	}
}
