// Scene 1 "MainMenu 4": the menu with its overlays, the daily bonus, the spin wheel, the store and the
// scenery (the three cars, clouds, a spinning prop).
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>
		/// Builds the main menu: a MainMenuScript on the canvas receives the texts, panels and
		/// sliders made here, and most buttons call its methods. Overlays start hidden. A
		/// dailyBonus gets five per-day slots, and the spin wheel is a scene object off the canvas
		/// whose eight trigger segments turn past a pointer. Car, sound and scenery scripts get
		/// their objects wired last.
		/// </summary>
		public static void MainMenu()
		{
			var canvas = Obj("Canvas").transform;
			var menu = Add<MainMenuScript>(Obj("MainMenu", canvas));
			// The store script sits on the menu's own object; its inAppftn serves both
			// ticket-bundle buttons further down.
			var store = Add<searchInAPP>(menu.gameObject);
			var inApp = Obj("InApp");
			Add<InAppMenu>(inApp);
			Add<rewardedVideo>(inApp);

			// The main screen.
			menu.cashText = Label("cashText", canvas);
			menu.playPanel = Img("playPanel", canvas).gameObject;
			Button("play", menu.playPanel.transform, menu.playFtn);
			menu.spinBtn = Button("spin", canvas, menu.spinPanelFtn).transform;
			menu.spinAmountImage = Img("spinAmountImage", menu.spinBtn).transform;
			menu.spinAmount = Label("spinAmount", menu.spinAmountImage);
			Button("store", canvas, menu.storeFtn);
			menu.dailyBonusImage = Button("dailyBonus", canvas, menu.dailyFtnPanel).GetComponent<Image>();
			Button("apartmentView", canvas, menu.apartmentView);
			Button("spaceWalk", canvas, menu.spaceWalk);
			Button("back", canvas, menu.backBtnFtn);

			// The bottom bar: a tap outside it closes it; its sound and music panels slide out of it.
			Button("barRect", canvas, menu.closeBottomBarOnRect);
			Button("bar", canvas, menu.bottomBarFtn);
			menu.bottomBar = Img("bottomBar", canvas).transform;
			Button("sound", menu.bottomBar, menu.soundPanelFtn);
			Button("music", menu.bottomBar, menu.musicPanelFtn);
			Button("share", menu.bottomBar, menu.shareFtn);
			Button("more", menu.bottomBar, menu.moreFtn);
			Button("help", menu.bottomBar, menu.helpFtn);
			// Built with Obj rather than Panel, the sound and music panels start active and, as
			// children of the bottom bar, move with it.
			menu.soundPanel = Obj("soundPanel", menu.bottomBar).transform;
			menu.soundSlider = Slider("soundSlider", menu.soundPanel, menu.manageSoundFtn);
			menu.soundText = Label("soundText", menu.soundPanel);
			menu.musicPanel = Obj("musicPanel", menu.bottomBar).transform;
			menu.musicSlider = Slider("musicSlider", menu.musicPanel, menu.manageMusicFtn);
			menu.musicText = Label("musicText", menu.musicPanel);

			// The overlays, closed at the start.
			menu.helpPanel = Panel("helpPanel", canvas);
			Button("closeHelp", menu.helpPanel.transform, menu.closeHelpFtn);
			menu.storePanel = Panel("storePanel", canvas);
			foreach (var product in new[] { "bundle", "cash1", "cash2", "cash3" })
				Add<inappNew>(Img(product, menu.storePanel.transform).gameObject);
			Button("closeStore", menu.storePanel.transform, menu.closeStoreFtn);
			menu.ticketBundlePanel = Panel("ticketBundlePanel", canvas);
			foreach (var product in new[] { "tickets5", "tickets15" })
				Button(product, menu.ticketBundlePanel.transform, store.inAppftn);
			Button("closeTicketBundle", menu.ticketBundlePanel.transform, menu.backBtnFtn);
			menu.insufficientTicketPanel = Panel("insufficientTicketPanel", canvas);
			Button("buyTickets", menu.insufficientTicketPanel.transform, menu.openTicketBundleFtn);
			Button("closeInsufficient", menu.insufficientTicketPanel.transform, menu.closeInsufficientTicketFtn);
			menu.quitPanel = Panel("quitPanel", canvas);
			Button("yes", menu.quitPanel.transform, menu.YesQuit);
			Button("no", menu.quitPanel.transform, menu.NoQuit);
			menu.loadingbarPanel = Panel("loadingbarPanel", canvas);
			menu.progressBar = Img("progressBar", menu.loadingbarPanel.transform);
			menu.progressPercent = Label("progressPercent", menu.loadingbarPanel.transform);
			menu.carImage = Img("carImage", menu.loadingbarPanel.transform);

			// The daily bonus: per day a timer (inside its own holder), a claim button and a done mark.
			menu.dailyBonusPanel = Panel("dailyBonusPanel", canvas);
			Button("closeDailyBonus", menu.dailyBonusPanel.transform, menu.closedailyFtnPanel);
			var bonus = Add<dailyBonus>(Obj("dailyBonusManager", canvas));
			bonus.mainMenu = menu;
			// The four arrays are indexed by day, 0 to 4, the same index giveDailyBonus receives.
			bonus.timer = new Text[5];
			bonus.get = new GameObject[5];
			bonus.done = new GameObject[5];
			bonus.BonusReady = new bool[5];
			// Day 0's parts hang under this inactive object, so they stay hidden even if
			// activated; days 1 to 4 sit directly on the panel.
			var unused = Obj("day0", menu.dailyBonusPanel.transform, active: false);
			for (int i = 0; i < 5; i++)
			{
				// A fresh copy per pass: the lambda would otherwise capture the shared loop
				// variable, and every button would pass 5.
				int day = i;
				var slot = i == 0 ? unused.transform : menu.dailyBonusPanel.transform;
				bonus.timer[i] = Label("timer" + i, Obj("timer" + i + "Holder", slot).transform);
				bonus.get[i] = Button("day" + i, slot, () => bonus.giveDailyBonus(day));
				// Claim buttons and done marks start hidden, so for days 1 to 4 only the timers
				// show at first.
				bonus.get[i].SetActive(false);
				bonus.done[i] = Img("done" + i, slot).gameObject;
				bonus.done[i].SetActive(false);
			}

			// The spin wheel: segments around the wheel pass under the pointer's box as it turns.
			menu.spinPanel = Panel("spinPanel", canvas);
			Button("closeSpin", menu.spinPanel.transform, menu.closespinPanelFtn);
			Button("ticketBundle", menu.spinPanel.transform, menu.openTicketBundleFtn);
			menu.spinGameObject = Obj("wheelStand", null, 0, 1, 5, active: false);
			var wheel = Obj("wheel", menu.spinGameObject.transform);
			var body = Add<Rigidbody>(wheel);
			string[] prizes = { "boost", "shield", "ticket", "cash" };
			for (int i = 0; i < 8; i++)
			{
				// Segments sit every 45 degrees, offset by 22.5, on a circle of radius 2: i = 0
				// gives about (0.77, 1.85), and i = 7 about (-0.77, 1.85).
				float a = (22.5f + 45f * i) * Mathf.Deg2Rad;
				// Prizes repeat twice round the wheel, named boost1 to cash1 and then boost2 to
				// cash2, each a 0.5 trigger box.
				Box(Obj(prizes[i % 4] + (i / 4 + 1), wheel.transform, 2 * Mathf.Sin(a), 2 * Mathf.Cos(a)), 0.5f, 0.5f, 0.5f, true);
			}
			// The pointer sits at local (0, 2), the top of the circle, midway between the segments
			// at 337.5 and 22.5 degrees.
			var pointer = Obj("pointer", menu.spinGameObject.transform, 0, 2);
			Box(pointer, 0.3f, 0.3f, 0.3f, true);
			var tick = Add<Spinsound>(pointer);
			tick.pointer = pointer.transform;
			tick.parentSpinner = wheel.transform;
			// The wheel kit's spin button (a stand-in in stubs/).
			var spin = Add<SpinWheel>(wheel);
			// SpinWheel gets the wheel's Rigidbody and, as noTickets, the menu's
			// insufficient-ticket opener.
			spin.wheel = body;
			spin.noTickets = menu.openInsufficientTicketFtn;
			Button("spinWheel", menu.spinPanel.transform, spin.Spin);

			// The scenery: the cars drive in, clouds drift, a prop spins, the VR view is hidden.
			var cars = Add<policeCarMenu>(Obj("menuCars"));
			menu.hideCars = cars;
			// The three cars sit at x -3, 0 and 3 and start inactive, as do their sound objects.
			cars.policeCar = Obj("policeCar", cars.transform, -3, active: false);
			cars.yellowCar = Obj("yellowCar", cars.transform, 0, active: false);
			cars.whiteCar = Obj("whiteCar", cars.transform, 3, active: false);
			cars.policeSiren = Obj("policeSiren", cars.transform, active: false);
			cars.yellowCarSound = Obj("yellowCarSound", cars.transform, active: false);
			cars.whiteCarSound = Obj("whiteCarSound", cars.transform, active: false);
			// Cars and sounds share one order, so cars[i] goes with carSounds[i].
			cars.cars = new[] { cars.policeCar, cars.yellowCar, cars.whiteCar };
			cars.carSounds = new[] { cars.policeSiren, cars.yellowCarSound, cars.whiteCarSound };
			var sounds = Add<menuSoundManager>(Obj("menuSounds"));
			menu.soundManager = sounds;
			// The sound manager gets the objects each sound belongs to: the wheel pointer, the
			// bonus manager and the three car sound objects.
			sounds.spinSound = pointer.transform;
			sounds.dailyBonusSound = bonus.transform;
			sounds.police = cars.policeSiren.transform;
			sounds.yellowCar = cars.yellowCarSound.transform;
			sounds.whiteCar = cars.whiteCarSound.transform;
			Add<moveCloud>(Obj("cloud1", null, -20, 10, 30));
			Add<moveCloud>(Obj("cloud2", null, 10, 12, 40));
			Add<rotate>(Obj("rays")).speed = 1;
			Obj("Cardboard");
			Add<hideObject>(Obj("hideCardboard"));

			// Overlays are images switched off at once, to be opened by the menu's methods.
			GameObject Panel(string name, Transform parent)
			{
				var g = Img(name, parent).gameObject;
				g.SetActive(false);
				return g;
			}
			// A slider's callback is registered as a tap on its object through Engine.OnTap, not
			// on the Slider's own event.
			Slider Slider(string name, Transform parent, System.Action onSlide)
			{
				var s = Obj(name, parent).AddComponent<Slider>();
				Engine.OnTap(s.gameObject, onSlide);
				return s;
			}
		}
	}
}
