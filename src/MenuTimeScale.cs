/*
 * Resets time to normal speed on load, then forces timeScale back to 1 on every physics step.
 */
using UnityEngine;

public class MenuTimeScale : MonoBehaviour 
{

	
	void Awake () 
	{
		Time.timeScale = 1;
		Time.fixedDeltaTime = 0.02f;
	}
	
	void FixedUpdate () 
	{
		Time.timeScale = 1;
	}
}
