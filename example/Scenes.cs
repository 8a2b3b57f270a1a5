// The scenes and prefabs that the scripts load, as the Unity scenes would hold and wire them. Art is
// blank sprites with names.
using UnityEngine;

/// <summary>
/// Each builder makes GameObjects in code and fills the scripts' public fields. Engine.Build then
/// sends Awake and OnEnable once the builder returns. Scene builders run when a scene is loaded,
/// and prefab builders run when one is instantiated. Register has to come before the first
/// LoadLevel, because the builders hand the two prefab fields to scripts.
/// </summary>
public static class Scenes {
	// The levels on the chooser's two pages.
	public const int levels = 20;
	/// <summary>
	/// These are set by Register and given to scripts that instantiate them later, such as
	/// loadingPlayerPrefs and pageLockTooltip.
	/// </summary>
	static GameObject loadingWidget, pageLockTooltip;

	public static void Register () {
		loadingWidget = Engine.AddPrefab ("LoadingWidget", LoadingWidgetPrefab);
		pageLockTooltip = Engine.AddPrefab ("PageLockTooltip", PageLockTooltipPrefab);
		// "Prefab/WinMenu" is the path that Resources.Load looks up in Engine.prefabs.
		Engine.AddPrefab ("Prefab/WinMenu", WinMenuPrefab);
		Engine.AddScene ("StartSurface", StartSurface);
		Engine.AddScene ("Setting", Setting);
		Engine.AddScene ("Help", Help);
		Engine.AddScene ("ChooseLevel", ChooseLevel);
		Engine.AddScene ("Loading", Loading);
		// Level1 to Level20 all share one builder and so one layout.
		for (int n = 1; n <= levels; n++) Engine.AddScene ("Level" + n, Level);
	}

	static GameObject Obj (string name, GameObject parent, float x = 0, float y = 0, float z = 0) {
		GameObject o = new GameObject (name);
		if (parent != null) o.transform.parent = parent.transform;
		// The position is set after parenting, so x, y and z are relative to the parent when there
		// is one.
		o.transform.localPosition = new Vector3 (x, y, z);
		return o;
	}
	static T Add<T> (string name, GameObject parent, float x = 0, float y = 0, float z = 0) where T : Component, new () {
		return Obj (name, parent, x, y, z).AddComponent<T> ();
	}
	static tk2dSprite Sprite (string name, GameObject parent, string art, float x = 0, float y = 0) {
		tk2dSprite sprite = Add<tk2dSprite> (name, parent, x, y);
		sprite.SetSprite (art);
		return sprite;
	}
	static tk2dUIItem Button (string name, GameObject parent, float x = 0, float y = 0) {
		return Add<tk2dUIItem> (name, parent, x, y);
	}
	static tk2dSprite[] Dots (string name, int count, float x, float y) {
		tk2dSprite[] dots = new tk2dSprite[count];
		// Names count from 1, the first dot lit and the rest dark, 0.2 apart. For example, five at
		// x -0.2 lie at -0.2, 0, 0.2, 0.4 and 0.6.
		for (int i = 0; i < count; i++) dots [i] = Sprite (name + (i + 1), null, i == 0 ? "LightDot" : "DarkDot", x + 0.2f * i, y);
		return dots;
	}
	static void MainCamera () {
		// Camera.main finds the camera by the name "Main Camera".
		GameObject camera = Obj ("Main Camera", null, 0, 0, -10);
		camera.AddComponent<Camera> ();
		camera.AddComponent<AudioSource> ();
	}
	static void Box (GameObject o, float x, float y, float z, bool trigger) {
		BoxCollider box = o.AddComponent<BoxCollider> ();
		box.size = new Vector3 (x, y, z);
		// A trigger box reports overlaps instead of blocking.
		box.isTrigger = trigger;
	}

