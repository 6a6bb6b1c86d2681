// A run, "scene" and "scene 1", loaded with the prefs the garage leaves and driven
// through the host's own builder and commands.
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>
/// Each test starts with Play.Run, which wipes the engine and prefs, sets the garage prefs and
/// loads the scene. Most tests then wait for the green light and drive with host commands. Asserts
/// read live objects, the static scoreScript and translate fields, and PlayerPrefs.
/// </summary>
public class RunTests
{
	/// <summary>
	/// Looked up again on each access, so it still finds the player's car after a later Run reloads
	/// the scene; X is its lane position.
	/// </summary>
	static GameObject Rig => Play.Find("playerCar");
	static float X => Rig.transform.position.x;

	/// <summary>Frame by frame until the player's car reaches z (or the frames run out).</summary>
	static void DriveTo(float z, int frames = 3000)
	{
		// Stops at the frame budget, at z, or once the loaded scene's name no longer starts with
		// "scene" (for example after AdScene loads). It asserts nothing, so callers check where
		// the car ended up. At 0.033 s a frame, 3000 frames is about 99 s of game time.
		for (int i = 0; i < frames && Z < z && Application.loadedLevelName.StartsWith("scene"); i++) Play.Do("wait 0.033");
	}

	[Fact]
	public void LevelDetailsIntroLightsThenStartAndPolice()
	{
		Run("Levels", 3);
		Play.Do("wait 0.1");
		Assert.Contains("levelNameBG: image levelName3", Play.Do("look"));
		Assert.Contains("levelDescriptionBG: image levelDescription3", Play.Do("look"));
		Play.Do("wait 2");
		Assert.False(Live("LevelDetail"));
		float z = Z;
		Play.Do("wait 4");
		// The precision overload rounds both sides to whole units: before the green light the car
		// covers 40 units in 4 s, about 10 a second.
		Assert.Equal(z + 40, Z, 0);
		Assert.True(Live("redLight1") && !Live("greenLight") && !Live("fadePanel") && Live("cameraRig") && !Live("introCamera") && !Live("introPoliceCar"));
		Green();
		Assert.True(Live("gamePlayPanel") && Live("MapCamera") && Live("greenLight"));
		// The first police car shows up between 6.9 s and 7.1 s after green.
		Play.Do("wait 6.9");
		Assert.False(Live("policeCar"));
		Play.Do("wait 0.2");
		Assert.True(Live("policeCar") && !Live("lightPanel"));

		// A second level in "scene 1"; Run resets the engine and prefs, so nothing carries over
		// from level 3.
		Run("Levels", 7, scene: "scene 1");
		Green();
		Assert.False(Live("policeCarAttack1"));
		Play.Do("wait 0.2");
		Assert.True(Live("policeCarAttack1") && Live("policeCarAttack2"));
	}

	[Fact]
	public void ChosenCarSpeedSteeringBoostBrakeSoundViewsAndWallScrape()
	{
		Run("endless", car: "blue");
		Play.Do("wait 0.1");
		// The rig holds exactly one child, the model of the car picked in the garage.
		Assert.Equal(("blueCar", 1), (Rig.transform.GetChild(0).name, Rig.transform.childCount));
		Green();
		var views = Play.Find("cameraRig").GetComponent<cameraViews>();
		var cam = views.childCam;
		var engine = Rig.GetComponent<carSoundsManager>().engineSound;
		Play.Do("wait 1.2", "tilt 1");
		float speed = 0;
		// Speed is sampled before each frame, so when Rightfriction appears, speed holds the last
		// speed before the wall scrape.
		for (int i = 0; i < 30 && !Live("Rightfriction"); i++) { speed = Car.speed_now; Play.Do("wait 0.033"); Assert.True(Car.moveRight); }
		// The scrape takes between 2.5 and 3 off that speed.
		Assert.InRange(Car.speed_now, speed - 3, speed - 2.5f);
		Assert.True(X > 3.2f && Play.Find("cameraRig").GetComponent<cameraShake>().enabled);
		Play.Do("tilt -1", "wait 0.4", "tilt 0", "wait 0.1");
		Assert.False(Car.moveRight || Car.moveLeft);

		Play.Do("wait 3");
		// With no input the car settles at 25 and plays the middle engine clip.
		Assert.Equal(25, Car.speed_now);
		Assert.Equal(("midSound", true), (engine.clip.name, engine.isPlaying));
		// The camera rig trails the car by 10 units along z.
		Assert.Equal(Z - 10, Play.Find("cameraRig").transform.position.z, 0);
		Play.Do("axis Vertical 1", "wait 2.5");
		// Holding Vertical at 1 boosts above 30 and pulls the child camera back behind its rest
		// point.
		Assert.True(Car.applyingBoost && Car.speed_now > 30 && cam.localPosition.z < 0);
		Assert.Equal("fastSound", engine.clip.name);
		Play.Do("axis Vertical -1", "wait 3");
		// Vertical at -1 brakes below 10, and the camera comes back to within 0.097 of its rest
		// point.
		Assert.True(!Car.applyingBoost && Car.speed_now < 10 && cam.localPosition.z > -0.097f);
		Assert.Equal("lowSound", engine.clip.name);

		var shown = new System.Collections.Generic.List<string>();
		// Each tap on views starts the next view animation: 4, 5, 6, then back to 3.
		for (int i = 0; i < 4; i++) { Play.Do("tap views"); shown.Add(cam.GetComponent<Animation>().playing); }
		Assert.Equal(new[] { "animation4", "animation5", "animation6", "animation3" }, shown);
	}

