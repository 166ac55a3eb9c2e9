using UnityEngine;

/// <summary>
/// Sits on the main camera; PlayerControl looks it up and calls nothing on it.
/// </summary>
public class CameraShake : MonoBehaviour {
}
