/*
 * Runs one level's state machine. Every status change goes through GameStatusChange, which stores
 * the new GameStatus and starts or pauses music. It then shows the matching dialogs through
 * ChangeDialogStatus, which pauses or restores Time.timeScale and calls UpdateAdsStatus. Update
 * feeds it Escape-key pause toggles and map closing, and copies the player's countdown into the
 * HUD. Clearing a level computes a score and, through UpdatePrefs, saves progress to PlayerPrefs.
 * Once LevelLoader starts an async scene load, the stored AsyncOperation blocks every later status
 * change and drives the loading slider.
 */
using UnityEngine;
using UnityEngine.UI;
public class LevelControl : MonoBehaviour 
{

    public GameStatus gameStatus;
    /// <summary>
    /// The panels are switched as a set by ChangeDialogStatus; levelLoadingObj must have a Slider
    /// child, which Update fills with load progress.
    /// </summary>
    public GameObject playDialog,joystick,pauseDialog,clearDialog,failedDialog, levelLoadingObj,Radar;

	/// <summary>
	/// savedTimeScale is the scale restored after a pause; totalTime is the timer value captured in
	/// Start, used to report elapsed time.
	/// </summary>
	float savedTimeScale,totalTime=0;
	/// <summary>
	/// This is non-null only after LevelLoader runs; from then on GameStatusChange ignores every
	/// request.
	/// </summary>
	AsyncOperation level;

	public static LevelControl instance;

	public bool locked = false;

	public FPSPlayer fpsPlayerScript;
	int totalGameScore;
	// Use this for initialization
	void Awake () {
	
		instance = this;
	}
	
	void Start () 
    {
		savedTimeScale = Time.timeScale;
		// The postfix increment passes the old value while the field already holds the next enum
		// value, so the equality guard passes and the inspector's starting status is applied with
		// its music and dialogs.
		GameStatusChange(gameStatus++);
        totalTime = fpsPlayerScript.Leveltimer;
    }

    public Text Timetext;
    public Text LevelTime,LevelTimeMC,GameScoreText;

	void Update () 
    {
	
		// Escape toggles between pause and resume only during play; in any other status it is
		// ignored here.
		if(gameStatus == GameStatus.Playing || gameStatus == GameStatus.Resume || gameStatus == GameStatus.Pause)
		{
			if(pauseDialog.activeInHierarchy == false && Input.GetKeyDown(KeyCode.Escape))
				GameStatusChange(GameStatus.Pause);
			else if(pauseDialog.activeInHierarchy && Input.GetKeyDown(KeyCode.Escape))
				GameStatusChange(GameStatus.Resume);
		}
		
		// While the map is shown, a left click or Escape closes it and resumes play.
		if(IndicatorDistance.isShowingMap && (Input.GetKeyDown(KeyCode.Mouse0) || Input.GetKeyDown(KeyCode.Escape)))
		{
			IndicatorDistance.isShowingMap = false;
			MapButton_Click(false);
		}
		
		if(level!=null)
			levelLoadingObj.GetComponentInChildren<Slider>().value = level.progress;
		// The countdown label stops updating once the player has no hit points or the timer
		// reaches zero, so the last shown value stays.
		if (fpsPlayerScript.hitPoints > 0 && fpsPlayerScript.Leveltimer>0) {

			Timetext.text = fpsPlayerScript.Leveltimer.ToString("f0");
		} 
    }

    /// <summary>
    /// Formats seconds as zero-padded mm:ss. For example, 125 gives minutes 2 and seconds 5, so
    /// "02:05", and zero or less gives "00:00".
    /// </summary>
    string GetTimeString(float levelTimer)
    {
        if (levelTimer <= 0)
        {
            return "00:00";
        }

        float minutes = Mathf.Floor(levelTimer / 60);
        float seconds = Mathf.Floor(levelTimer % 60);

        string minText = (minutes < 10) ? "0" : System.String.Empty;
        string secText = (seconds < 10) ? "0" : System.String.Empty;
        return minText + minutes + ":" + secText + seconds;
    }