	static void StartSurface () {
		MainCamera ();
		StartSurfaceControl menu = Add<StartSurfaceControl> ("Menu", null);
		tk2dSprite title = Sprite ("Title", null, "Title", 5, 1.6f);
		title.gameObject.AddComponent<SetEnglishVersion> ();
		menu.b_StartGame = Button ("b_StartGame", null, 5, 0.8f);
		menu.b_MoreGame = Button ("b_MoreGame", null, 5, 0.2f);
		menu.b_Setting = Button ("b_Setting", null, 5, -0.4f);
		menu.b_Help = Button ("b_Help", null, 5, -1f);
		menu.b_Grade = Button ("b_Grade", null, 5, -1.6f);
		menu.b_Quit = Button ("b_Quit", null, 5, -2.2f);
		// The title and six buttons, top to bottom, 0.6 apart in y.
		menu.moveObjects = new GameObject[] { title.gameObject, menu.b_StartGame.gameObject, menu.b_MoreGame.gameObject,
			menu.b_Setting.gameObject, menu.b_Help.gameObject, menu.b_Grade.gameObject, menu.b_Quit.gameObject };
		menu.loadingPlayerPrefs = loadingWidget;
	}

	static void Setting () {
		MainCamera ();
		SettingControl setting = Add<SettingControl> ("Setting", null);
		setting.onSound = Button ("b_Sound", null, -1.5f, 1);
		setting.soundClose = Sprite ("SoundClose", null, "Close", -1.5f, 1);
		setting.soundSwitch = Obj ("SoundSwitch", null, -0.2f, 1);
		setting.soundDots = Dots ("SoundDot", 5, -0.2f, 0.8f);
		setting.onBGM = Button ("b_Bgm", null, -1.5f, -1);
		setting.bgmClose = Sprite ("BgmClose", null, "Close", -1.5f, -1);
		setting.bgmSwitch = Obj ("BgmSwitch", null, -0.2f, -1);
		setting.bgmDots = Dots ("BgmDot", 5, -0.2f, -1.2f);
		setting.b_Goback = Button ("b_Goback", null, -3, 2);
	}

	static void Help () {
		MainCamera ();
		HelpControl help = Add<HelpControl> ("Help", null);
		help.helpPages = new GameObject[3];
		// The pages sit 3.5 apart in x, at 0, 3.5 and 7.
		for (int i = 0; i < 3; i++) help.helpPages [i] = Sprite ("HelpPage" + (i + 1), null, "Help" + (i + 1), 3.5f * i).gameObject;
		help.dots = Dots ("HelpDot", 3, -0.2f, -2);
		help.b_Goback = Button ("b_Goback", null, -3, 2);
	}

	static void ChooseLevel () {
		MainCamera ();
		// ClearTooltip and other lookups rely on these object names, "tk2dUIManager" here and
		// "LevelLockTooltip" below.
		ChooseLevelControl choose = Add<ChooseLevelControl> ("tk2dUIManager", null);
		choose.pageLockTooltip = pageLockTooltip;
		// With 20 levels this gives 2 pages, each 3.5 apart, the same spacing that JumpPage moves
		// them by.
		choose.pages = new GameObject[levels / 10];
		for (int p = 0; p < choose.pages.Length; p++) {
			choose.pages [p] = Obj ("Page" + (p + 1), null, 3.5f * p);
			// For level p * 10 + i + 1, i % 5 picks the column and i / 5 the row. For example, p =
			// 1 and i = 7 give Button_18 at x 0, y -0.4.
			for (int i = 0; i < 10; i++) LevelButton (p * 10 + i + 1, choose.pages [p], -1.2f + 0.6f * (i % 5), 0.4f - 0.8f * (i / 5));
		}
		// Only the second page has a lock widget. pageLocks is indexed by page, so entry 0 is
		// null.
		PageLockWidgetControl widget = Add<PageLockWidgetControl> ("PageLock", choose.pages [1]);
		widget.gameObject.AddComponent<AudioSource> ();
		widget.gear1 = Sprite ("Gear1", widget.gameObject, "Gear", -1, 1);
		widget.gear2 = Sprite ("Gear2", widget.gameObject, "Gear", 1, 1);
		widget.chain1 = Sprite ("Chain1", widget.gameObject, "Chain", -3, 0.5f);
		widget.chain2 = Sprite ("Chain2", widget.gameObject, "Chain", -3, -0.5f);
		widget.lock1 = Sprite ("Lock1", widget.gameObject, "LockBody", 0, 1);
		widget.lock2 = Sprite ("Lock2", widget.gameObject, "LockLeft", -0.3f, -1.5f);
		widget.lock3 = Sprite ("Lock3", widget.gameObject, "LockRight", 0.3f, -1.5f);
		choose.pageLocks = new PageLockWidgetControl[] { null, widget };
		// The tooltip starts at zero scale.
		Add<LevelLockTooltip> ("LevelLockTooltip", null).transform.localScale = new Vector3 (0, 0, 0);
	}

