/*
 * Registers scene builders with the engine stub, the menu at build index 0 and one shared level
 * builder at 1 to 7, then boots into the given index. Each builder makes named objects, with one
 * Canvas that Program.Screen walks, and sets the scripts' fields right after AddComponent. That
 * order works because Engine.Load runs a builder with Awake calls held back, so every script wakes
 * only once the whole scene, fields included, exists.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds in code what the game's scenes hold: the menu at build index 0 and the level at 1 to 7,
/// wiring the fields that the scripts read.
/// </summary>
public static class Scenes
{
	public static void Boot(string prefsFile, int scene)
	{
		// Cleared first so a second Boot doesn't append a second set; a builder's place in the
		// list is the build index that Application.LoadLevel checks against Scenes.Count.
		Engine.Scenes.Clear();
		Engine.Scenes.Add(Menu);
		// Indices 1 to 7 all build the same level, so GUIlevelManager1's selectedLevel of 6 gives
		// the same scene as 1; an index of 8 or more is reported as not in the build settings.
		for (int i = 1; i <= 7; i++)
			Engine.Scenes.Add(Level);
		// The builders run inside Engine.Boot, after it opens the prefs file and resets time and
		// input.
		Engine.Boot(prefsFile, scene);
	}

	/// <summary>
	/// An object made inactive here hides its whole subtree: activeInHierarchy checks each parent,
	/// and Program.Show skips an inactive object's children too.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, bool active = true)
	{
		GameObject o = new GameObject(name);
		// The parent setter appends to the parent's children, so the order of Make calls is the
		// order Screen lists them in.
		o.transform.parent = parent;
		o.SetActive(active);
		return o;
	}

	static T Make<T>(string name, Transform parent = null) where T : Component, new()
	{
		return Make(name, parent).AddComponent<T>();
	}

	static void AddSound(GameObject o)
	{
		o.AddComponent<MyAudioSettings>();
		o.AddComponent<AudioSource>();
		// The clip's name is what the sound stub prints when the clip plays.
		o.AddComponent<PlaySound>().buttonClickSound = new AudioClip { name = "Click" };
	}

	static void Menu()
	{
		Transform canvas = Make("Canvas").transform;
		GameObject manager = Make("MenuManager");
		MenuGUIManager gui = manager.AddComponent<MenuGUIManager>();
		// Only LiveView and its four sound and music toggles start shown; the map, settings, help,
		// quit and loading panels start inactive.
		gui.LiveView = Make("LiveView", canvas);
		gui.soundOn = Make("SoundOn", gui.LiveView.transform);
		gui.soundOff = Make("SoundOff", gui.LiveView.transform);
		gui.musicOn = Make("MusicOn", gui.LiveView.transform);
		gui.musicOff = Make("MusicOff", gui.LiveView.transform);
		gui.MapView = Make("MapView", canvas, false);
		gui.scene1 = Make("scene1", gui.MapView.transform);
		// scene2 is never given to the GUI script and stays hidden.
		Make("scene2", gui.MapView.transform, false);
		gui.SettingsPanel = Make("SettingsPanel", canvas, false);
		gui.soundOnSetting = Make("SoundOnSetting", gui.SettingsPanel.transform);
		gui.soundOffSetting = Make("SoundOffSetting", gui.SettingsPanel.transform);
		gui.musicOnS = Make("MusicOnSetting", gui.SettingsPanel.transform);
		gui.musicOffS = Make("MusicOffSetting", gui.SettingsPanel.transform);
		gui.HelpPanel = Make("HelpPanel", canvas, false);
		gui.QuitPanel = Make("QuitPanel", canvas, false);
		gui.LevelLoader = Make<Slider>("LoadingSlider", Make("Loading", canvas, false).transform);
		// GUIlevelManager1 derives from GUIlevelManager, so GetComponent<GUIlevelManager> on this
		// object returns whichever was added first, this one.
		manager.AddComponent<GUIlevelManager>().selectedLevel = 1;
		manager.AddComponent<GUIlevelManager1>().selectedLevel = 6;
		manager.AddComponent<MenuTimeScale>();
		AddSound(manager);
	}

	static void Level()
	{
		GameObject player = Make("Player");
		// Tagged so FindGameObjectWithTag finds the player; Camera.main likewise finds the camera
		// below by its MainCamera tag.
		player.tag = "Player";
		player.AddComponent<Collider>();
		FPSPlayer fpsPlayer = player.AddComponent<FPSPlayer>();
		fpsPlayer.hitPoints = 100;
		fpsPlayer.Leveltimer = 120;
		GameObject holder = Make("CameraHolder", player.transform);
		holder.AddComponent<Animator>().enabled = false;
		GameObject camera = Make("Main Camera", holder.transform);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<MotionBlur>().enabled = false;
		PlayerWeapons weapons = Make<PlayerWeapons>("Weapons", camera.transform);
		camera.AddComponent<CameraKick>().weaponObj = weapons.gameObject;
		weapons.weaponOrder = new GameObject[8];
		for (int i = 0; i < 8; i++)
		{
			weapons.weaponOrder[i] = Make("Weapon" + i, weapons.transform);
			// Of the eight slots, only 0, 1 and 4 are held at the start.
			weapons.weaponOrder[i].AddComponent<WeaponBehavior>().haveWeapon = i <= 1 || i == 4;
		}

		Transform canvas = Make("Canvas").transform;
		GameObject levelObject = Make("LevelControl");
		LevelControl control = levelObject.AddComponent<LevelControl>();
		GameScores scores = levelObject.AddComponent<GameScores>();
		AddSound(levelObject);
		// Set here, before any Awake runs, since Awake is held until the builder returns.
		control.gameStatus = GameStatus.Playing;
		control.fpsPlayerScript = fpsPlayer;
		control.playDialog = Make("PlayDialog", canvas, false);
		control.joystick = Make("Joystick", canvas, false);
		control.pauseDialog = Make("PauseDialog", canvas, false);
		ShopLockManager shop = control.pauseDialog.AddComponent<ShopLockManager>();
		shop.locks = new GameObject[5];
		for (int i = 0; i < 5; i++)
			shop.locks[i] = Make("Lock" + i, control.pauseDialog.transform);
		// The Scrollbar stub clamps its value to the range 0 to 1.
		shop.sb = Make<Scrollbar>("Scrollbar", control.pauseDialog.transform);
		control.clearDialog = Make("ClearDialog", canvas, false);
		control.LevelTimeMC = Make<Text>("LevelTimeMC", control.clearDialog.transform);
		control.GameScoreText = Make<Text>("GameScoreText", control.clearDialog.transform);
		// GameScores.UpdateComplete fills KillsMC and HeadshotsMC here, and UpdateFailed fills
		// Kills and Headshots on the failed dialog.
		scores.KillsMC = Make<Text>("KillsMC", control.clearDialog.transform);
		scores.HeadshotsMC = Make<Text>("HeadshotsMC", control.clearDialog.transform);
		control.failedDialog = Make("FailedDialog", canvas, false);
		control.LevelTime = Make<Text>("LevelTime", control.failedDialog.transform);
		scores.Kills = Make<Text>("Kills", control.failedDialog.transform);
		scores.Headshots = Make<Text>("Headshots", control.failedDialog.transform);
		// A second object named Loading, like the menu's; Load destroys the menu first, so
		// Engine.Find sees only this one.
		control.levelLoadingObj = Make("Loading", canvas, false);
		Make<Slider>("LoadingSlider", control.levelLoadingObj.transform);
		control.Radar = Make("Radar", canvas);
		control.Timetext = Make<Text>("Timetext", canvas);
		// Made with new GameObject rather than Make: AddComponent<RectTransform> replaces its
		// Transform, and the parent is then set on the RectTransform so it joins the hidden Map's
		// children.
		GameObject indicator = new GameObject("PlayerIndicator");
		indicator.AddComponent<RectTransform>().parent = Make("Map", canvas, false).transform;
		indicator.AddComponent<MapEnemyIndication>().playerIndicator = indicator.transform as RectTransform;

		MissionCompletionHandler mission = Make<MissionCompletionHandler>("Mission");
		mission.gameObject.AddComponent<Collider>();
		mission.levelCounter = 1;
		mission.Enemies = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			mission.Enemies[i] = Make("Enemy" + (i + 1));
			// x = 10 * i - 10 places Enemy1, Enemy2 and Enemy3 at x -10, 0 and 10, all at z 20.
			mission.Enemies[i].transform.position = new Vector3(10 * i - 10, 0, 20);
			mission.Enemies[i].AddComponent<LookAtTarget>().target = new Transform[0];
		}
		RotationLerp follower = Make<RotationLerp>("Follower");
		follower.transform.position = new Vector3(0, 5, -10);
		follower.turnSpeed = 0.5f;
		follower.targetMoveSpeed = 0.25f;
		follower.camOffset = new Vector3(0, 2, -4);
	}
}
