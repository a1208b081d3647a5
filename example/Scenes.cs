using UnityEngine;
using UnityEngine.UI;
using Invector.CharacterController;
using UnityStandardAssets.Utility;

/// <summary>
/// The game's scenes, built as Unity's scene files would hold them, and registered in build order.
/// </summary>
public static class Scenes
{
	public const int LevelCount = 25;
	static readonly string[] designs = { "Fly through the rings", "Pick up the box and drop it", "Throw the crate", "Catch the car", "Catch the thief" };

	public static void Register()
	{
		Engine.AddScene("Splash", Splash);
		Engine.AddScene("Main", MainMenuScene);
		Engine.AddScene("FadeToMenu", FadeToMenu);
		Engine.AddScene("LevelSelection", Play);
		Engine.AddScene("GamePlay", Play);
	}

	static GameObject Obj(string name, Transform parent = null, bool active = true, string tag = "Untagged")
	{
		GameObject o = new GameObject(name) { tag = tag };
		o.transform.parent = parent;
		o.SetActive(active);
		return o;
	}

	static Text Label(string name, Transform parent)
	{
		return Obj(name, parent).AddComponent<Text>();
	}

	static T Fader<T>(string name) where T : ScreenFader, new()
	{
		GameObject o = Obj(name);
		T fader = o.AddComponent<T>();
		fader.Fader = o.AddComponent<Image>();
		return fader;
	}

	static void Splash()
	{
		GameObject splash = Obj("Splash");
		splash.AddComponent<Splash1>();
		splash.AddComponent<StartNextScene>().mNextScene = 2;
	}

	static void FadeToMenu()
	{
		Fader<ScreenFader>("ScreenFader");
		Obj("Logo").AddComponent<MoveToGameScene>();
	}

	static void MainMenuScene()
	{
		MainMenu menu = Obj("MainMenu").AddComponent<MainMenu>();
		menu.LoadingDailog = Obj("LoadingDialog", null, false).transform;
		Obj("Store").AddComponent<PurchasingScript>();
		GameObject banner = Obj("HouseAd");
		banner.AddComponent<Image>();
		banner.AddComponent<HouseAdsScaler>();
		banner.AddComponent<BannerItem>().GameURL = "https://play.google.com/store/apps/details?id=com.example.housead";
	}

	static void Play()
	{
		GameObject managers = Obj("GameManager");
		managers.AddComponent<AudioSource>();
		GameManager game = managers.AddComponent<GameManager>();
		Timer timer = managers.AddComponent<Timer>();
		UIManager1 ui = managers.AddComponent<UIManager1>();

		game.controlles = Obj("Controls");
		game.levelInstruction = Label("Instruction", null);
		game.helpDailog = ui.helpDailog = Obj("HelpDialog", null, false);
		game.ArrowHolder = Obj("ArrowHolder");
		timer.timerText = Label("TimerText", null);
		ui.pauseDailog = Obj("PauseDialog", null, false).transform;
		ui.gameLoseDailog = Obj("LoseDialog", null, false).transform;
		ui.gameWinDailog = Obj("WinDialog", null, false).transform;
		ui.nextButton = Obj("NextButton", ui.gameWinDailog).AddComponent<Button>();
		ui.skipDailog = Obj("SkipDialog", null, false);
		ui.skipIntroBtn = Obj("SkipIntro");
		ui.rateUs = new[] { Obj("RateUs1", null, false), Obj("RateUs2", null, false), Obj("RateUs3", null, false) };
		ui.stopAudios = new[] { managers.GetComponent<AudioSource>(), Obj("Music").AddComponent<AudioSource>() };
		ui.LoadingDailog = Obj("LoadingDialog").transform;

		game.LevelSelection = Obj("LevelSelection");
		LevelSelection selection = game.LevelSelection.AddComponent<LevelSelection>();
		selection.LoadingDailog = ui.LoadingDailog;
		selection.comingSoonDailog = Obj("ComingSoonDialog", null, false);
		selection.pannels = new GameObject[3];
		selection.levels = new Transform[LevelCount];
		for (int p = 0; p < 3; p++) {
			selection.pannels[p] = Obj("Panel" + (p + 1), game.LevelSelection.transform, p == 0);
		}
		for (int n = 1; n <= LevelCount; n++) {
			GameObject button = Obj("Level" + n, selection.pannels[(n - 1) / 9].transform);
			button.AddComponent<Button>().interactable = false;
			FENVETEC_LevelSelectionButton levelButton = button.AddComponent<FENVETEC_LevelSelectionButton>();
			levelButton.Lock = Obj("Lock" + n, button.transform);
			levelButton.Leveltext = Label("Label" + n, button.transform);
			selection.levels[n - 1] = button.transform;
		}

		Fader<ScreenFader>("ScreenFader");
		Fader<Fader>("Fader");

		GameObject camera = Obj("MainCamera");
		game.mainCam = camera.AddComponent<Camera>();
		game.mainCam.enabled = false;
		camera.AddComponent<SmoothFollow>();

		GameObject player = Obj("SpiderMan", null, true, "Player");
		game.player = player.transform;
		player.AddComponent<Rigidbody>();
		player.AddComponent<Animator>();
		player.AddComponent<vThirdPersonController>();
		player.AddComponent<vMeleeCombatInput>();
		Obj("Arrow", player.transform).AddComponent<ArrowLookAt>();
		SpiderManController spider = player.AddComponent<SpiderManController>();
		spider.mainCam = camera;
		spider.normalCamPos = CameraPosition("NormalCamPos", player.transform, 6, 3);
		spider.swingCamPos = CameraPosition("SwingCamPos", player.transform, 10, 5);
		spider.hookTargetObject = Obj("HookTarget", player.transform).transform;
		spider.hookTargetObject.localPosition = new Vector3(0, 1.5f, 0);
		spider.smoothing = 5;
		spider.swingUpForce = 10;
		spider.rotationSpeed = 30;
		spider.swingEndSpeed = 20;
		spider.rotationSpeedHorizontal = 90;
		spider.webMat = new Material();
		GameObject boxInHand = Obj("BoxInHand", player.transform, false);

		game.levels = Obj("Levels").transform;
		for (int n = 1; n <= LevelCount; n++) {
			Level(n, game.levels, game.controlles, boxInHand);
		}

		Obj("Explosion", null, true, "Explosion");
		Obj("SwipeHint").AddComponent<DisableAfterSeconds>().TimeUntilDisable = 3;
		GameObject road = Obj("Road");
		vAnimateUV scroll = road.AddComponent<vAnimateUV>();
		scroll._renderer = road.AddComponent<Renderer>();
		scroll.speed = new Vector2(0, 0.5f);
		GameObject web = Obj("Web");
		web.AddComponent<Rigidbody>();
		web.AddComponent<WebScript>().webSpeed = 100;
	}

