// Host's part (what Unity does from scene files): builds each scene the code loads, with the objects, field values, tags and button wiring it looks up.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using torverix.common;
using torverix.cross;
using torverix.cross.views;
using torverix.game;
using torverix.game.views;
using torverix.menu;
using torverix.menu.views;
using torverix.other.splash;
using torverix.test;

namespace Host
{
	/// <summary>
	/// Maps each scene name to a builder method that makes GameObjects through the Obj and Ui
	/// helpers, adds the game's components and sets their public fields, tags and listeners
	/// directly, as a scene file's saved values would. Prefabs are registered ahead of the scenes,
	/// whose builders load some of them by path. Ui adds a RectTransform to an Obj; Label, Btn and
	/// Toggle are sized Ui objects; On and Positionner add event entries and a second layout to
	/// objects already built.
	/// </summary>
	public static class Scenes
	{
		/// <summary>
		/// Registers every scene, prefab and resource with the engine stand-in.
		/// </summary>
		public static void RegisterAll()
		{
			// Must come first: the Game builder's ObjectPool loads map/Road_0 and the two bonus UI
			// prefabs by path while the scene is built.
			Prefabs.RegisterAll();
			Engine.RegisterScene("splash", Splash);
			Engine.RegisterScene("cross", Cross);
			Engine.RegisterScene("loading", Loading);
			Engine.RegisterScene("menu", Menu);
			Engine.RegisterScene("game", Game);
			Engine.RegisterScene("level1", Level);
			Engine.RegisterScene("test", Test);
		}

		static void Splash()
		{
			Obj("Splash").AddComponent<TorverixSplash>();
		}

		// The cross context's scene stays loaded for the whole run: main camera, sounds, event system.
		static void Cross()
		{
			GameObject root = Obj("Cross");
			root.AddComponent<CrossBootstrap>();
			GameObject cam = Obj("MainCamera", root);
			// The MainCamera tag is what Unity's Camera.main looks up.
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>();
			Obj("SoundManager", root).AddComponent<SoundManagerView>();
			// Commands.Pointer builds every click, press and release event from
			// EventSystem.current.
			Obj("EventSystem", root).AddComponent<EventSystem>();
		}

		static void Loading()
		{
			GameObject root = Ui("Loading", null, 1280, 720);
			root.tag = "LoadingView";
			LoadingView view = root.AddComponent<LoadingView>();
			view.status = Label("LoadingStatus", root, "Loading");
			view.progressBar = Ui("LoadingProgress", root, 400, 20).AddComponent<Image>();
			// The bar starts empty, before any load progress is reported.
			view.progressBar.fillAmount = 0;
		}

