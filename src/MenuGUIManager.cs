/*
 * Runs the main menu scene, where each button handler shows one of the home, map, settings, help
 * or quit panels and triggers an ad. Start syncs the sound and music toggle icons with
 * MyAudioSettings, and opens the map view when LevelControl left a "Level" request in PlayerPrefs.
 * Escape steps back through the panels. Once MapLoadLevel starts a scene load, the stored
 * AsyncOperation disables Escape and drives the loading slider.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuGUIManager : MonoBehaviour
{
	
	public GameObject LiveView;
	public GameObject MapView;
	public GameObject SettingsPanel;
    public GameObject HelpPanel;
	public GameObject QuitPanel;
	
	public GameObject musicOn,musicOnS;
	public GameObject musicOff, musicOffS;
	
	public GameObject soundOn, soundOnSetting;
	public GameObject soundOff, soundOffSetting;
	
	/// <summary>
	/// MapLoadLevel sets this; while it is non-null, Escape is ignored and Update copies its
	/// progress into LevelLoader.
	/// </summary>
	AsyncOperation Level;
	
	public Slider LevelLoader;


	public static MenuGUIManager instance;
    public GameObject scene1;
	
	// Use this for initialization
	void Start ()
	{
		instance = this;
		bool status = MyAudioSettings.soundEffects ==1;
		
		soundOff.SetActive(!status);
		soundOn.SetActive(status);

		soundOffSetting.SetActive(!status);
		soundOnSetting.SetActive(status);
		
		status = MyAudioSettings.background ==1;
		
		musicOff.SetActive(!status);
		musicOn.SetActive(status);

		musicOffS.SetActive(!status);
		musicOnS.SetActive(status);


		// The key is deleted after reading, so the map view opens only on the first menu load
		// after a level's menu button.
		if(PlayerPrefs.HasKey("MenuWindow"))
		{
			if(PlayerPrefs.GetString("MenuWindow") == "Level")
			{
                HelpPanel.SetActive(false);
				LiveView.SetActive (false);
				MapView.SetActive (true);
				SettingsPanel.SetActive (false);
			}
			PlayerPrefs.DeleteKey("MenuWindow");
		}

        StartApp.StartAppWrapper.showSplash();

        print("MainMenu Splash And Banner");
        AdsManager.Instance.ShowBannnerAtTop();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Escape from the home view opens the quit panel; from the map, settings or quit panel it
		// returns home, and from help it leaves help.
		if(Input.GetKeyDown(KeyCode.Escape) && Level==null)
		{
			if(LiveView.activeInHierarchy)
					MenuQuitButton_Click();
			else if(MapView.activeInHierarchy || SettingsPanel.activeInHierarchy || QuitPanel.activeInHierarchy)
					MenuBackButton_Click();
            else if (HelpPanel.activeInHierarchy)
                helpBack();
         
		}
		if(Level!=null)
		{
			LevelLoader.value = Level.progress;
		}

	}
	
	public void MenuStartButton_Click()
	{
		LiveView.SetActive (false);
		MapView.SetActive (true);

		print("Start xxxxxxx Btn");
		AdsManager.Instance.ShowInterstitial();
	}
	
	public void MenuBackButton_Click()
	{
	
		PlaySound.BgMusicCheck();
		if(MapView.activeInHierarchy) 
		{
			LiveView.SetActive (true);
			MapView.SetActive (false);
			SettingsPanel.SetActive(false);
			QuitPanel.SetActive(false);

			print("escape back to mainmenu frome to levelMenu");
			AdsManager.Instance.ShowUnityadd();

		}
		else if(SettingsPanel.activeInHierarchy)
		{
			LiveView.SetActive (true);
			MapView.SetActive (false);
			SettingsPanel.SetActive(false);
			QuitPanel.SetActive(false);

			print("escape back to mainmenu frome to SettingPenel");
			AdsManager.Instance.ShowStartApp();

		}
		else if(QuitPanel.activeInHierarchy)
		{
			LiveView.SetActive (true);
			MapView.SetActive (false);
			SettingsPanel.SetActive(false);
			QuitPanel.SetActive(false);

			print("escape back to mainmenu frome to QuitPanel");
			AdsManager.Instance.ShowStartApp();

		}
	}
	
	public void MenuQuitButton_Click()
	{
		PlaySound.PauseBgMusic();
		QuitPanel.SetActive(true);
		LiveView.SetActive (false);
		MapView.SetActive(false);
		SettingsPanel.SetActive (false);

		print("QuitBtn And Escape working both");
		AdsManager.Instance.ShowHeyzapp();


	}

	public void MenuSettingsButton_Click()
	{
		SettingsPanel.SetActive(true);
		print("SettingBtn");
		QuitPanel.SetActive(false);
		LiveView.SetActive (false);
		MapView.SetActive (false);

		AdsManager.Instance.ShowInterstitial();

	}
	
	public void MapLoadLevel()
	{


        // Whether scene1 is active picks which level manager loads the selected level; only this
        // branch hides the banner.
        if (scene1.activeSelf)
        {
            Level = GUIlevelManager.instance.loadSelectedLevel();
            // Shows the slider's parent object, which holds the loading display.
            LevelLoader.transform.parent.gameObject.SetActive(true);


            print("Hide Banner In GamePlay");
            AdsManager.Instance.HideBannner();

        
        }
        else
        {
            Level = GUIlevelManager1.instance.loadSelectedLevel();
            LevelLoader.transform.parent.gameObject.SetActive(true);

            print("level xxxxxxxxx");
        }


	}

	/// <summary>
	/// status is the new on or off state. Each branch sets soundEffects to the opposite value and
	/// lets the toggle save 1 minus it, so true ends saved and returned as 1 and false as 0.
	/// </summary>
	public void MenuSound_click(bool status)
	{
		soundOff.SetActive(!status);
		soundOn.SetActive(status);
		
		soundOnSetting.SetActive(status);
		soundOffSetting.SetActive(!status);
		
		if(status)
		{	
			MyAudioSettings.soundEffects = 0;
			MyAudioSettings.soundEffects = MyAudioSettings.ToggleSaveSoundEffectsSettings();

		}
		else
		{
			MyAudioSettings.soundEffects = 1;
			MyAudioSettings.soundEffects = MyAudioSettings.ToggleSaveSoundEffectsSettings();
		}
		print(status+""+MyAudioSettings.soundEffects);
	}
	
	public void MenuMusic_click(bool status)
	{
		musicOff.SetActive(!status);
		musicOn.SetActive(status);
		
		musicOffS.SetActive(!status);
		musicOnS.SetActive(status);
		
		// This uses the same inversion as the sound toggle, so true ends with background saved as
		// 1; BgMusicCheck then plays or pauses music to match.
		if(status)
		{	
			MyAudioSettings.background = 0;
			MyAudioSettings.background = MyAudioSettings.ToggleSaveBackgroundSoundSettings();
		}
		else
		{
			MyAudioSettings.background = 1;
			MyAudioSettings.background = MyAudioSettings.ToggleSaveBackgroundSoundSettings();
		}
		print (status+""+MyAudioSettings.background);

		PlaySound.BgMusicCheck();
	}

    public void help()
    {
        print("HelpBtn");

        HelpPanel.SetActive(true);
        LiveView.SetActive(false);
        MapView.SetActive(false);
        SettingsPanel.SetActive(false);
        

        AdsManager.Instance.ShowInterstitial();
    }

    public void helpBack()
    {
        print("HelpBack and Escape");

        HelpPanel.SetActive(false);
        LiveView.SetActive(true);
        MapView.SetActive(false);
        SettingsPanel.SetActive(false);

        AdsManager.Instance.ShowStartApp();
    }
}