	[Fact]
	public void GamepadSteersByTheStickNotTheTilt()
	{
		Run("endless", gamepad: 1);
		Green();
		Play.Do("tilt 1", "wait 0.2");
		// With a gamepad the tilt is ignored, and x stays at 1.35 to three decimal places.
		Assert.Equal(1.35f, X, 3);
		Play.Do("tilt 0", "axis joystickVertical -1", "wait 0.2");
		Assert.True(X < 1.35f && Car.moveLeft);
	}

	/// <summary>
	/// Each row names the traffic group that must stay and the one that must be gone. A level run
	/// of twoWay still keeps one way traffic.
	/// </summary>
	[Theory]
	[InlineData("Levels", 1, "twoWay", "one way traffic A", "two way traffic A")]
	[InlineData("endless", 0, "twoWay", "two way traffic A", "one way traffic A")]
	[InlineData("timeTrail", 0, "oneWay", "one way traffic A", "two way traffic A")]
	public void TrafficByModeAndWay(string mode, int level, string way, string kept, string gone)
	{
		Run(mode, level, way);
		Play.Do("wait 0.1");
		Assert.True(Live(kept) && !Live(gone));
	}

	[Fact]
	public void TrackLeapfrogsGroupsJumpAheadAndRestoreTheCarsHit()
	{
		// One life, so the crash brings up the revive panel and does not end the run.
		Run("endless", life: 1);
		Green();
		var group = Play.Find("one way traffic A").transform;
		var hit = group.GetChild(0);
		Crash();
		// The car that was hit swaps its first child for its crashed second child.
		Assert.True(Live("revivePanel") && !hit.GetChild(0).gameObject.activeSelf && hit.GetChild(1).gameObject.activeSelf);
		// The revive panel pauses the game with a time scale of zero.
		Assert.Equal(0, Time.timeScale);
		// After the revive the car steers right, out of the wrecked lane.
		Play.Do("tap revive", "tilt 1", "wait 0.27", "tilt 0");
		float z = group.position.z, before = z;
		// Follows the group frame by frame until one frame moves it more than 200. before is then
		// its place just ahead of that jump.
		for (int i = 0; i < 300 && group.position.z - before < 200; i++) { before = group.position.z; Play.Do("wait 0.033"); }
		// The group leaps exactly 260 ahead in one frame, once the car has gone more than 125 past
		// its old place.
		Assert.Equal(before + 260, group.position.z, 0);
		Assert.True(Z > z + 125);
		// The leap restores the car that was hit to its first child and clears isCrashed.
		Assert.True(hit.GetChild(0).gameObject.activeSelf && !hit.GetChild(1).gameObject.activeSelf && !hit.GetComponent<TrafficControl>().isCrashed);
		DriveTo(145);
		// By z 145, track1 sits one track length (190.64) ahead of track2 at 381.28.
		Assert.Equal(381.28f, Play.Find("track1").transform.position.z, 1);
		Assert.Equal(190.64f, Play.Find("track2").transform.position.z, 1);
	}

