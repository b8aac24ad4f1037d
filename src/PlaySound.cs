/*
 * Provides static audio helpers. Awake registers this object's AudioSource as the background music
 * source and this component as Click, and each play method first checks the switches in
 * MyAudioSettings.
 */
using UnityEngine;

public class PlaySound : MonoBehaviour 
{
    #region Fields
    public static AudioSource audioEffect = null;
    public AudioClip buttonClickSound;

	public static GameObject instance;
	public static PlaySound Click;
	public static bool Done = false;

    #endregion

    // Use this for initialization
    void Awake () 
    { 
		audioEffect = audio;

		instance = gameObject;
		Click = this;
		if(PlayerPrefs.HasKey("BackgroundSound"))
			MyAudioSettings.background =  PlayerPrefs.GetInt("BackgroundSound");
    }
    void Start()
    {
		
        BgMusicCheck();
        AudioListener.volume = 1;
    }
	
	#region PlayingSounds
	public static void PlayEffect(AudioSource audioSrc,AudioClip clip,float volume = 1,bool loop = false)
	{
		if(MyAudioSettings.soundEffects == 1)
		{
			// A looping request plays audioSrc's own assigned clip; clip and volume apply only to
			// one-shots.
			if(loop)
			audioSrc.Play();
			else audioSrc.PlayOneShot(clip,volume);
		}
	}
	
	public static void PlayClipAtPoint(AudioClip clip,Vector3 position,float volume = 1)           
	{
		if(MyAudioSettings.soundEffects == 1)
			AudioSource.PlayClipAtPoint(clip,position,volume);
	}
	
	public static void BgMusicCheck()
	{
		if(MyAudioSettings.background == 1)
		{

			audioEffect.Play();
            
		}
		else
			audioEffect.Pause();
    }
	#endregion

	public static void PauseBgMusic()
	{
		audioEffect.Pause();	
		// Lets other scripts on this object react to the pause; no error is raised when none
		// handles PauseBGSound.
		instance.SendMessage("PauseBGSound",SendMessageOptions.DontRequireReceiver);
	}
	public void PlayButtonSound()
	{
		if(MyAudioSettings.soundEffects == 1)
			AudioSource.PlayClipAtPoint(buttonClickSound,transform.position,MyAudioSettings.soundEffects);
	}
}