		static void Menu()
		{
			GameObject root = Obj("Menu");
			root.tag = "Context";
			root.AddComponent<MenuBootstrap>();
			// What a standalone start of the menu scene would need; a module start removes it.
			Obj("MenuIndependent", root).tag = CommonTags.INDEPENDENT_TAG;
			// The two car spawns sit 12 units apart at x −6 and +6, 20 units below the menu root,
			// and go to HomeView.spawnsForCars below.
			Transform spawn0 = Obj("CarSpawn0", root, -6, -20).transform;
			Transform spawn1 = Obj("CarSpawn1", root, 6, -20).transform;

			GameObject canvas = Ui("MenuCanvas", root, 1280, 720);
			canvas.AddComponent<Canvas>();
			canvas.AddComponent<CanvasView>();

			GameObject homeGo = Ui("Home", canvas, 1280, 720);
			HomeView home = homeGo.AddComponent<HomeView>();
			home.playButton = Btn("PlayButton", homeGo, 0, 0);
			home.nameInputField = Ui("NameField", homeGo, 300, 40, 0, 80).AddComponent<InputField>();
			home.nameInputAnimator = home.nameInputField.gameObject.AddComponent<Animator>();
			home.infosButton = Btn("InfosButton", homeGo, -150, -80);
			home.optionsButton = Btn("OptionsButton", homeGo, 150, -80);
			home.networkButton = Btn("NetworkButton", homeGo, 0, -160);
			home.checkInternetGO = Label("NoConnection", homeGo, "No connection to the server", 0, -240).gameObject;
			// Hidden at start; Commands.Find and show skip inactive objects, so this label appears
			// only once something activates it.
			home.checkInternetGO.SetActive(false);
			home.spawnsForCars = new[] { spawn0, spawn1 };

			GameObject aboutGo = Ui("About", canvas, 800, 500);
			AboutView about = aboutGo.AddComponent<AboutView>();
			Label("AboutText", aboutGo, "A car race for several players over the network.", 0, 100);
			about.okButton = Btn("AboutOkButton", aboutGo, 0, -200);
			// Starts inactive, so AboutOkButton cannot be found or clicked until the panel is
			// active again.
			aboutGo.SetActive(false);

			GameObject optionsGo = Ui("Options", canvas, 800, 500);
			OptionsView options = optionsGo.AddComponent<OptionsView>();
			// The first state string is the text shown at start, since Toggle labels with
			// states[0].
			options.sound = Toggle("SoundToggle", optionsGo, 120, "Sound: off", "Sound: on");
			options.controlMode = Toggle("ControlModeToggle", optionsGo, 40, "Controls: knob", "Controls: buttons");
			options.controlPosition = Toggle("ControlPositionToggle", optionsGo, -40, "Controls: normal", "Controls: inverted");
			options.okButton = Btn("OptionsOkButton", optionsGo, 0, -200);
			options.disableOnTV = new[] { options.controlMode.gameObject, options.controlPosition.gameObject };
			optionsGo.SetActive(false);

			// The inspector's onClick wiring: the panels open and close each other.
			home.infosButton.onClick.AddListener(home.Hide);
			// Listeners run in the order added, so the home panel is hidden before the about panel
			// is shown; the OK buttons undo this the same way.
			home.infosButton.onClick.AddListener(about.Show);
			about.okButton.onClick.AddListener(about.Hide);
			about.okButton.onClick.AddListener(home.Show);
			home.optionsButton.onClick.AddListener(home.Hide);
			home.optionsButton.onClick.AddListener(options.Show);
			options.okButton.onClick.AddListener(options.Hide);
			options.okButton.onClick.AddListener(home.Show);
		}

