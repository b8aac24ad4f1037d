/*
 * Runs the game's level and menu scripts through booted scenes, stepped frames, timed waits and
 * simulated key presses, then checks which objects are shown, their texts, saved PlayerPrefs, the
 * time scale and the tagged console lines such as "[ad]" and "[sound]". Each test starts a scene
 * through Level, Menu or Reload and reads objects by name through Find, Shown, Text and Value.
 * Console output goes into a per-test writer so its text can be searched. The constructor resets
 * audio and input statics that one test would otherwise leave set for the next.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job of shared/JOBS.md, then the rules they rest on, run through the example's scenes
/// and the engine stand-in's loop. The scripts' statics are shared, so these run one at a time.
/// </summary>
public class JobTests
{
	/// <summary>
	/// Holds everything written to Console during one test; the assertions search its whole text
	/// with Contains and DoesNotContain.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	/// <summary>
	/// xUnit builds a new instance for every test, so this runs before each one: it points Console
	/// at a fresh writer, turns sound effects and background music on, and clears the map and
	/// control-lock flags, which tests such as the level-start one assume.
	/// </summary>
	public JobTests()
	{
		Console.SetOut(output);
		MyAudioSettings.background = MyAudioSettings.soundEffects = 1;
		IndicatorDistance.isShowingMap = InputControl.lockControls = false;
	}

	/// <summary>
	/// Boots the scene at the given index (1 by default) and steps one frame so its scripts have
	/// run once before LevelControl.instance is returned.
	/// </summary>
	static LevelControl Level(int index = 1)
	{
		Scenes.Boot(null, index);
		Engine.Frame();
		return LevelControl.instance;
	}

	/// <summary>
	/// Boots scene 0 through Level, ignores the LevelControl it returns, and hands back the menu
	/// manager instead.
	/// </summary>
	static MenuGUIManager Menu()
	{
		Level(0);
		return MenuGUIManager.instance;
	}

	/// <summary>
	/// Loads a scene the way the game does and steps two frames; tests write PlayerPrefs first and
	/// then expect the reloaded scene to have read them.
	/// </summary>
	static void Reload(int index)
	{
		Application.LoadLevel(index);
		Engine.Frame();
		Engine.Frame();
	}

	static GameObject Find(string name) { return Engine.Find(name); }
	/// <summary>
	/// activeSelf is the object's own flag, so an object counts as shown even if one of its parents
	/// is inactive.
	/// </summary>
	static bool Shown(string name) { return Find(name).activeSelf; }
	static string Text(string name) { return Find(name).GetComponent<Text>().text; }
	static float Value(string name) { return Find(name).GetComponent<Slider>().value; }

	/// <summary>
	/// Rotated vectors come from floating-point math, so they are compared by a distance under
	/// 0.001 rather than exactly; the message prints both vectors.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True((expected - actual).magnitude < 1e-3f, expected + " != " + actual);
	}

	[Fact]
	public void LevelStartShowsPlayDialogAndTimer()
	{
		Level();
		Assert.True(Shown("PlayDialog") && Shown("Joystick"));
		Assert.False(Shown("PauseDialog") || Shown("ClearDialog") || Shown("FailedDialog"));
		Assert.True(PlaySound.audioEffect.isPlaying);
		Assert.Contains("[ad] banner hidden", output.ToString());
		// After two seconds of waiting, the timer text reads 118.
		Engine.Wait(2);
		Assert.Equal("118", Text("Timetext"));
	}

	[Fact]
	public void EscapePausesAndResumesAtTheSavedScale()
	{
		Level();
		// A scale other than 1 is set first, so the resume step proves the saved 0.5 is restored
		// rather than a fixed 1.
		Time.timeScale = 0.5f;
		Engine.Press(KeyCode.Escape);
		Assert.True(Shown("PauseDialog"));
		Assert.False(Shown("PlayDialog") || Shown("Radar") || PlaySound.audioEffect.isPlaying);
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("[ad] video ad shown", output.ToString());
		Engine.Press(KeyCode.Escape);
		Assert.True(Shown("PlayDialog") && Shown("Radar") && PlaySound.audioEffect.isPlaying);
		Assert.Equal(0.5f, Time.timeScale);
	}

	[Fact]
	public void MapLocksControlsUntilAClickOrEscape()
	{
		LevelControl control = Level();
		// Opening the map hides the play dialog and locks controls; a mouse click closes it, and
		// Escape both closes it and sets the status to Resume.
		control.MapButton_Click(true);
		Assert.False(Shown("PlayDialog"));
		Assert.True(InputControl.lockControls);
		Engine.Press(KeyCode.Mouse0);
		Assert.True(Shown("PlayDialog"));
		Assert.False(InputControl.lockControls);
		control.MapButton_Click(true);
		Engine.Press(KeyCode.Escape);
		Assert.Equal(GameStatus.Resume, control.gameStatus);
		Assert.True(Shown("PlayDialog"));
	}

	[Fact]
	public void ClearScoresAndRecordsProgress()
	{
		LevelControl control = Level(3);
		GameScores.instance.kills = 5;
		GameScores.instance.headshots = 2;
		// With kills 5 and headshots 2 after 39.9 s, clearing shows time 40 and score 1600; the
		// dialog is still hidden 0.4 s after Clear but shown by 0.6 s.
		Engine.Wait(39.9f);
		control.GameStatusChange(GameStatus.Clear);
		Engine.Wait(0.4f);
		Assert.False(Shown("ClearDialog"));
		Engine.Wait(0.2f);
		Assert.True(Shown("ClearDialog"));
		Assert.Equal(new[] { "40", "1600", "5", "2" }, new[] { "LevelTimeMC", "GameScoreText", "KillsMC", "HeadshotsMC" }.Select(Text));
		// Scene index 3 stores its score under Scen1Score and raises currentLevel to 2.
		Assert.Equal(1600, PlayerPrefs.GetInt("Scen1Score"));
		Assert.Equal(2, PlayerPrefs.GetInt("currentLevel"));
		Assert.Contains("[ad] interstitial shown", output.ToString());
	}

	[Fact]
	public void FailedDialogAfterThreeSeconds()
	{
		LevelControl control = Level();
		GameScores.instance.kills = 3;
		GameScores.instance.headshots = 1;
		Engine.Wait(10);
		control.GameStatusChange(GameStatus.Failed);
		// The failed dialog is still hidden after exactly 3 s and shown by 3.2 s, with the 10 s of
		// play and the kill and headshot counts filled in.
		Engine.Wait(3);
		Assert.False(Shown("FailedDialog"));
		Engine.Wait(0.2f);
		Assert.True(Shown("FailedDialog"));
		Assert.Equal(new[] { "10", "3", "1" }, new[] { "LevelTime", "Kills", "Headshots" }.Select(Text));
		Assert.Contains("Game Over", output.ToString());
	}

	[Fact]
	public void LoadsRestartNextLevelAndHome()
	{
		LevelControl control = Level(3);
		// Escape pauses first, so the restart is checked from a paused state: it must put the time
		// scale back to 1.
		Engine.Press(KeyCode.Escape);
		control.GameStatusChange(GameStatus.Restart);
		Assert.True(Shown("Loading"));
		Assert.Equal(1, Time.timeScale);
		// After 0.04 s the loading slider stands at 0.25, and by 0.14 s scene 3 has been loaded
		// again with a new LevelControl.
		Engine.Wait(0.04f);
		Assert.Equal(0.25f, Value("LoadingSlider"));
		Engine.Wait(0.1f);
		Assert.Equal(3, Application.loadedLevel);
		Assert.NotSame(control, LevelControl.instance);
		// The menu button saves "Level" as the menu window to open and loads scene 4 within 0.2 s;
		// home then loads scene 0 after one frame.
		LevelControl.instance.MenuButton_Click(true);
		Assert.Equal("Level", PlayerPrefs.GetString("MenuWindow"));
		Engine.Wait(0.2f);
		Assert.Equal(4, Application.loadedLevel);
		LevelControl.instance.OnClickHome();
		Engine.Frame();
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void RateClicksAndOpensTheStore()
	{
		// Rate plays the click sound and logs the store address it opens.
		Level().Rate_Click();
		Assert.Contains("[sound] Click plays", output.ToString());
		Assert.Contains("[open url] https://play.google.com/store/apps/developer?id=ExampleStudio", output.ToString());
	}

	[Fact]
	public void DeathPutsACameraParentUnderTheOldParent()
	{
		Level();
		Transform holder = Find("CameraHolder").transform;
		holder.position = new Vector3(1, 2, 3);
		// Sending PlayerIsDead inserts a "Camera Parent" between the player and CameraHolder,
		// placed at the holder's position (1, 2, 3), and turns on the holder's Animator and the
		// camera's MotionBlur.
		LevelControl.instance.gameObject.SendMessage("PlayerIsDead");
		Transform cameraParent = Find("Camera Parent").transform;
		Assert.Same(cameraParent, holder.parent);
		Assert.Same(Find("Player").transform, cameraParent.parent);
		Assert.Equal(holder.position, cameraParent.position);
		Assert.True(holder.GetComponent<Animator>().enabled && Find("Main Camera").GetComponent<MotionBlur>().enabled);
	}

	[Theory]
	[InlineData(1)]
	[InlineData(4)]
	public void MissionClearsOnceEveryEnemyIsGone(int levelCounter)
	{
		// The scene is booted without stepping a frame so levelCounter can be set before the
		// mission script first runs; values 1 and 4 give the same result.
		Scenes.Boot(null, 1);
		Find("Mission").GetComponent<MissionCompletionHandler>().levelCounter = levelCounter;
		Engine.Frame();
		// Three enemies are counted into both totals; removing two keeps the level Playing for a
		// full second, and removing the third clears it within 0.2 s.
		Assert.Equal(3, PlayerPrefs.GetInt("TotalNoOfEnemis"));
		Assert.Equal(3, PlayerPrefs.GetInt("NoOfEnemis"));
		UnityEngine.Object.Destroy(Find("Enemy1"));
		UnityEngine.Object.Destroy(Find("Enemy2"));
		Engine.Wait(1);
		Assert.Equal(GameStatus.Playing, LevelControl.instance.gameStatus);
		UnityEngine.Object.Destroy(Find("Enemy3"));
		Engine.Wait(0.2f);
		Assert.Equal(GameStatus.Clear, LevelControl.instance.gameStatus);
	}

	[Fact]
	public void ShopLocksUnownedWeaponsAndScrolls()
	{
		Level();
		// Escape opens the pause dialog and the extra frame lets the locks update: locks 1, 3 and
		// 4 show and 0 and 2 stay hidden.
		Engine.Press(KeyCode.Escape);
		Engine.Frame();
		Assert.Equal(new[] { false, true, false, true, true }, Enumerable.Range(0, 5).Select(i => Shown("Lock" + i)));
		Engine.Press(KeyCode.Escape);
		Scrollbar bar = Find("Scrollbar").GetComponent<Scrollbar>();
		// Scrolling forward moves the bar to about half after 1 s and to exactly 1 by 2.2 s.
		Find("PauseDialog").GetComponent<ShopLockManager>().Scroll(true);
		Engine.Wait(1);
		Assert.InRange(bar.value, 0.45f, 0.55f);
		Engine.Wait(1.2f);
		Assert.Equal(1, bar.value);
	}

	[Fact]
	public void IndicatorFollowsGroundMovement()
	{
		Level();
		Find("Map").SetActive(true);
		Engine.Frame();
		Transform indicator = Find("PlayerIndicator").transform;
		Vector3 start = indicator.position;
		// The asserted change of (3, 4, 0) puts the player's new x and z into the indicator's x
		// and y, with the height 7 left out.
		Find("Player").transform.position = new Vector3(3, 7, 4);
		Engine.Frame();
		Assert.Equal(new Vector3(3, 4, 0), indicator.position - start);
	}

	[Fact]
	public void LookAtTargetTurnsItsBackAndSkipsDestroyedTargets()
	{
		Level();
		Transform enemy = Find("Enemy1").transform;
		Find("Player").transform.position = new Vector3(-10, 5, 30);
		Engine.Frame();
		// The enemy turns its back, its local -z, toward the player, which here points it along
		// world +z.
		Near(new Vector3(0, 0, 1), enemy.rotation * new Vector3(0, 0, -1));
		GameObject decoy = Find("Enemy2");
		// With a decoy listed before the player, the decoy is used; once the decoy is destroyed,
		// the next frames fall back to the player.
		enemy.GetComponent<LookAtTarget>().target = new[] { decoy.transform, Find("Player").transform };
		Engine.Frame();
		Near(new Vector3(1, 0, 0), enemy.rotation * new Vector3(0, 0, -1));
		UnityEngine.Object.Destroy(decoy);
		Engine.Wait(0.04f);
		Near(new Vector3(0, 0, 1), enemy.rotation * new Vector3(0, 0, -1));
	}

	[Fact]
	public void RotationLerpTurnsAndMovesByItsFractions()
	{
		Level();
		Transform follower = Find("Follower").transform;
		// One lookTarget message moves the follower to (0, 4.25, -8.5) and turns it half of
		// atan2(5, 10): about 0.4636 rad halved to 0.2318, giving a forward of roughly (0,
		// -0.2297, 0.9733).
		follower.gameObject.SendMessage("lookTarget", Find("Player").transform);
		Near(new Vector3(0, 4.25f, -8.5f), follower.position);
		double half = Math.Atan2(5, 10) / 2;
		Near(new Vector3(0, -(float)Math.Sin(half), (float)Math.Cos(half)), follower.rotation * Vector3.forward);
	}

	[Fact]
	public void MenuStartShowsSavedSettingsAndTheLevelMapOnce()
	{
		Menu();
		// The settings are written before the reload so the menu reads them on start: sound shows
		// off, music on, and "Level" opens the map once and deletes the key, so the next reload
		// shows the live view.
		PlayerPrefs.SetInt("SFX", 0);
		PlayerPrefs.SetString("MenuWindow", "Level");
		Reload(0);
		Assert.True(Shown("SoundOff") && Shown("SoundOffSetting") && Shown("MusicOn") && Shown("MusicOnSetting"));
		Assert.False(Shown("SoundOn") || Shown("SoundOnSetting") || Shown("LiveView"));
		Assert.True(Shown("MapView"));
		Assert.False(PlayerPrefs.HasKey("MenuWindow"));
		Assert.Contains("[ad] StartApp splash shown", output.ToString());
		Reload(0);
		Assert.True(Shown("LiveView"));
	}

	[Fact]
	public void MenuPanelsAndEscapeWalkBack()
	{
		// Escape walks back from the map, settings and help to the live view; from the live view
		// it opens the quit panel and stops the effect audio, and Back restores both.
		MenuGUIManager gui = Menu();
		gui.MenuStartButton_Click();
		Assert.True(Shown("MapView") && !Shown("LiveView"));
		Engine.Press(KeyCode.Escape);
		Assert.True(Shown("LiveView") && !Shown("MapView"));
		gui.MenuSettingsButton_Click();
		Assert.True(Shown("SettingsPanel"));
		Engine.Press(KeyCode.Escape);
		gui.help();
		Assert.True(Shown("HelpPanel") && !Shown("LiveView"));
		Engine.Press(KeyCode.Escape);
		Assert.True(Shown("LiveView") && !Shown("HelpPanel") && !Shown("SettingsPanel"));
		Engine.Press(KeyCode.Escape);
		Assert.True(Shown("QuitPanel") && !Shown("LiveView"));
		Assert.False(PlaySound.audioEffect.isPlaying);
		gui.MenuBackButton_Click();
		Assert.True(Shown("LiveView") && !Shown("QuitPanel") && PlaySound.audioEffect.isPlaying);
		foreach (string ad in new[] { "interstitial", "video ad", "StartApp ad", "Heyzap ad" })
			Assert.Contains("[ad] " + ad + " shown", output.ToString());
	}

	[Fact]
	public void SoundAndMusicTogglesSaveAndSwitchIcons()
	{
		MenuGUIManager gui = Menu();
		// Passing false turns each setting off and saves 0; passing true turns it on and saves 1,
		// so the two keys sum to 2.
		gui.MenuSound_click(false);
		gui.MenuMusic_click(false);
		Assert.True(Shown("SoundOff") && Shown("SoundOffSetting") && Shown("MusicOff") && Shown("MusicOffSetting"));
		Assert.False(Shown("SoundOn") || Shown("MusicOnSetting") || PlaySound.audioEffect.isPlaying);
		Assert.Equal(0, PlayerPrefs.GetInt("SFX") + PlayerPrefs.GetInt("BackgroundSound"));
		gui.MenuSound_click(true);
		gui.MenuMusic_click(true);
		Assert.True(Shown("SoundOn") && Shown("MusicOnSetting") && PlaySound.audioEffect.isPlaying);
		Assert.Equal(2, PlayerPrefs.GetInt("SFX") + PlayerPrefs.GetInt("BackgroundSound"));
	}

	[Fact]
	public void LevelSelectLoadsFromTheShownMap()
	{
		MenuGUIManager gui = Menu();
		gui.MenuStartButton_Click();
		// A level picked from the shown map loads scene 1; Escape during loading leaves the map in
		// place; with scene1 hidden the same call loads scene 6.
		gui.MapLoadLevel();
		Assert.True(Shown("Loading"));
		Engine.Wait(0.04f);
		Assert.Equal(0.25f, Value("LoadingSlider"));
		Engine.Press(KeyCode.Escape);
		Assert.True(Shown("MapView") && !Shown("LiveView"));
		Engine.Wait(0.1f);
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(Shown("PlayDialog"));
		gui = Menu();
		Find("scene1").SetActive(false);
		gui.MapLoadLevel();
		Engine.Wait(0.2f);
		Assert.Equal(6, Application.loadedLevel);
	}

	[Fact]
	public void MenuKeepsTimeRunning()
	{
		Level();
		// The menu puts the fixed step back to 0.02 on load and returns the time scale to 1 within
		// 0.1 s, even after a level left both changed.
		Time.timeScale = 0;
		Time.fixedDeltaTime = 0.1f;
		Reload(0);
		Assert.Equal(0.02f, Time.fixedDeltaTime);
		Time.timeScale = 0.5f;
		Engine.Wait(0.1f);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void AudioSettingsLoadAndSoundsPlay()
	{
		Menu();
		PlayerPrefs.SetInt("SFX", 0);
		PlayerPrefs.SetInt("BackgroundSound", 0);
		// Both settings are read as 0 after the reload; the toggle returns 1 and saves it, and the
		// static is then set by hand before sounds are played.
		Reload(0);
		Assert.Equal(0, MyAudioSettings.soundEffects + MyAudioSettings.background);
		Assert.Equal(1, MyAudioSettings.ToggleSaveSoundEffectsSettings());
		Assert.Equal(1, PlayerPrefs.GetInt("SFX"));
		MyAudioSettings.soundEffects = 1;
		PlaySound.Click.PlayButtonSound();
		PlaySound.PlayEffect(PlaySound.audioEffect, PlaySound.Click.buttonClickSound);
		Assert.Contains("[sound] Click plays at", output.ToString());
		Assert.Contains("[sound] MenuManager plays Click", output.ToString());
		PlaySound.audioEffect.Play();
		PlaySound.PauseBgMusic();
		Assert.False(PlaySound.audioEffect.isPlaying);
		Assert.DoesNotContain("[error]", output.ToString());
	}

	[Fact]
	public void StatusChangesAreRefusedWhileLockedOrLoading()
	{
		LevelControl control = Level();
		// While locked, a pause request leaves the status at Playing; after
		// MenuButton_Click(false) it leaves defaultStatus and the pause dialog stays hidden.
		control.locked = true;
		control.GameStatusChange(GameStatus.Pause);
		Assert.Equal(GameStatus.Playing, control.gameStatus);
		control.locked = false;
		control.MenuButton_Click(false);
		control.GameStatusChange(GameStatus.Pause);
		Assert.Equal(GameStatus.defaultStatus, control.gameStatus);
		Assert.False(Shown("PauseDialog"));
	}

	[Fact]
	public void MissionIgnoresOtherCollidersAndTriggerOff()
	{
		LevelControl control = Level();
		GameObject mission = Find("Mission");
		// With the trigger off, the player's collider is ignored; with it on, an enemy's collider
		// is ignored and only the player's collider clears the level.
		mission.SendMessage("OnTriggerEnter", Find("Player").GetComponent<Collider>());
		mission.GetComponent<MissionCompletionHandler>().trigger = true;
		mission.SendMessage("OnTriggerEnter", Find("Enemy1").AddComponent<Collider>());
		Assert.Equal(GameStatus.Playing, control.gameStatus);
		mission.SendMessage("OnTriggerEnter", Find("Player").GetComponent<Collider>());
		Assert.Equal(GameStatus.Clear, control.gameStatus);
	}

	[Fact]
	public void ProgressIsNeverLoweredAndLaterScenesAddToTheSecondTotal()
	{
		// Clearing scene index 7 sets currentLevelMoreThan5 to 6 and writes Scen2Score, not
		// Scen1Score; clearing scene 2 later leaves a stored currentLevel of 3 unchanged.
		Level(7).GameStatusChange(GameStatus.Clear);
		Assert.Equal(6, PlayerPrefs.GetInt("currentLevelMoreThan5"));
		Assert.True(PlayerPrefs.HasKey("Scen2Score"));
		Assert.False(PlayerPrefs.HasKey("Scen1Score"));
		PlayerPrefs.SetInt("currentLevel", 3);
		Reload(2);
		LevelControl.instance.GameStatusChange(GameStatus.Clear);
		Assert.Equal(3, PlayerPrefs.GetInt("currentLevel"));
	}

	[Fact]
	public void EffectsAreSilentWhileOff()
	{
		Menu();
		// With effects off, none of the three play calls logs anything containing "Click".
		MyAudioSettings.soundEffects = 0;
		PlaySound.Click.PlayButtonSound();
		PlaySound.PlayEffect(PlaySound.audioEffect, PlaySound.Click.buttonClickSound);
		PlaySound.PlayClipAtPoint(PlaySound.Click.buttonClickSound, Vector3.zero);
		Assert.DoesNotContain("Click", output.ToString());
	}
}
