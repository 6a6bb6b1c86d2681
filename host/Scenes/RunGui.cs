// The GUI of a run ("scene" and "scene 1"): the root "GUI" with GUIControl, revivalScript (left
// disabled until a crash) and searchInAPP, the panels they share, the HUD the run's scripts write, the
// start lights, the VR ad, the IMGUI pause overlay and "InApp". The left-landscape copies of the HUD
// sit under one inactive root.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static partial class Scenes
	{
		static void RunGui(GameObject rig, GameObject chaser, List<MonoBehaviour> police)
		{
			var car = rig.GetComponent<translate>();
			var intro = rig.GetComponent<startManager>();
			var levels = rig.GetComponent<levelsManager>();
			var timer = rig.GetComponent<timerManager>();
			var score = rig.GetComponent<scoreScript>();
			var friction = rig.GetComponent<frictionEffect>();
			var views = intro.gamePlayCamera.GetComponent<cameraViews>();

			var inApp = Obj("InApp");
			Add<InAppMenu>(inApp);
			Add<rewardedVideo>(inApp);

			var gui = Obj("GUI");
			var control = Add<GUIControl>(gui);
			var revival = Add<revivalScript>(gui);
			revival.enabled = false;
			var store = Add<searchInAPP>(gui);
			var root = gui.transform;
			control.camScript = views;
			control.reviveScript = revival;
			revival.playerCarScript = car;
			revival.timerScript = timer;
			revival.levelManagerScript = levels;
			levels.GUIScript = control;

			// Level name and description, shown by startManager for 1.75 s; the art of the eight levels.
			var detail = intro.LevelDetail = Obj("LevelDetail", root);
			control.levelNameBG = Img("levelNameBG", detail.transform);
			control.levelDescriptionBG = Img("levelDescriptionBG", detail.transform);
			control.levelName = new Sprite[8];
			control.levelDescription = new Sprite[8];
			for (int i = 0; i < 8; i++)
			{
				control.levelName[i] = new Sprite { name = "levelName" + (i + 1) };
				control.levelDescription[i] = new Sprite { name = "levelDescription" + (i + 1) };
			}
			intro.fadeoutImage = Img("fadeoutImage", Obj("fadePanel", root).transform);
			intro.fadeoutImage.color = new Color(0, 0, 0, 0);

			// The start lights, inactive until startManager shows them.
			var lights = Obj("lightPanel", root, active: false);
			var show = Add<startlightsShow>(lights);
			intro.lightPanel = lights;
			show.redLight1 = Img("redLight1", lights.transform).gameObject;
			show.redLight2 = Img("redLight2", lights.transform).gameObject;
			show.redLight3 = Img("redLight3", lights.transform).gameObject;
			show.greenLight = Img("greenLight", lights.transform).gameObject;
			foreach (var light in new[] { show.redLight1, show.redLight2, show.redLight3, show.greenLight }) light.SetActive(false);
			show.policeCar = chaser;
			show.LevelDetail = detail;

			// The gameplay panel (shared by startlightsShow, GUIControl and revivalScript) and its HUD.
			var play = Obj("gamePlayPanel", root, active: false);
			show.gameplayPanel = control.gamePlayPanel = revival.gameplayPanel = play;
			var hud = play.transform;
			Button("pause", hud, control.Paused);
			Button("views", hud, views.changeCamViews);
			car.healthbar = Img("healthbar", hud);
			score.gamePlayScore = Label("score", hud, "$0");
			score.scoreTextPanel = Label("missText", hud);
			score.scoreTextPanel.gameObject.SetActive(false);
			score.scoreText = Label("missScore", score.scoreTextPanel.transform);
			score.NoOfTimes = Label("missStreak", score.scoreTextPanel.transform);
			// The chaser's "SPEED UP!!!" countdown sits over the panels, so its "You Got Arrested!!"
			// stays in sight with the revive panel; GUIControl's own warning ("Don't crash your car")
			// is another object, which nothing shows.
			var warning = Label("warningText", root);
			warning.gameObject.SetActive(false);
			levels.overTakePanel = Obj("overTakePanel", hud, active: false);
			score.overTakeLeft = Label("overTakeLeft", levels.overTakePanel.transform);
			levels.timeLeftPanel = Obj("timeLeftPanel", hud, active: false);
			levels.timerImage = Img("timerImage", levels.timeLeftPanel.transform).transform;
			levels.timerText = Label("timerText", levels.timeLeftPanel.transform);
			levels.level4Panel = Obj("level4Panel", hud, active: false);
			levels.timerImagelevel4 = Img("timerImagelevel4", levels.level4Panel.transform).transform;
			levels.level4Timer = Label("level4Timer", levels.level4Panel.transform);
			score.level4Overtake = Label("level4Overtake", levels.level4Panel.transform);
			levels.timeOverText = Label("timeOverText", root, "Time Over").gameObject;
			levels.timeOverText.SetActive(false);
			levels.careerMapPanel = Obj("careerMapPanel", hud, active: false);
			levels.CareerFG = Img("CareerFG", levels.careerMapPanel.transform);
			levels.carImage = Img("carImage", levels.careerMapPanel.transform);
			timer.timerObject = Obj("trailTimerPanel", hud, active: false);
			timer.timerFG = Img("trailTimerFG", timer.timerObject.transform);
			timer.timerImage = Img("trailTimerImage", timer.timerObject.transform).gameObject;
			timer.timerUI = Label("trailTimer", hud);
			timer.timOverText = Label("trailTimeOver", root, "Time Over").gameObject;
			timer.timOverText.SetActive(false);

			// Pause panel and its stats.
			var pause = control.PausePanel = Obj("PausePanel", root, active: false);
			Button("resume", pause.transform, control.resumeFtn);
			Button("restart", pause.transform, control.restartFtn);
			Button("menu", pause.transform, control.menuFtn);
			var pauseStats = control.pauseStatPanel = Obj("pauseStatPanel", root, active: false);
			control.pausecash = Label("pausecash", pauseStats.transform);
			control.pausedistanceCovered = Label("pausedistanceCovered", pauseStats.transform);
			control.pausenearMiss = Label("pausenearMiss", pauseStats.transform);
			control.pausecollisions = Label("pausecollisions", pauseStats.transform);

			// Revive panel (revivePanelScript; its buttons in "reviveMenu", which the VR ad hides) and
			// the bundle panel offered when no life is left.
			var revive = Obj("revivePanel", root, active: false);
			control.revivePanel = revival.revivePanel = revive;
			control.reviveKeys = Label("reviveKeys", revive.transform);
			revival.fillBarFG = Img("fillBarFG", revive.transform);
			revival.blueImage = Img("blueImage", revive.transform).gameObject;
			revival.redImage = Img("redImage", revive.transform).gameObject;
			revival.redImage.SetActive(false);
			var reviveMenu = Obj("reviveMenu", revive.transform);
			var ad = Add<RewardDemoScript>(Obj("RewardDemo"));
			Button("revive", reviveMenu.transform, revival.reviveFtn);
			Button("reviveAd", reviveMenu.transform, ad.showAd);
			Button("back", reviveMenu.transform, ad.backBtn);
			Add<revivePanelScript>(revive).rewardedScript = ad;
			var bundle = revival.bundlePanel = Obj("bundlePanel", root, active: false);
			Button("closeBundle", bundle.transform, revival.closeBundleFtn);
			Button("keyVideo", bundle.transform, store.mediationVideoFtn);
			Button("bundle", bundle.transform, store.inAppftn);

			// Game over, level clear (with "next"), the stats both show, and the next level's loading bar.
			control.gameOverPanel = Label("gameOverPanel", root, "Game Over").gameObject;
			control.gameOverPanel.SetActive(false);
			var clear = control.levelClearPanel = Label("levelClearPanel", root, "Level Clear").gameObject;
			clear.SetActive(false);
			Button("next", clear.transform, control.nextFtn);
			control.rewardGameObject = Label("rewardGameObject", clear.transform, "Reward").transform;
			control.rewardGameObject.gameObject.SetActive(false);
			var stats = control.statsPanel = Obj("statsPanel", root, active: false);
			control.cash = Label("cash", stats.transform);
			control.distanceCovered = Label("distanceCovered", stats.transform);
			control.nearMiss = Label("nearMiss", stats.transform);
			control.collisions = Label("collisions", stats.transform);
			control.reward = Label("reward", stats.transform);
			var next = control.nextLevelPanel = Obj("nextLevelPanel", root, active: false);
			control.loadingBarFG = Img("loadingBarFG", next.transform);
			control.carLoadingBar = Img("carLoadingBar", next.transform);

			// The cockpit overlay (cameraViews' fourth view) that a wall scrape shakes.
			var dash = Img("dashBoardView", root);
			dash.gameObject.SetActive(false);
			views.dashBoardView = dash;
			friction.dashBoardView = dash.gameObject;
			views.steeringWheel = Img("steeringWheel", dash.transform);

			// The police scripts' own parts: the chaser's warning, the health bars.
			foreach (var p in police)
			{
				if (p is policeCarChase chase)
				{
					chase.warningText = warning;
					revival.chaseScript = chase;
				}
				else if (p is policeCarControl c)
				{
					c.healthbar = Img("policeHealth", hud);
					revival.policeCarScript = c;
				}
				else if (p is policeAttackScript a)
				{
					a.healthbar = Img(a.name + " health", hud);
					if (revival.policeCarAttackScript == null) revival.policeCarAttackScript = a; else revival.policeCarAttackScript1 = a;
				}
				else if (p is heliControlScript h) revival.heliScript = h;
			}

			// The VR ad: its prefab laid out as stubs/AdvrSdk.cs says, kept out of the scene.
			var prefab = Obj("VRAd");
			Add<CubeSettings>(prefab);
			var cube = Obj("CubeAd", prefab.transform);
			Add<AdvrEventSystem>(cube);
			Add<CubeManager>(cube);
			Obj("Front", cube.transform);
			ad.rewardAdPrefab = Engine.Prefab(prefab);
			ad.menu = reviveMenu;
			ad.gameParent = gui;
			ad.playerReviveScript = revival;
			ad.mainCam = views.leftCam.GetComponent<Camera>();
			ad.mainCam2 = views.rightCam.GetComponent<Camera>();

			// The IMGUI pause overlay: styles 5, 6, 7 are its resume, restart and menu buttons.
			var simple = Add<SimpleGUI>(Obj("SimpleGUI"));
			simple.skin = new GUISkin { name = "skin" };
			string[] styles = { "box", "label", "button", "toggle", "slider", "resume", "restart", "menu" };
			simple.skin.customStyles = new GUIStyle[styles.Length];
			for (int i = 0; i < styles.Length; i++) simple.skin.customStyles[i] = new GUIStyle { name = styles[i] };
			simple.Fps1 = Obj("Fps1", intro.gamePlayCamera.transform);
			simple.Fps2 = Obj("Fps2", intro.gamePlayCamera.transform);

			// The left-landscape copies, all under one inactive root.
			var left = Obj("leftLayout", null, active: false);
			foreach (var p in police)
				if (p is policeCarControl c) c.lefthealthbar = Img("leftpoliceHealth", left.transform);
				else if (p is policeAttackScript a) a.lefthealthbar = Img("left" + a.name + " health", left.transform);
			var withLeft = new List<MonoBehaviour> { car, intro, show, levels, timer, score, friction, views, control, revival };
			withLeft.AddRange(police.FindAll(p => p is policeCarChase));
			LeftCopies(left.transform, withLeft);
		}

		/// <summary>Fills each empty "left..." slot (an object, transform, text or image) with an object
		/// of that name under the left layout, the same object for the same name in any script.</summary>
		static void LeftCopies(Transform left, List<MonoBehaviour> scripts)
		{
			var leftMade = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);
			foreach (var s in scripts)
				foreach (var f in s.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				{
					Type t = f.FieldType;
					bool ui = t == typeof(GameObject) || t == typeof(Transform) || t == typeof(Text) || t == typeof(Image);
					if (!ui || !f.Name.StartsWith("left") || f.GetValue(s) is UnityEngine.Object o && o) continue;
					if (!leftMade.TryGetValue(f.Name, out var g)) leftMade[f.Name] = g = Obj(f.Name, left);
					f.SetValue(s, t == typeof(GameObject) ? g : t == typeof(Transform) ? g.transform : (object)g.GetComponent(t));
				}
		}
	}
}