		static void Game()
		{
			GameObject root = Obj("Game");
			root.tag = "Context";
			root.AddComponent<GameBootstrap>();

			// The camera stands 10 units in front of the z = 0 plane; orthographicSize 10 is half
			// the view's height, so it shows 20 world units top to bottom.
			GameObject cam = Obj("GameCamera", root, 0, 5, -10);
			cam.AddComponent<Camera>().orthographicSize = 10;
			// The level is narrow (see Level), so the car sits 5 units below the view's centre.
			cam.AddComponent<CameraView>().compensationY = 5;

			GameObject ui = Ui("GameUI", root, 1280, 720);
			ui.tag = CommonTags.GAME_UI;
			GameUIView hud = ui.AddComponent<GameUIView>();
			hud.loaderBackground = Ui("HudLoader", ui, 1280, 720);
			hud.loaderBackground.AddComponent<Image>();
			Label("HudLoaderText", hud.loaderBackground, "Loading");
			hud.scoresPositions = Label("ScoresPositions", ui, "", -600, 250);
			hud.scoresNames = Label("ScoresNames", ui, "", -500, 250);
			hud.scoresScores = Label("ScoresScores", ui, "", -400, 250);
			hud.playerScore = Label("PlayerScore", ui, "0", 0, 320);
			hud.topScore = Label("TopScore", ui, "TOP : 0", 200, 320);
			hud.playerPosition = Label("PlayerPosition", ui, "", -200, 320);
			hud.miniRace = Ui("MiniRace", ui, 20, 300, 600, 0).GetComponent<RectTransform>();
			hud.backButton = Btn("BackButton", ui, 580, 320);
			// The back button is wired to QuitGame.
			hud.backButton.onClick.AddListener(hud.QuitGame);

			GameObject boost = Ui("Boost", ui, 200, 200, 500, -250);
			// The mirror layout flips only x: the boost box at (500, −250) moves to (−500, −250),
			// the knob at (−500, −250) to (500, −250).
			hud.boostPositionner = Positionner(boost, new Vector3(-500, -250, 0));
			hud.boostLevel = Ui("BoostGauge", boost, 150, 20, 0, 80).AddComponent<Image>();
			hud.boostButton = Btn("BoostButton", boost, 0, 0);
			hud.boostButton.gameObject.AddComponent<Animator>();
			// Boost is active only while the button is held: PointerDown turns it on, PointerUp
			// off, which the press and release commands send.
			On(hud.boostButton.gameObject, EventTriggerType.PointerDown, d => hud.ActivateBoost(true));
			On(hud.boostButton.gameObject, EventTriggerType.PointerUp, d => hud.ActivateBoost(false));

			GameObject controllerGo = Ui("MobileController", ui, 1280, 720);
			MobileControllerView controller = controllerGo.AddComponent<MobileControllerView>();
			controller.knobContainer = Ui("KnobContainer", controllerGo, 200, 200, -500, -250);
			hud.controlKnobPositionner = Positionner(controller.knobContainer, new Vector3(500, -250, 0));
			// KnobControl makes its zone a MobileButton too, which brings a Button and an EventTrigger.
			GameObject zone = Ui("KnobZone", controller.knobContainer, 200, 200);
			GameObject knobGo = Ui("Knob", zone, 60, 60);
			knobGo.AddComponent<Button>();
			knobGo.AddComponent<EventTrigger>();
			knobGo.AddComponent<MobileButton>();
			controller.knob = knobGo.AddComponent<KnobControl>();
			// The knob's zone is the 200×200 square it is placed in.
			controller.knob.parentZone = zone.GetComponent<RectTransform>();
			controller.buttonContainer = Ui("ButtonContainer", controllerGo, 300, 150, -450, -250);
			hud.controlButtonPositionner = Positionner(controller.buttonContainer, new Vector3(450, -250, 0));
			controller.left = Btn("LeftButton", controller.buttonContainer, -75, 0);
			// −1 is left and +1 is right for both pressing and releasing.
			On(controller.left.gameObject, EventTriggerType.PointerDown, d => controller.OnPressed(-1));
			On(controller.left.gameObject, EventTriggerType.PointerUp, d => controller.OnRelease(-1));
			controller.right = Btn("RightButton", controller.buttonContainer, 75, 0);
			On(controller.right.gameObject, EventTriggerType.PointerDown, d => controller.OnPressed(1));
			On(controller.right.gameObject, EventTriggerType.PointerUp, d => controller.OnRelease(1));

			GameObject finishGo = Ui("GameFinish", ui, 1280, 720);
			GameFinishView finish = finishGo.AddComponent<GameFinishView>();
			finish.panel = Ui("FinishPanel", finishGo, 800, 400);
			finish.winnerText = Label("WinnerText", finish.panel, "");
			// The winner panel is hidden until the race ends.
			finish.panel.SetActive(false);

			Obj("Input", root).AddComponent<InputView>();

			// 32×18 units, the same size as the level's collider.
			GameObject world = Ui("WorldCanvas", root, 32, 18);
			world.tag = "WorldCanvas";

			ObjectPool pool = Obj("ObjectPool", root).AddComponent<ObjectPool>();
			// Matched by index with bufferCounts: 64 road items, 5 point bonuses and 5 round
			// bonuses made ready at the pool's Awake.
			pool.objectPrefabs = new[] { Prefab("map/Road_0"), Prefab("ui/BonusUIPoint"), Prefab("ui/BonusUIRound") };
			// 60 road items are on screen at most, plus the one spawned before the oldest goes back.
			pool.bufferCounts = new[] { 64, 5, 5 };
		}

		// The level scene that GameLevels names for FIRST_STAGE. Its collider's width sizes the game
		// camera: 32 units puts the road items' ±100 positions about where the server's objects are.
		static void Level()
		{
			GameObject root = Obj("Level");
			root.tag = "Level";
			BoxCollider2D box = root.AddComponent<BoxCollider2D>();
			box.size = new Vector2(32, 18);
			box.isTrigger = true;
			Obj("SpawnPoint", root).tag = "SpawnPoint";

			// A 32 by 1 trigger at y 8 spans the level's full width.
			GameObject line = Obj("StartLine", root, 0, 8);
			line.AddComponent<StartLineView>();
			Trigger(line, 32, 1);

			GameObject lap = Obj("LapTime", root);
			TimeView time = lap.AddComponent<TimeView>();
			// The lap end trigger lies at y 6 and the lap start at y 10, both full width, each
			// with a ColliderHandler that TimeView keeps.
			time.endCollider = Trigger(Obj("LapEnd", lap, 0, 6), 32, 1).gameObject.AddComponent<ColliderHandler>();
			time.startCollider = Trigger(Obj("LapStart", lap, 0, 10), 32, 1).gameObject.AddComponent<ColliderHandler>();
			GameObject canvas = Ui("LevelCanvas", root, 1280, 720);
			canvas.AddComponent<Canvas>();
			canvas.AddComponent<CanvasView>();
			// The lap time is shown at the top right of the level canvas.
			time.timeText = Label("LapTimeText", canvas, "0.00", 400, 320);
		}