	/// <summary>Frame by frame until the player's car has passed that car.</summary>
	static void Pass(Transform car)
	{
		// Until asserts, so a car not passed within 600 frames fails the test.
		Until(() => Z >= car.position.z + 0.5f, 600);
	}

	[Fact]
	public void NearAndFarMissesStreaksCrashedCarsOvertakesLeftAndDistance()
	{
		Run("Levels", 2);
		Green();
		Assert.Equal("10", Text("overTakeLeft"));
		// A short 0.14 s tilt brings the car close beside the left-lane traffic, which gives near
		// misses rather than crashes.
		Play.Do("tilt -1", "wait 0.14", "tilt 0");
		var group = Play.Find("one way traffic A").transform;
		Transform Ahead(string name) => group.FindChild(name);
		Pass(Ahead("car 1"));
		Assert.Equal((50, "Near Miss", "+50", "x1"), (scoreScript.score, Text("missText"), Text("missScore"), Text("missStreak")));
		Pass(Ahead("car 2"));
		// Each near miss in a streak pays 50 times the streak: 50, then 100, for a total of 150.
		Assert.Equal((150, "+100", "x2"), (scoreScript.score, Text("missScore"), Text("missStreak")));
		Pass(Ahead("bus 1"));
		// The bus, third in the streak, pays 150 (total 300). The overtakes left drop from 10 to
		// 7.
		Assert.Equal((300, 3, "7"), (scoreScript.score, scoreScript.numberOfNearMiss, Text("overTakeLeft")));
		// A car marked as crashed beforehand pays nothing when it is passed.
		Ahead("car 3").GetComponent<TrafficControl>().isCrashed = true;
		Pass(Ahead("car 3"));
		Assert.Equal(300, scoreScript.score);
		Pass(Ahead("car 4"));
		// A far miss pays a flat 20 and is not counted as a near miss.
		Assert.Equal((320, "Far Miss", "+20", 3), (scoreScript.score, Text("missText"), Text("missScore"), scoreScript.numberOfNearMiss));
		Pass(Play.Find("one way traffic B").transform.FindChild("car 1"));
		// The far miss broke the streak, so the next near miss is x1 again and pays 50.
		Assert.Equal((370, "x1"), (scoreScript.score, Text("missStreak")));
		// The distance shown is the car's z plus 101.81, rounded.
		Assert.Equal(Mathf.Round(Z + 101.81f), scoreScript.distanceCovered);
	}

	[Fact]
	public void ClearedLevelPaysUnlocksAndEnds_MissedGoalBrakesToGameOver()
	{
		Run("Levels", 1);
		Green();
		Play.Do("axis Vertical 1");
		Until(() => Live("levelClearPanel"), 1500);
		// Clearing level 1 pays 1000 and writes "true" to the level2Unlocked key.
		Assert.Equal((1000, 1000, "true"), (scoreScript.score, scoreScript.reward, PlayerPrefs.GetString("level2Unlocked")));
		Assert.Contains("rewardGameObject: \"Reward\"", Play.Do("look"));
		Play.Do("wait 2.1");
		// After 2.1 s the AdScene loads with isGameOver left at 0.
		Assert.Equal(("AdScene", 0), (Application.loadedLevelName, PlayerPrefs.GetInt("isGameOver")));

		Run("Levels", 2);
		Green();
		Play.Do("axis Vertical 1");
		// Level 2 with no near misses: the car is still free at 1880 and caught by 1900.
		DriveTo(1880);
		Assert.False(Car.isCaught);
		DriveTo(1900, 30);
		Assert.True(Car.isCaught);
		float speed = Car.speed_now;
		Play.Do("wait 1.3");
		Assert.Equal((true, true, false), (Car.speed_now < speed, Live("gameOverPanel"), Live("levelClearPanel")));
		Play.Do("wait 2");
		// A missed goal sets isGameOver to 1 and leaves the level3Unlocked key empty.
		Assert.Equal(("AdScene", 1, ""), (Application.loadedLevelName, PlayerPrefs.GetInt("isGameOver"), PlayerPrefs.GetString("level3Unlocked")));
	}

