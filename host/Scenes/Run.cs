// Scenes 3 "scene" and 4 "scene 1", a run: the player rig, the road with its traffic, hurdles and
// checkpoints, the cameras, the police (the chaser in "scene"; two attack cars and the helicopter in
// "scene 1") and the GUI (RunGui.cs).
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>Where the player rig starts: the distance origin of scoreScript and levelsManager.</summary>
		public const float StartX = 1.35f, StartZ = -101.81f;

		public static void Run(bool attack)
		{
			// The player rig: the five car models first (carSwitchScript keeps the chosen one as child 0).
			var rig = Obj("playerCar", null, StartX, 0, StartZ, tag: "Player");
			var car = Add<translate>(rig);
			var switcher = Add<carSwitchScript>(rig);
			string[] colours = { "orange", "yellow", "blue", "white", "red" };
			switcher.cars = new GameObject[colours.Length];
			for (int i = 0; i < colours.Length; i++) switcher.cars[i] = Obj(colours[i] + "Car", rig.transform, active: false);
			Box(rig, 0.4f, 1, 1.5f);
			Add<Rigidbody>(rig).isKinematic = true;
			var intro = Add<startManager>(rig);
			var levels = Add<levelsManager>(rig);
			var timer = Add<timerManager>(rig);
			var score = Add<scoreScript>(rig);
			var friction = Add<frictionEffect>(rig);
			var sounds = Add<carSoundsManager>(rig);
			var road = Add<desertTrack>(rig);
			levels.playerCarScript = timer.playerCarScript = friction.carControlScript = sounds.playerScript = car;
			score.player = road.player = rig.transform;
			levels.red = timer.red = Color.red;
			levels.white = Color.white;
			timer.green = new Color(0, 1, 0);

			// The road: two track pieces that leapfrog, each with its side walls; the start line and
			// the two checkpoints (career, time trial).
			road.TimeFinishLine = Obj("TimeFinishLine");
			road.Track = new[] { TrackPiece("track1", 0), TrackPiece("track2", 190.64f) };
			Box(Obj("start", null, StartX, 0, -90), 8, 2, 1, true);
			var levelClear = Obj("levelclearTrigger", null, StartX, 0, 0);
			Box(levelClear, 8, 4, 4, true);
			levels.checkPointGameObject = levelClear.transform;
			var checkPoint = Obj("checkPoint", null, StartX, 0, 300, tag: "CheckPoint");
			Box(checkPoint, 8, 4, 4, true);
			timer.checkPointGameObject = checkPoint;

			// Traffic: one-way and two-way groups of 130 units, each jumping 260 ahead once the player
			// passes its reset point; laneManager keeps one kind.
			var lanes = Add<laneManager>(Obj("laneManager"));
			var oneWayRamps = new List<Transform>();
			var twoWayRamps = new List<Transform>();
			lanes.oneWayTraffic = new[] { Traffic("one way traffic A", 0, false, car, oneWayRamps), Traffic("one way traffic B", 130, false, car, oneWayRamps) };
			lanes.twoWayTraffic = new[] { Traffic("two way traffic A", 0, true, car, twoWayRamps), Traffic("two way traffic B", 130, true, car, twoWayRamps) };

			// Hurdles on the road; effects that follow the player.
			Hurdle("hurdle 1", StartX, -20);
			Hurdle("hurdle 2", 2.0f, 160);
			Add<shieldPosition>(Obj("shield Effect")).bike = rig.transform;
			Add<shieldPosition>(Obj("coin collect Effect", null, 4)).bike = rig.transform;
			Add<targetPosition>(Obj("frontTarget")).player = rig.transform;

			// Cameras: the intro camera, then the gameplay rig (follow, views, shake) once the fade ends.
			intro.camera = Obj("introCamera", null, StartX, 2, StartZ - 6);
			var camRig = Obj("cameraRig", null, StartX, 5, StartZ - 10, active: false);
			intro.gamePlayCamera = camRig;
			Add<SmoothFollowCSharp>(camRig);
			var views = Add<cameraViews>(camRig);
			var shake = Add<cameraShake>(camRig);
			views.camFollow = camRig.GetComponent<SmoothFollowCSharp>();
			views.childCam = Obj("childCam", camRig.transform).transform;
			views.leftCam = Obj("leftCam", views.childCam, -0.03f).transform;
			views.rightCam = Obj("rightCam", views.childCam, 0.03f).transform;
			views.carSwitch = switcher;
			views.playerCarScript = car;
			car.camScript = views;
			shake.camTransform = views.leftCam;
			shake.camTransform1 = views.rightCam;
			friction.cameraShakeScript = shake;
			friction.leftfriction = Obj("leftfriction", null, active: false);
			intro.policeCar = Obj("introPoliceCar", null, 0.3f, 0, StartZ - 2);

			// The police.
			var caught = Obj("caughtTarget", null, StartX, 0, StartZ + 3);
			Box(caught, 1, 1, 1, true);
			var keeper = Add<policeTargetScript>(caught);
			keeper.player = keeper.childPlayer = rig.transform;
			var police = new List<MonoBehaviour>();
			GameObject chaser;
			if (!attack)
			{
				chaser = PoliceCar("policeCar", null, 0.6f, -45);
				var control = Add<policeCarControl>(chaser);
				var chase = Add<policeCarChase>(chaser);
				control.player = chase.player = rig.transform;
				control.playerScript = chase.playerCarScript = car;
				control.chaseScript = chase;
				control.oneWayRamps = oneWayRamps.ToArray();
				control.twoWaysRamps = twoWayRamps.ToArray();
				chase.policeCarScript = control;
				chase.child = chaser.transform.GetChild(0);
				chase.target = caught.transform;
				chase.orange = new Color(1, 0.5f, 0);
				police.Add(control);
				police.Add(chase);
			}
			else
			{
				chaser = Obj("policeCars", null, active: false);
				for (int i = 0; i < 2; i++)
				{
					var attacker = Add<policeAttackScript>(PoliceCar("policeCarAttack" + (i + 1), chaser.transform, i == 0 ? 0.3f : 2.4f, -45 - 5 * i));
					attacker.weaponScript = Add<WeaponLauncher>(attacker.gameObject);
					attacker.player = rig.transform;
					attacker.playerScript = car;
					attacker.oneWayRamps = oneWayRamps.ToArray();
					attacker.twoWaysRamps = twoWayRamps.ToArray();
					police.Add(attacker);
				}
				var heli = Add<heliControlScript>(Obj("helicopter", null, 0, 12, StartZ - 30));
				heli.player = rig.transform;
				heli.playerScript = car;
				heli.policeCar = Obj("heliModel", heli.transform, active: false);
				heli.weaponScript = Add<WeaponLauncher>(Obj("gunLeft", heli.transform, -1));
				heli.weaponScript1 = Add<WeaponLauncher>(Obj("gunRight", heli.transform, 1));
				police.Add(heli);
			}

			RunGui(rig, chaser, police);
		}

		/// <summary>A track piece of 190.64 units with its walls (tagged "sideCollider") just outside the
		/// road, x -0.8 to 3.4.</summary>
		static GameObject TrackPiece(string name, float z)
		{
			var piece = Obj(name, null, 4.53f, 0, z);
			Box(Obj("leftWall", piece.transform, -1.3f - 4.53f, tag: "sideCollider"), 1, 2, 200);
			Box(Obj("rightWall", piece.transform, 3.9f - 4.53f, tag: "sideCollider"), 1, 2, 200);
			return piece;
		}

		// Traffic layouts (name, x, z in the group): lanes x 0 and 2.7 leave the middle (x 1.35) free;
		// "bus", "pickup" and the rest have their own miss bands in scoreScript.
		static readonly (string name, float x, float z)[] oneWayCars =
			{ ("car 1", 0, 15), ("pickup 1", 2.7f, 30), ("car 2", 0, 45), ("bus 1", -0.3f, 75), ("crate 1", 2.7f, 90), ("car 3", 0, 105), ("car 4", -0.25f, 120) };
		static readonly (string name, float x, float z)[] twoWayCars =
			{ ("car 1", 2.7f, 10), ("car 2", 0, 35), ("pickup 1", 0, 55), ("bus 1", 2.7f, 85), ("crate 1", 0, 100), ("car 3", -0.35f, 120) };

		/// <summary>A traffic group (a root; the cars its children, each with its normal and crashed
		/// model, a ramp last), its reset point riding just past its front car.</summary>
		static GameObject Traffic(string name, float z, bool twoWay, translate player, List<Transform> ramps)
		{
			var group = Obj(name, null, 0, 0, z);
			Transform front = null;
			foreach (var (n, x, cz) in twoWay ? twoWayCars : oneWayCars)
			{
				var c = Obj(n, group.transform, x, 0, cz, tag: "cars");
				if (twoWay) Add<TrafficControlTwoWay>(c); else Add<TrafficControl>(c);
				Box(c, 0.4f, 1, 1.5f);
				Obj(n + " model", c.transform);
				var crashed = Obj(n + " crashed", c.transform, active: false);
				if (n.StartsWith("crate"))
					for (int k = 0; k < 3; k++)
					{
						var piece = Obj("crate piece " + (k + 1), crashed.transform, 0.2f * k - 0.2f, 0.3f);
						Add<brokenCrate>(piece);
						Add<Rigidbody>(piece);
					}
				front = c.transform;
			}
			var ramp = Obj("ramp", group.transform, StartX, 0, twoWay ? 70 : 60);
			Box(Obj("target", ramp.transform, -0.45f), 0.8f, 1, 1, true);
			Box(Obj("target2", ramp.transform, 0.45f), 0.8f, 1, 1, true);
			ramps.Add(ramp.transform);
			var point = Obj("resetTrigger", front, StartX - front.localPosition.x, 0, 5);
			Box(point, 6, 2, 1, true);
			if (twoWay)
			{
				var reset = Add<resetTrafficTwoWay>(group);
				reset.speed = 2.5f;
				reset.playerCarScript = player;
				reset.ramps = new[] { ramp.transform };
				reset.noOfRamps = 1;
				var trigger = Add<resetTwoWayTrigger>(point);
				trigger.parentScript = reset;
				trigger.player = player.transform;
			}
			else
			{
				var reset = Add<resetTraffic>(group);
				reset.ramps = new[] { ramp.transform };
				reset.noOfRamps = 1;
				var trigger = Add<resetTrigger>(point);
				trigger.parentScript = reset;
				trigger.player = player.transform;
			}
			return group;
		}

		static void Hurdle(string name, float x, float z)
		{
			var hurdle = Obj(name, null, x, 0, z);
			Box(hurdle, 0.8f, 1, 0.5f);
			Add<Rigidbody>(hurdle).constraints = RigidbodyConstraints.FreezeAll;
			var flew = Add<hurdleflew>(hurdle);
			flew.yForce = 4;
			flew.zForce = 8;
			flew.waitTime = 0.5f;
		}

		/// <summary>A police car tagged "PoliceCar": its body as child 0, a collider for traffic and the player.</summary>
		static GameObject PoliceCar(string name, Transform parent, float x, float z)
		{
			var police = Obj(name, parent, x, 0, z, active: parent != null, tag: "PoliceCar");
			Obj(name + " body", police.transform);
			Box(police, 0.4f, 1, 1.5f);
			return police;
		}
	}
}
