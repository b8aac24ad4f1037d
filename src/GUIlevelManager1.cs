using UnityEngine;

/// <summary>
/// Loads the level picked on one of the menu's level maps.
/// </summary>
public class GUIlevelManager1 : MonoBehaviour
{
	public static GUIlevelManager1 instance;
	/// <summary>
	/// Build index of the level picked on this map.
	/// </summary>
	public int selectedLevel;

	void Awake ()
	{
		instance = this;
	}

	public AsyncOperation loadSelectedLevel ()
	{
		return Application.LoadLevelAsync(selectedLevel);
	}
}
