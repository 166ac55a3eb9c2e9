/*
 * Sets up the current level when the scene starts: it shows the level's object and its storyboard,
 * picks a random skybox, and turns off radar, indicator and touch controls for three seconds until
 * waitPlease turns them back on. If Level is above the Levels count, only the last level is shown,
 * with no storyboard or skybox change.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelManager : MonoBehaviour {
	
	public Material[] skyBox;
	public Light dlight;
	public GameObject[] storyBoard;
	public List<GameObject> Levels = new List<GameObject>();
	public GameObject Player;
	public GameObject touchControl;

	void Start(){
		int i = Random.Range(0, skyBox.Length);
		if(Preferences.Instance.Level <= Levels.Count){
			Levels[Preferences.Instance.Level-1].gameObject.SetActive(true);
			storyBoard[Preferences.Instance.Level-1].SetActive(true);
			Player.GetComponent<RadarSystem>().enabled= false;
			Player.GetComponent<Indicator>().enabled= false;
			touchControl.SetActive(false);
			StartCoroutine(waitPlease());
			RenderSettings.skybox=skyBox[i];
		}
		else{
			Levels[Levels.Count-1].gameObject.SetActive(true);
		}
	}

	IEnumerator waitPlease(){
		yield return new WaitForSeconds(3f);
		storyBoard[Preferences.Instance.Level-1].SetActive(false);
		Player.GetComponent<RadarSystem>().enabled=true;
		Player.GetComponent<Indicator>().enabled=true;
		touchControl.SetActive(true);
	}
}