	static void LevelButton (int level, GameObject page, float x, float y) {
		LevelButtonControl button = Add<LevelButtonControl> ("Button_" + level, page, x, y);
		button.button = button.gameObject.AddComponent<tk2dUIItem> ();
		button.levelNum = Add<tk2dTextMesh> ("levelNum", button.gameObject);
		button.lockLevel = Sprite ("lockLevel", button.gameObject, "Lock");
		button.star1 = Sprite ("star1", button.gameObject, "DarkStar", -0.2f, -0.25f);
		button.star2 = Sprite ("star2", button.gameObject, "DarkStar", 0, -0.25f);
		button.star3 = Sprite ("star3", button.gameObject, "DarkStar", 0.2f, -0.25f);
	}

	static void Loading () {
		// The Loading scene gets no camera. changeScene writes into the text mesh on its own
		// object.
		changeScene loading = Add<changeScene> ("Loading", null);
		loading.text = loading.gameObject.AddComponent<tk2dTextMesh> ();
		Add<LoadingWidgetInstance> ("LoadingWidgetInstance", null).loadingPlayerPrefs = loadingWidget;
	}

	// Ground at y = 0, the car at the start, an obstacle to its right, and the bay at z = 10, where
	// the car lies in both cubes. The UI lies 100 below, out of the wheels' way.
	static void Level () {
		MainCamera ();
		// The UI camera and the manager both sit at y -100, so the controls under the manager lie
		// in that camera's view.
		Camera ui = Add<Camera> ("UICamera", null, 0, -100, -10);
		GameObject manager = Obj ("tk2dUIManager", null, 0, -100);
		// A box 1 tall centred at y -0.5 puts the ground's top at y 0, 40 by 40 around the origin.
		Box (Obj ("Ground", null, 0, -0.5f), 40, 1, 40, false);

		GameObject car = Obj ("Car", null, 0, 0.5f);
		car.AddComponent<Rigidbody> ();
		Box (car, 2, 0.6f, 4, false);
		car.AddComponent<physicStop> ();
		for (int i = 0; i < 4; i++) {
			WheelCollider collider = car.AddComponent<WheelCollider> ();
			// Wheels sit at x ±0.9 and z ±1.4. Even i goes to -0.9, and the first two go to z
			// +1.4, for example i = 3 gives (0.9, -0.1, -1.4).
			collider.center = new Vector3 (i % 2 == 0 ? -0.9f : 0.9f, -0.1f, i < 2 ? 1.4f : -1.4f);
			collider.radius = 0.3f;
			collider.suspensionDistance = 0.2f;
			// Each wheel object is handed the collider it matches.
			Add<wheelbang> ("Wheel" + (i + 1), car).CorrespondingCollider = collider;
		}

		// The obstacle sits 6 units along x from the car.
		GameObject obstacle = Obj ("Obstacle", null, 6, 0.5f);
		Box (obstacle, 2, 1, 2, false);
		obstacle.AddComponent<JingtaiBody> ().hitSound = Add<AudioSource> ("HitSound", obstacle);

		// The cubes end up at world z 9 and 11, each 2 deep, spanning 8 to 10 and 10 to 12. The
		// 4-long car centred at z 10 spans 8 to 12.
		StopStage stage = Add<StopStage> ("Stage", null, 0, 0, 10);
		stage.cube1 = Cube ("Cube1", stage.gameObject, -1);
		stage.cube2 = Cube ("Cube2", stage.gameObject, 1);

		PanCtrl wheel = Add<PanCtrl> ("SteeringWheel", manager, -3, -1.5f);
		wheel.UIcamera = ui;
		wheel.gameObject.AddComponent<tk2dSprite> ().SetSprite ("Wheel");
		Box (wheel.gameObject, 1.6f, 1.6f, 0.2f, false);

		tk2dUIToggleButton pause = Add<tk2dUIToggleButton> ("b_Pause", manager, 3.5f, 2);
		// The pause toggle starts On.
		pause.IsOn = true;
		StopMenu menu = Add<StopMenu> ("StopMenu", manager);
		menu.stopButton = pause;
		menu.continueButton = Button ("b_Continue", menu.gameObject, 0, 1);
		menu.resetButton = Button ("b_Reset", menu.gameObject, 0, 0.5f);
		menu.chooseButton = Button ("b_Choose", menu.gameObject, 0, 0);
		menu.backButton = Button ("b_Back", menu.gameObject, 0, -0.5f);
		menu.moreButton = Button ("b_More", menu.gameObject, 0, -1);
		menu.radioButton = Button ("b_Rate", menu.gameObject, 0, -1.5f);
		menu.textSprite = Sprite ("PauseText", menu.gameObject, "Pause", 0, 1.5f);

		ParkingNotify notify = Add<ParkingNotify> ("ParkingNotify", manager);
		notify.button = Button ("b_NotifyOK", notify.gameObject, 0, -0.5f);
	}