	public void MapButton_Click(bool show)
	{
		if(show)
		{
			InputControl.lockControls = true;
			IndicatorDistance.isShowingMap = true;
			GameStatusChange(GameStatus.defaultStatus);
		}
		else
		{
			InputControl.lockControls = false;
			GameStatusChange(GameStatus.Resume);
		}
	}
	
	/// <summary>
	/// Leaves a PlayerPrefs note that MenuGUIManager.Start reads to pick its panel, then loads the
	/// scene after the current one.
	/// </summary>
	public void MenuButton_Click(bool level)
	{
		GameStatusChange(GameStatus.defaultStatus);
		if(level)
			PlayerPrefs.SetString("MenuWindow","Level");
		else PlayerPrefs.SetString("MenuWindow","Home");
		LevelLoader(Application.loadedLevel+1);
	}
    public void OnClickHome()
    {
        Application.LoadLevel(0);
        print("Home");
		AdsManager.Instance.ShowUnityadd();
    }
	public void Rate_Click()
	{
		PlaySound.Click.PlayButtonSound();
		Application.OpenURL("https://play.google.com/store/apps/developer?id=ExampleStudio");
	}
	
	/// <summary>
	/// Requests are ignored when the status is unchanged, a load is under way or locked is set.
	/// Each case updates music and dialogs, and UpdatePrefs runs after every request that gets past
	/// the guard.
	/// </summary>
	public void GameStatusChange(GameStatus gs)
	{
		if(gs==gameStatus || level!=null || locked)
			return;
		switch (gs) 
		{	
		case GameStatus.defaultStatus:			
			gameStatus = gs;	
			PlaySound.BgMusicCheck();
			ChangeDialogStatus();
			break;
		case GameStatus.Resume:
			gameStatus = gs;
			PlaySound.BgMusicCheck();
			 Radar.SetActive (true);
			ChangeDialogStatus();
			break;
		case GameStatus.Playing:			
			gameStatus = gs;
			PlaySound.BgMusicCheck();
			ChangeDialogStatus();
			break;	
		case GameStatus.Pause:
			gameStatus = gs;
			PlaySound.PauseBgMusic();
			 Radar.SetActive (false);
			ChangeDialogStatus();
			break;
		case GameStatus.Restart:
			gameStatus = gs;
			PlaySound.PauseBgMusic();			
			// LevelLoader re-enters this method with defaultStatus, so gameStatus is already
			// defaultStatus when ChangeDialogStatus runs below and every panel is hidden.
			LevelLoader(Application.loadedLevel);
			ChangeDialogStatus();
			break;
		case GameStatus.Failed:
			gameStatus = gs;
			PlaySound.PauseBgMusic();
			GameScores.instance.UpdateFailed();
            // The failed dialog, and with it the time freeze and ads, appears after 3.1 seconds of
            // scaled game time.
            Invoke("ChangeDialogStatus",3.1f);
		    // This shows the elapsed seconds: a 120 s timer with 45 s left shows 75.
		    LevelTime.text = (totalTime - fpsPlayerScript.Leveltimer).ToString("f0");
            Radar.SetActive (false);

			break;
		case GameStatus.Clear:
				gameStatus = gs;
				PlaySound.PauseBgMusic();
				
				GameScores.instance.UpdateComplete();
				Invoke("ChangeDialogStatus",0.5f);
				LevelTimeMC.text = (totalTime - fpsPlayerScript.Leveltimer).ToString("f0");
                Radar.SetActive (false);

				int KillCount = GameScores.instance.kills;
				int HeadshotCount = GameScores.instance.headshots;
				// Remaining seconds, truncated to an int for scoring, so a quicker clear scores
				// more.
				int remainingSeconds = (int)fpsPlayerScript.Leveltimer;


			
					// Score is 100 per kill, 150 per headshot and 10 per remaining second; 5 kills,
					// 2 headshots and 80 seconds left give 500 + 300 + 800 = 1600.
					totalGameScore=(KillCount*100)+(HeadshotCount*150)+(remainingSeconds*10);

					GameScoreText.text = ""+totalGameScore;

		
				


			// Scores accumulate across plays into one of two totals, chosen by whether the scene
			// index is 5 or below.
			if(Application.loadedLevel <=5){
				
			 	PlayerPrefs.SetInt("Scen1Score",PlayerPrefs.GetInt("Scen1Score")+totalGameScore);

			}else{
				
			 	PlayerPrefs.SetInt("Scen2Score",PlayerPrefs.GetInt("Scen2Score")+totalGameScore);
			}

		
			break;
			
			
		default:
				print("Nothing Changed in GameStatus");
				break;
		}
		UpdatePrefs();
	}
	
