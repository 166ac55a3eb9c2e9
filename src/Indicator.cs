using UnityEngine;

/// <summary>
/// The enemy direction indicator; LevelManager and GameManager only switch it on and off.
/// </summary>
public class Indicator : MonoBehaviour {
}