		static void Test()
		{
			Obj("Test").AddComponent<TestBootstrap>();
		}

		// Scene building helpers.

		internal static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
		{
			GameObject go = new GameObject(name);
			// worldPositionStays false keeps the child's local values, so the position set next is
			// relative to the parent.
			if (parent != null) go.transform.SetParent(parent.transform, false);
			go.transform.localPosition = new Vector3(x, y, z);
			return go;
		}

		internal static GameObject Ui(string name, GameObject parent, float width, float height, float x = 0, float y = 0)
		{
			GameObject go = Obj(name, parent);
			// Adding a RectTransform turns the object into a UI element; with its default centred
			// anchors, sizeDelta is its width and height and anchoredPosition its offset from the
			// parent's centre.
			RectTransform rt = go.AddComponent<RectTransform>();
			rt.sizeDelta = new Vector2(width, height);
			rt.anchoredPosition = new Vector2(x, y);
			return go;
		}

		internal static Text Label(string name, GameObject parent, string text, float x = 0, float y = 0)
		{
			// Every label is 300×40.
			Text t = Ui(name, parent, 300, 40, x, y).AddComponent<Text>();
			t.text = text;
			return t;
		}

		static Button Btn(string name, GameObject parent, float x, float y)
		{
			// Buttons are 160×40 with no text child, so show lists them only by name.
			return Ui(name, parent, 160, 40, x, y).AddComponent<Button>();
		}

		static ToggleButton Toggle(string name, GameObject parent, float y, params string[] states)
		{
			GameObject go = Ui(name, parent, 300, 40, 0, y);
			// The Button goes on before the ToggleButton; the label child is named after the
			// toggle plus "Text" and shows the first state, so states must hold at least one
			// string.
			go.AddComponent<Button>();
			ToggleButton toggle = go.AddComponent<ToggleButton>();
			toggle.states = states;
			toggle.displayText = Label(name + "Text", go, states[0]);
			return toggle;
		}

		static void On(GameObject go, EventTriggerType type, UnityEngine.Events.UnityAction<BaseEventData> call)
		{
			// Reuses an existing EventTrigger, so repeated On calls append entries to one trigger,
			// as for the boost and direction buttons.
			EventTrigger trigger = go.GetComponent<EventTrigger>() ?? go.AddComponent<EventTrigger>();
			var entry = new EventTrigger.Entry();
			entry.eventID = type;
			entry.callback.AddListener(call);
			trigger.triggers.Add(entry);
		}

		// A UIPositionner whose "invert" layout mirrors the control to the given position.
		static UIPositionner Positionner(GameObject go, Vector3 inverted)
		{
			UIPositionner p = go.AddComponent<UIPositionner>();
			RectTransform rt = go.GetComponent<RectTransform>();
			var invert = new UIPositionner.UIPosition();
			invert.name = "invert";
			invert.position = inverted;
			// Anchors and pivot are copied from the current layout, so the mirrored layout differs
			// only in position.
			invert.anchorsMin = rt.anchorMin;
			invert.anchorsMax = rt.anchorMax;
			invert.pivot = rt.pivot;
			p.positions = new[] { invert };
			return p;
		}

		internal static BoxCollider2D Trigger(GameObject go, float width, float height)
		{
			BoxCollider2D box = go.AddComponent<BoxCollider2D>();
			box.size = new Vector2(width, height);
			box.isTrigger = true;
			return box;
		}

		static GameObject Prefab(string path)
		{
			// The path is one registered in Prefabs.RegisterAll; a path that finds nothing gives
			// null.
			return (GameObject)Resources.Load(path, typeof(GameObject));
		}
	}
}
