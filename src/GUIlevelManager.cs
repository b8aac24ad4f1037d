using UnityEngine;

/// <summary>
/// Loads the level picked on the menu's first level map.
/// </summary>
public class GUIlevelManager : MonoBehaviour
{
	public static GUIlevelManager instance;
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
