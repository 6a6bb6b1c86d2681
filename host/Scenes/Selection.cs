// Scene 2 "SelectionScene 2", the garage: car shop, mode and way, gamepad or VR, level or track list.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		public static void Selection()
		{
			var gui = Obj("GUI");
			var cs = Add<carSelectionScript>(gui);
			var sound = Add<shopSoundManager>(gui);
			var shop = Add<searchInAPP>(gui);
			var inApp = Obj("InApp");
			Add<InAppMenu>(inApp);
			Add<rewardedVideo>(inApp);
			// A tap plays the click, then what the button does.
			GameObject B(string name, Transform parent, System.Action act) => Button(name, parent, () => { sound.clickFtn(); act(); });
			Sprite Art(string name) => new Sprite { name = name };
			var g = gui.transform;

			// The car shop: the five models, their art and specs, the arrows and the price.
			var cars = Obj("cars").transform;
			string[] colours = { "orange", "red", "white", "yellow", "blue" };
			cs.cars = System.Array.ConvertAll(colours, c => Obj(c + "Car", cars));
			cs.carImages = System.Array.ConvertAll(colours, c => Art(c + "Car image"));
			cs.carSpecs = System.Array.ConvertAll(colours, c => Art(c + "Car specs"));
			cs.carShopPanel = Obj("carShopPanel", g);
			var sp = cs.carShopPanel.transform;
			cs.previousBtn = B("previous", sp, cs.changeCarFtn);
			cs.nextBtn = B("next", sp, cs.changeCarFtn);
			cs.carImage = Img("carImage", sp);
			cs.specs = Img("specs", sp);
			cs.priceText = Label("price", sp);
			cs.cashText = Label("cash", g);

			// Buttons that stay on the bottom bar; the script shows the ones that apply.
			B("back", g, cs.backBtnFtn);
			B("home", g, cs.homeFtn);
			cs.playBtn = B("play", g, cs.playBtnFtn);
			cs.buyBtn = B("buy", g, cs.buyFtn);
			cs.lockBtn = Img("lock", g).gameObject;
			cs.carVideoBtn = B("carVideo", g, shop.carMediationVideoFtn);
			cs.levelVideoBtn = B("levelVideo", g, shop.levelMediationVideoFtn);
			cs.watchVideoBtn = B("trackVideo", g, shop.trackVideoFtn);
			B("bundle", g, cs.bundleOpenFtn);
			cs.insufficientCashPanel = Img("insufficientCashPanel", g).gameObject;
			B("closeInsufficient", cs.insufficientCashPanel.transform, cs.closeInsufficientCashFtn);
			cs.bundlePanel = Img("bundlePanel", g).gameObject;
			B("closeBundle", cs.bundlePanel.transform, cs.bundleCloseFtn);
			B("key", cs.bundlePanel.transform, shop.mediationVideoFtn);
			B("ticket", cs.bundlePanel.transform, shop.mediationVideoFtn);
			foreach (var off in new[] { cs.lockBtn, cs.levelVideoBtn, cs.watchVideoBtn, cs.insufficientCashPanel, cs.bundlePanel }) off.SetActive(false);

			// Mode and way, each button's highlight as its child 0, and the gamepad or VR choice.
			cs.gameModePanel = Obj("gameModePanel", g, active: false);
			var mp = cs.gameModePanel.transform;
			cs.modeAnimPanel = Obj("modeAnimPanel", mp);
			foreach (var m in new[] { "career", "endless", "time trail" }) Img(m + " glow", B(m, cs.modeAnimPanel.transform, cs.ModeSelectedFtn).transform);
			cs.oneWayPanel = Obj("oneWayPanel", mp);
			foreach (var w in new[] { "One Way", "two Way" }) Img(w + " glow", B(w, cs.oneWayPanel.transform, cs.waySelectedFtn).transform);
			cs.gamePadImage = B("gamepad", mp, cs.gamePadSelectedFtn).GetComponent<UnityEngine.UI.Image>();
			cs.VRImage = B("VR", mp, cs.VRSelectedFtn).GetComponent<UnityEngine.UI.Image>();

			// The level list: name and description art, and eight slots of glow and level button.
			cs.levelSelectionPanel = Obj("levelSelectionPanel", g, active: false);
			var lp = cs.levelSelectionPanel.transform;
			cs.bgCareer = Obj("levelArt", lp).transform;
			cs.levelName = Img("levelName", cs.bgCareer);
			cs.levelDescrip = Img("levelDescription", cs.bgCareer);
			cs.levelNames = new Sprite[8];
			cs.levelDescription = new Sprite[8];
			cs.glowBarCareer = new GameObject[8];
			for (int i = 0; i < 8; i++)
			{
				string n = "level" + (i + 1);
				cs.levelNames[i] = Art(n + " name");
				cs.levelDescription[i] = Art(n + " description");
				var slot = Obj(n + " slot", lp).transform;
				cs.glowBarCareer[i] = Img(n + " glow", slot).gameObject;
				cs.glowBarCareer[i].SetActive(false);
				var holder = Obj(n + " holder", slot).transform;
				var level = Add<levelPreferences>(B(n, holder, cs.levelSelection));
				level.star = Img(n + " star", level.transform);
				level.lockImage = Img(n + " lock", holder).gameObject;
			}

			// The track list: each track button holds its glow, its lock and its price.
			cs.envSelectionPanel = Obj("envSelectionPanel", g, active: false);
			cs.envTracks = Obj("tracks", cs.envSelectionPanel.transform).transform;
			string[] tracks = { "chowk", "desert", "hill" }, prices = { "Free", "$10,000", "$15,000" };
			cs.glowBarEnv = new GameObject[tracks.Length];
			for (int i = 0; i < tracks.Length; i++)
			{
				var track = B(tracks[i], cs.envTracks, cs.envSelection);
				cs.glowBarEnv[i] = Img(tracks[i] + " glow", track.transform).gameObject;
				Add<trackPreference>(track).lockImage = Img(tracks[i] + " lock", track.transform).gameObject;
				Label(tracks[i] + " price", track.transform, prices[i]);
			}

			// The loading bars, one for career and one for the other modes.
			cs.loadingBarCareerPanel = Obj("loadingBarCareerPanel", g, active: false);
			cs.loadingBarCareer = Img("loadingBarCareer", cs.loadingBarCareerPanel.transform);
			cs.loadingBarPanel = Obj("loadingBarPanel", g, active: false);
			cs.LoadingBar = Img("loadingBar", cs.loadingBarPanel.transform);
		}
	}
}
