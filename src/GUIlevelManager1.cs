using UnityEngine;

/// <summary>
/// Loads the level picked on the menu's second level map.
/// </summary>
public class GUIlevelManager1 : GUIlevelManager
{
	public static new GUIlevelManager1 instance;

	void Awake ()
	{
		instance = this;
	}
}