	static StopCube Cube (string name, GameObject stage, float z) {
		GameObject cube = Obj (name, stage, 0, 0.5f, z);
		Box (cube, 3, 2, 2, true);
		// The Renderer lets a cube be hidden, and Show then marks it hidden.
		cube.AddComponent<Renderer> ();
		return cube.AddComponent<StopCube> ();
	}

	static GameObject WinMenuPrefab () {
		GameWinMenu menu = Add<GameWinMenu> ("WinMenu", null);
		GameObject o = menu.gameObject;
		menu.s1 = Sprite ("s1", o, "Star", -0.8f, 0.5f).gameObject;
		menu.s2 = Sprite ("s2", o, "Star", 0, 0.6f).gameObject;
		menu.s3 = Sprite ("s3", o, "Star", 0.8f, 0.5f).gameObject;
		menu.chooseButton = Button ("b_WinChoose", o, -1, -1);
		menu.resetButton = Button ("b_WinReset", o, 0, -1);
		menu.nextButton = Button ("b_Next", o, 1, -1);
		menu.starSound = Add<AudioSource> ("StarSound", o);
		menu.winSound = Add<AudioSource> ("WinSound", o);
		// Like the menu and loading scenes, the win menu gets the loading widget prefab to
		// instantiate.
		menu.loadingPlayerPrefs = loadingWidget;
		return o;
	}

	static GameObject LoadingWidgetPrefab () {
		LoadingWidgetControl widget = Add<LoadingWidgetControl> ("LoadingWidget", null);
		widget.car = Sprite ("LoadingCar", widget.gameObject, "LoadingCar", -2.6f);
		widget.LoadingStripe = Sprite ("LoadingStripe", widget.gameObject, "Stripe", 0, -0.3f);
		widget.animation1 = Add<tk2dSpriteAnimator> ("LoadingDots", widget.gameObject, 0, -0.6f);
		return widget.gameObject;
	}

	static GameObject PageLockTooltipPrefab () {
		PageLockTooltip tooltip = Add<PageLockTooltip> ("PageLockTooltip", null);
		tooltip.b_OK = Button ("b_OK", tooltip.gameObject, 0, -0.5f);
		return tooltip.gameObject;
	}
}
