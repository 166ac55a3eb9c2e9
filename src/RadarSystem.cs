using UnityEngine;

/// <summary>
/// The player's radar; LevelManager and GameManager only switch it on and off.
/// </summary>
public class RadarSystem : MonoBehaviour {
}