	/// <summary>The chaser stays away: whether it catches a braking car first is the chase's job.</summary>
	static void NoChase() => UnityEngine.Object.FindObjectOfType<startlightsShow>().policeCar = new GameObject("no chase");

	/// <summary>
	/// Moves the rig to the trigger's z plus past, keeping its lane and setting y to 0. One 0.1 s
	/// step then lets it touch the trigger or not. For example, -2 puts the car 2 short, so it
	/// drives into the trigger.
	/// </summary>
	static void ToCheckpoint(float past)
	{
		var checkpoint = Play.Find("levelclearTrigger").transform.position;
		Rig.transform.position = new Vector3(X, 0, checkpoint.z + past);
		Play.Do("wait 0.1");
	}

	/// <summary>
	/// Columns are the level, the near misses and health set just before the checkpoint, and the
	/// expected reward. A reward of 0 means the goal was missed, so the car is caught; 9 of 10 near
	/// misses or 0.9 health is enough to miss.
	/// </summary>
	[Theory]
	[InlineData(1, 0, 1f, 1000)]
	[InlineData(2, 10, 1f, 3000)]
	[InlineData(2, 9, 1f, 0)]
	[InlineData(3, 0, 1f, 5000)]
	[InlineData(3, 0, 0.9f, 0)]
	[InlineData(4, 10, 1f, 6000)]
	[InlineData(5, 19, 1f, 0)]
	[InlineData(6, 0, 0.9f, 0)]
	[InlineData(7, 0, 0.5f, 8000)]
	[InlineData(8, 0, 0.5f, 9000)]
	public void EachLevelsGoalAtTheCheckpoint(int level, int nearMisses, float health, int reward)
	{
		Run("Levels", level, scene: level >= 7 ? "scene 1" : "scene");
		Green();
		scoreScript.numberOfNearMiss = nearMisses;
		Car.healthbar.fillAmount = health;
		ToCheckpoint(-2);
		Assert.Equal((reward, reward == 0), (scoreScript.reward, Car.isCaught));
		// Only a paid level below 8 writes "true" to the next level's unlock key.
		Assert.Equal(reward > 0 && level < 8 ? "true" : "", PlayerPrefs.GetString("level" + (level + 1) + "Unlocked"));
	}

	[Fact]
	public void MissedGoalUnlocksNothingWhenTheCheckpointIsPassedUntouched()
	{
		Run("Levels", 2);
		Green();
		// Placed 5 past the trigger, the car never touches it, yet it is still caught.
		ToCheckpoint(5);
		Assert.True(Car.isCaught);
		Play.Do("wait 2.5");
		Assert.Equal(("", false), (PlayerPrefs.GetString("level3Unlocked"), translate.levelClear));
	}

	[Fact]
	public void LevelsWithoutATimerNeverWarnOfTimeRunningOut()
	{
		Run("Levels", 2);
		Green();
		NoChase();
		// Braking for 75 s on level 2 must bring neither the timer warning animation nor red text.
		Play.Do("axis Vertical -1", "wait 75");
		var levels = UnityEngine.Object.FindObjectOfType<levelsManager>();
		Assert.False(Car.isCaught || Car.isDead || levels.timerImage.GetComponent<Animation>().IsPlaying("timerImageAnimation"));
		Assert.NotEqual(Color.red, levels.timerText.color);
	}

	[Fact]
	public void NextShowsTheNextLevelsArtBanksTheScoreAndStartsIt()
	{
		Run("Levels", 6);
		Green();
		ToCheckpoint(-2);
		Play.Do("wait 2.1");
		var control = GUIControl.instance;
		// Tap returns false if there was nothing to tap, so this also checks that the next button
		// is there.
		Assert.True(Engine.Tap("next"));
		Assert.Equal(("levelName7", "levelDescription7"), (control.levelNameBG.sprite.name, control.levelDescriptionBG.sprite.name));
		// The levels pref moves on to 7, and the cash pref holds 7500.
		Assert.Equal((7, 7500), (PlayerPrefs.GetInt("levels"), PlayerPrefs.GetInt("cash")));
		// The run stays until the next level's scene loads, once, at the end of the loading bar.
		Play.Do("wait 0.5");
		Assert.True(Live("nextLevelPanel") && control == GUIControl.instance);
		Assert.InRange(Play.Find("loadingBarFG").GetComponent<Image>().fillAmount, 0.1f, 0.89f);
		Play.Do("wait 0.7");
		Assert.Equal("scene 1", Application.loadedLevelName);
		Assert.Contains("levelNameBG: image levelName7", Play.Do("look"));
	}