	static Transform CameraPosition(string name, Transform player, float distance, float height)
	{
		CamTargetFollowData data = Obj(name, player).AddComponent<CamTargetFollowData>();
		data.transform.localPosition = new Vector3(0, height, -distance);
		data.distance = distance;
		data.height = height;
		data.rotationDamping = 3;
		data.heightDamping = 2;
		return data.transform;
	}

	/// <summary>Level n, one of five designs in turn: rings, pick up and drop, throw, a car, the thief.</summary>
	static void Level(int n, Transform levels, GameObject controls, GameObject boxInHand)
	{
		Transform stage = Obj("Stage" + n, levels, false).transform;
		LevelStats stats = stage.gameObject.AddComponent<LevelStats>();
		stats.levelTime = 60 + 10 * n;
		stats.levelInstruction = "Level " + n + ": " + designs[(n - 1) % 5];
		stats.initialAnimation = Obj("Intro", stage);
		stats.playerPos = Obj("Start", stage).transform;
		stats.playerPos.position = new Vector3(10 * n, 0, 0);
		stats.playerPos.rotation = Quaternion.Euler(0, 90, 0);

		switch ((n - 1) % 5) {
		case 0:
			stats.levelObjectives = new GameObject[3];
			for (int i = 0; i < 3; i++) {
				GameObject ring = Obj("Ring" + (i + 1), stage, false);
				ring.AddComponent<Rings>().ringSound = new AudioClip { name = "ring" };
				stats.levelObjectives[i] = ring;
			}
			break;
		case 1:
			GameObject box = Obj("Box", stage);
			stats.levelObjectives = new[] { Obj("PickUp", stage, false, "pickUp"), Obj("DropPoint", stage, false, "dropPoint") };
			foreach (GameObject point in stats.levelObjectives) {
				ObjectPickUp pickUp = point.AddComponent<ObjectPickUp>();
				pickUp.ObjectOnGround = box;
				pickUp.ObjectInHand = boxInHand;
			}
			break;
		case 2:
			GameObject thrower = Obj("ThrowPoint", stage, false);
			thrower.transform.rotation = Quaternion.Euler(0, 180, 0);
			ThrowAway throwAway = thrower.AddComponent<ThrowAway>();
			throwAway.objectToThrow = Obj("Crate", stage);
			throwAway.objectToThrow.AddComponent<Rigidbody>();
			throwAway.controlles = controls;
			stats.levelObjectives = new[] { thrower };
			break;
		default:
			GameObject vehicle = Obj((n - 1) % 5 == 3 ? "Car" : "EscapingTheif", stage, false);
			vehicle.transform.position = new Vector3(0, 0, -20);
			vehicle.AddComponent<Rigidbody>();
			vehicle.AddComponent<Animator>();
			WayPoints route = vehicle.AddComponent<WayPoints>();
			route.wayPoints = new Transform[4];
			for (int i = 0; i < 4; i++) {
				route.wayPoints[i] = Obj("WP" + (i + 1), stage, true, "WayPoint").transform;
				route.wayPoints[i].position = new Vector3(i == 1 || i == 2 ? 40 : 0, 0, i < 2 ? 0 : 40);
			}
			route.wheels = new[] { Obj("Wheel1", vehicle.transform).transform, Obj("Wheel2", vehicle.transform).transform };
			route.speed = 5;
			route.rotationSpeed = 0.5f;
			route.wheelRotationSpeed = 10;
			stats.levelObjectives = new[] { vehicle };
			break;
		}
	}
}