	void UpdateScoreOnGUI()
	{
		switch (gameStatus) 
		{
		case GameStatus.Clear:
				break;
		case GameStatus.Failed:
				break;
		default:
				print("Nothing Changed in scores");
				break;				
		}
	}
	
	/// <summary>
	/// On Clear, stores the scene index minus one in one of two keys split at scene 5, and the
	/// stored value only grows. For example, clearing scene 3 (value 2) after 4 was stored changes
	/// nothing.
	/// </summary>
	void UpdatePrefs()
	{
		switch (gameStatus) 
		{	
		case GameStatus.Clear:
				if(Application.loadedLevel<=5)
				{
					int current = Application.loadedLevel-1;
					if(!PlayerPrefs.HasKey("currentLevel"))
						PlayerPrefs.SetInt("currentLevel",current);
					else if(current > PlayerPrefs.GetInt("currentLevel"))
						PlayerPrefs.SetInt("currentLevel",current);
				}
				if(Application.loadedLevel>5)
				{
					int current1 = Application.loadedLevel-1;
					if(!PlayerPrefs.HasKey("currentLevelMoreThan5"))
						PlayerPrefs.SetInt("currentLevelMoreThan5",current1);
					else if(current1 > PlayerPrefs.GetInt("currentLevelMoreThan5"))
						PlayerPrefs.SetInt("currentLevelMoreThan5",current1);
				}
				break;
		case GameStatus.Failed:

				break;
			
		default:
				break;	
		
			
		}
	}
	
	/// <summary>
	/// Hides every dialog first, because once level is assigned GameStatusChange refuses all
	/// requests.
	/// </summary>
	void LevelLoader(int levelIndex)
	{

        GameStatusChange(GameStatus.defaultStatus);
		levelLoadingObj.SetActive(true);
		level = Application.LoadLevelAsync(levelIndex);
		
		// Time.timeScale is global and carries into the next scene, so a paused scale is reset to
		// 1 here.
		if(Time.timeScale<1)
			Time.timeScale = 1;
	}
	
	/// <summary>
	/// Inserts a new empty parent at the camera holder's world pose between the holder and its old
	/// parent, then enables the holder's Animator and the MotionBlur on its first child.
	/// </summary>
	void PlayerIsDead()
	{
		GameObject CameraHolder  = Camera.main.transform.parent.gameObject;
		
		GameObject CameraParent =new GameObject("Camera Parent");
		
		CameraParent.transform.position = CameraHolder.transform.position;
		CameraParent.transform.rotation = CameraHolder.transform.rotation;
		CameraParent.transform.parent = CameraHolder.transform.parent;
		
		CameraHolder.transform.parent = CameraParent.transform;
		
		CameraHolder.GetComponent<Animator>().enabled = true;
		CameraHolder.transform.GetChild(0).gameObject.GetComponent<MotionBlur>().enabled = true;
	}
	
