/*
 * Holds the global sound-effect and music switches as 1 for on or 0 for off, loaded from
 * PlayerPrefs in Awake.
 */
using UnityEngine;

public class MyAudioSettings : MonoBehaviour 
{
    #region Variables
    public static int background = 1,soundEffects = 1;

    #endregion
    // Use this for initialization
    void Awake () 
	{
		AudioListener.volume = 0;
		if(PlayerPrefs.HasKey("SFX"))
		   soundEffects = PlayerPrefs.GetInt("SFX");
		if(PlayerPrefs.HasKey("BackgroundSound"))
		background = PlayerPrefs.GetInt("BackgroundSound");
		AudioListener.volume = 1;



	}
	
    /// <summary>
    /// Saves the inverse of the current value and returns the saved value, so a soundEffects of 1
    /// saves and returns 0.
    /// </summary>
    public static int ToggleSaveSoundEffectsSettings()
    {
        PlayerPrefs.SetInt("SFX",1-soundEffects);
        PlayerPrefs.Save();
        return PlayerPrefs.GetInt("SFX");
    }
    public static int ToggleSaveBackgroundSoundSettings()
    {
        PlayerPrefs.SetInt("BackgroundSound",1-background);
        PlayerPrefs.Save();
        return PlayerPrefs.GetInt("BackgroundSound");
    }
}