	[Fact]
	public void TimeTrialRunsOutRedThenCrashes_ReviveAddsFifteen()
	{
		Run("timeTrail", life: 1);
		Green();
		NoChase();
		Play.Do("wait 0.1");
		// Measured 0.1 s after green, the clock reads 00 : 29.
		Assert.Equal("00 : 29", Text("trailTimer"));
		Play.Do("axis Vertical -1");
		Until(() => Text("trailTimer") == "00 : 07", 1500);
		Assert.Equal(new Color(0, 1, 0), Play.Find("trailTimer").GetComponent<Text>().color);
		Until(() => Text("trailTimer") == "00 : 06", 1500);
		// The timer text is green at 7 seconds and turns red at 6.
		Assert.Equal(Color.red, Play.Find("trailTimer").GetComponent<Text>().color);
		Until(() => Car.isDead, 300);
		Assert.True(Car.timerOver && Live("trailTimeOver") && Live("revivePanel"));
		Play.Do("tap revive");
		// Reviving after the time ran out puts the clock at 00 : 14 and hides the time-over sign.
		Assert.Equal("00 : 14", Text("trailTimer"));
		Assert.False(Live("trailTimeOver"));
	}

	[Fact]
	public void EachCheckpointAddsTimeAndMovesAhead()
	{
		Run("timeTrail");
		Green();
		var checkpoint = Play.Find("checkPoint").transform;
		DriveTo(checkpoint.position.z - 3);
		// Parses "MM : SS" into seconds: "01 : 05" gives 1 × 60 + 5 = 65.
		int Seconds() => int.Parse(Text("trailTimer").Substring(0, 2)) * 60 + int.Parse(Text("trailTimer").Substring(5));
		int before = Seconds();
		Play.Do("wait 0.2");
		// Crossing the checkpoint adds between 20 and 28 seconds.
		Assert.InRange(Seconds() - before, 20, 28);
		Assert.InRange(checkpoint.position.z, 650, 800);
	}

	[Fact]
	public void HurdleFliesOnFirstHit_CratePiecesBurst_EffectsFollow()
	{
		Run("endless");
		Green();
		var hurdle = Play.Find("hurdle 1").GetComponent<Rigidbody>();
		// The hurdle's Rigidbody stays at rest until the car hits it. The hit launches it up and
		// forward, frees its constraints and leaves the car alive.
		Until(() => hurdle.velocity != Vector3.zero, 150);
		Assert.InRange(hurdle.velocity.y, 4, 4.2f);
		Assert.InRange(hurdle.velocity.z, 8, 8.2f);
		Assert.Equal(RigidbodyConstraints.None, hurdle.constraints);
		Assert.False(Car.isDead);
		Play.Do("wait 3.1");
		Assert.False(Live("hurdle 1"));

		Assert.Equal(Rig.transform.position, Play.Find("shield Effect").transform.position);
		// The coin effect keeps x 4 and follows the car's z; frontTarget stays 5 ahead of it.
		Assert.Equal(new Vector3(4, 0, Z), Play.Find("coin collect Effect").transform.position);
		Assert.Equal(Z + 5, Play.Find("frontTarget").transform.position.z, 2);

		var group = Play.Find("one way traffic A").transform;
		Pass(group.FindChild("pickup 1"));
		var crate = group.FindChild("crate 1");
		// Crash(1) steers into the crate in the right lane.
		Crash(1);
		Assert.True(crate.GetChild(1).gameObject.activeInHierarchy && !crate.GetChild(0).gameObject.activeSelf);
		foreach (Transform piece in crate.GetChild(1))
		{
			var v = piece.GetComponent<Rigidbody>().velocity;
			// Each burst piece gets every velocity component in the range [2, 5).
			Assert.True(v.x >= 2 && v.y >= 2 && v.z >= 2 && v.x < 5 && v.y < 5 && v.z < 5);
		}
	}
}
