using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts the level's kills and headshots and shows them on the clear and failed dialogs.
/// </summary>
public class GameScores : MonoBehaviour
{
	public static GameScores instance;
	public int kills, headshots;
	public Text KillsMC, HeadshotsMC, Kills, Headshots;

	void Awake ()
	{
		instance = this;
	}

	public void UpdateComplete ()
	{
		KillsMC.text = "" + kills;
		HeadshotsMC.text = "" + headshots;
	}

	public void UpdateFailed ()
	{
		Kills.text = "" + kills;
		Headshots.text = "" + headshots;
	}
}
