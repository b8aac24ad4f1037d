// Stand-in for the renderer's motion blur image effect: there is no renderer, so it only holds enabled.
using UnityEngine;

public class MotionBlur : MonoBehaviour { }
