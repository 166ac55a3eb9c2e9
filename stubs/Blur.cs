// Stand-in for the Standard Assets Blur image effect (a renderer effect, not rebuilt): only its switch.
using UnityEngine;

public class Blur : MonoBehaviour
{
}
