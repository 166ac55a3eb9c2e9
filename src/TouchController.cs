using UnityEngine;

/// <summary>
/// The on-screen touch pad. LevelManager switches its object off during the story screen, and then
/// every axis reads 0.
/// </summary>
public class TouchController : MonoBehaviour {

	public float GetAxis(string axisName){
		return gameObject.activeInHierarchy ? Input.GetAxis(axisName) : 0f;
	}
}