	/// <summary>
	/// ChangeDialogStatus calls this last, so ads follow the dialog just shown; hiding the banner
	/// for play happens in ChangeDialogStatus.
	/// </summary>
	void UpdateAdsStatus()
	{
			switch (gameStatus) 
			{
			case GameStatus.Playing:
					break;

			case GameStatus.defaultStatus:
					break;
			case GameStatus.Resume:				
					break;
			case GameStatus.Clear:
					print("Game Winner");
					AdsManager.Instance.ShowInterstitial();
					AdsManager.Instance.ShowBannnerAtTop();
                  
					break;
			case GameStatus.Failed:
					print("Game Over");
					AdsManager.Instance.ShowInterstitial();
					AdsManager.Instance.ShowBannnerAtTop();
					break;
			case GameStatus.Pause:	
					print("PauseBtn & Escape..");
					AdsManager.Instance.ShowUnityadd();	
					 AdsManager.Instance.ShowBannnerAtTop();
                   
					break;
			default:
					print("hided");
					break;					
			}
		
	}
	
	/// <summary>
	/// Shows the dialog set for the current status and hides the rest. Pause, Clear and Failed
	/// freeze time, while Playing and Resume restore it.
	/// </summary>
	void ChangeDialogStatus()
	{
		switch (gameStatus) 
		{	
		case GameStatus.defaultStatus:
				clearDialog.SetActive(false);
				playDialog.SetActive(false);
				joystick.SetActive(false);
				pauseDialog.SetActive(false);
				failedDialog.SetActive(false);
				break;
		case GameStatus.Playing:
			 
			playDialog.SetActive(true);
			joystick.SetActive(true);
			pauseDialog.SetActive(false);
			clearDialog.SetActive(false);
			failedDialog.SetActive(false);
			PauseTimeScaleToggle(false);
			 print("Hide Banner In GamePlay ");
			 AdsManager.Instance.HideBannner();
			break;
		case GameStatus.Pause:
			pauseDialog.SetActive(true);
			joystick.SetActive(false);
			clearDialog.SetActive(false);
			failedDialog.SetActive(false);
			playDialog.SetActive(false);
			PauseTimeScaleToggle(true);
			break;
		case GameStatus.Resume:
			playDialog.SetActive(true);
			joystick.SetActive(true);
			pauseDialog.SetActive(false);
			clearDialog.SetActive(false);
			failedDialog.SetActive(false);
			PauseTimeScaleToggle(false);
			 print("Hide Banner In Resume ");
			  AdsManager.Instance.HideBannner();
			break;
		case GameStatus.Restart:
			pauseDialog.SetActive(false);
			joystick.SetActive(false);
			clearDialog.SetActive(false);
			failedDialog.SetActive(false);
			playDialog.SetActive(false);
			break;
		case GameStatus.Clear:
			clearDialog.SetActive(true);
			joystick.SetActive(false);
			pauseDialog.SetActive(false);
			failedDialog.SetActive(false);
			playDialog.SetActive(false);
			PauseTimeScaleToggle(true);
			break;
		case GameStatus.Failed:
			failedDialog.SetActive(true);
			joystick.SetActive(false);
			pauseDialog.SetActive(false);
			clearDialog.SetActive(false);
			playDialog.SetActive(false);
			PauseTimeScaleToggle(true);
			break;
		default:
				print("Nothing Changed in Dialog");
				break;
		}
		UpdateAdsStatus();
	}
	
	/// <summary>
	/// Pausing saves the current scale and sets it to zero; any other call restores the saved
	/// scale. For example, with scale 1, a pause saves 1 and sets 0, and a resume sets 1.
	/// </summary>
	void PauseTimeScaleToggle(bool pause)
	{
		if(Time.timeScale>0 && pause)
		{
			savedTimeScale = Time.timeScale;
			Time.timeScale = 0;
		}
		else
			Time.timeScale = savedTimeScale;
	}
}
