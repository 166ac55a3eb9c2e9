using UnityEngine;

/// <summary>
/// Moves the camera smoothly toward Target; PlayerControl points it at the wreck when the player dies.
/// </summary>
public class CameraSmoothFollow : MonoBehaviour {

	public GameObject Target;
	public float smoothing = 2f;

	void LateUpdate(){
		if(Target != null){
			transform.position = Vector3.Lerp(transform.position, Target.transform.position, smoothing * Time.deltaTime);
		}
	}
}
