// The police chase, the attack police and the helicopter, crash and revive, the VR ad,
// pause, and the key video during a run, through the host's own builders and commands.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>
/// Each test starts through Play.Run, Play.Load or the Run helper and judges the game by what is
/// left: which named objects are live, the texts, Time.timeScale, the player's Z and the saved
/// prefs.
/// </summary>
public class ChaseTests : IDisposable
{
	/// <summary>
	/// Logging goes to a no-op during each test and back to Console.WriteLine in Dispose, so the
	/// runs print nothing while they are checked.
	/// </summary>
	public ChaseTests() { Engine.log = _ => { }; }
	public void Dispose() => Engine.log = Console.WriteLine;

	/// <summary>A run loaded with the prefs the garage leaves, up to the green light.</summary>
	static void Run(string mode = "endless", int level = 0, int life = 0, string scene = "scene")
	{
		// The defaults give an endless run on "scene" with no spare lives, which is the case most
		// tests need.
		Play.Run(mode, level, life: life, scene: scene);
		Green();
	}

	/// <summary>
	/// The exact height tells which chaser fired: the tests look for 0 when the attack cars fire
	/// and 12 when the helicopter fires.
	/// </summary>
	static bool Shots(float y) => Engine.All.Any(g => g.name == "projectile" && g.transform.position.y == y);

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void PoliceCatchUpAndCountDown_ArrestUnlessThePlayerGetsAhead(bool getAhead)
	{
		Run();
		Until(() => Live("policeCar"), 300);
		var police = Play.Find("policeCar").transform;
		Assert.True(police.position.z < Z - 100);
		// The warning starts its count at 5 only after the police has drawn ahead of the player,
		// as the next checks confirm.
		Until(() => Live("warningText"));
		Assert.Equal("SPEED UP!!! 5", Text("warningText"));
		Assert.True(police.position.z > Z);
		Play.Do("axis Vertical -1", "wait 1.6");
		Assert.Equal("SPEED UP!!! 4", Text("warningText"));
		if (getAhead)
		{
			// Full throttle for 1.5 s passes the police. The warning must be gone once the
			// player's Z leads, and 8 s of coasting afterwards must bring neither an arrest nor a
			// crash.
			Play.Do("axis Vertical 1", "wait 1.5");
			Assert.True(!Live("warningText") && Z > police.position.z);
			Play.Do("axis Vertical 0", "wait 8");
			Assert.False(Car.isCaught || Car.isDead);
			return;
		}
		// If the player stays behind, the countdown ends in arrest: the run counts as dead and
		// caught, the warning turns red with the arrest text and the revive panel opens.
		Until(() => Car.isDead, 300);
		Assert.Equal(("You Got Arrested!!", Color.red), (Text("warningText"), Play.Find("warningText").GetComponent<Text>().color));
		Assert.True(Car.isCaught && Live("revivePanel"));
	}

	[Fact]
	public void ASlowedPlayerGetsNoPauseButTheNextCheckComes15sLater()
	{
		Run();
		Until(() => Live("warningText"));
		// Slowed in the 2 s after the police drew ahead: no pause; the player gets ahead by boosting.
		Play.Do("axis Vertical -1", "wait 2.2", "axis Vertical 1");
		Until(() => !Live("warningText"));
		// Boosting for 15 s more and then coasting puts the next speed check in the steady stretch
		// that the following step needs.
		Play.Do("wait 15", "axis Vertical 0");
		Until(() => Live("warningText"), 900);
		// Steady for 2 s: the police pauses its chase, so once passed it stays behind.
		Play.Do("wait 2.5", "axis Vertical 1", "wait 1.5", "axis Vertical 0", "wait 6");
		Assert.True(!Live("warningText") && Play.Find("policeCar").transform.position.z < Z);
	}

	[Theory]
	[InlineData(1f)]
	[InlineData(0.1f)]
	public void PoliceHitsPushThePlayerAndTakeHealth_TheLastOneCrashes(float health)
	{
		Run();
		Play.Do("tilt -1", "wait 0.1", "tilt 0");
		// The bar is set just before the hit to fix the starting value. A hit takes 0.1, so 1
		// becomes 0.9 and the run goes on, while 0.1 becomes about 0, which is the last hit and
		// crashes the player.
		Car.healthbar.fillAmount = health;
		Until(() => Car.healthbar.fillAmount < health);
		Assert.Equal(health - 0.1f, Car.healthbar.fillAmount, 3);
		Assert.Equal(0.9f, Play.Find("policeCar").GetComponent<policeCarControl>().healthbar.fillAmount, 3);
		if (health < 1)
		{
			Assert.True(Car.isDead && Live("revivePanel"));
			return;
		}
		Assert.Equal(1, scoreScript.noOfCollisions);
		// The hit pushes the player sideways to x 1.55. The car is still there 0.5 s later, with
		// no further move pending.
		Assert.Equal(1.55f, Car.UpdatedxPosition, 3);
		Play.Do("wait 0.5");
		Assert.Equal(1.55f, Car.transform.position.x, 3);
		Assert.False(Car.MoveAfterHit || Car.isDead);
	}

	[Theory]
	[InlineData("car 3")]
	[InlineData("ramp")]
	public void PoliceSteersAroundTheCarOrRampAheadInItsLane(string name)
	{
		Run();
		Until(() => Live("policeCar"), 300);
		var police = Play.Find("policeCar").transform;
		var thing = Play.Find("one way traffic B").transform.FindChild(name);
		thing.position = new Vector3(police.position.x, 0, police.position.z + 30);
		Play.Do("wait 1");
		// One second later the police has shifted 0.65 to the side of the obstacle. It then passes
		// 2 beyond the obstacle with a full health bar, so there was no contact.
		Assert.Equal(thing.position.x + 0.65f, police.position.x, 2);
		Until(() => police.position.z > thing.position.z + 2, 120);
		Assert.Equal(1f, police.GetComponent<policeCarControl>().healthbar.fillAmount);
	}

	[Fact]
	public void TwoAttackCarsFollowAndOnLevel7FireWhileAhead()
	{
		Run("Levels", 7, scene: "scene 1");
		Play.Do("wait 0.2");
		var cars = new[] { Play.Find("policeCarAttack1").transform, Play.Find("policeCarAttack2").transform };
		Assert.All(cars, c => Assert.True(c.position.z < Z));
		Until(() => Shots(0), 600);
		Assert.Contains(cars, c => c.position.z > Z);
		Until(() => cars.All(c => c.position.z < Z - 1), 600);
		// Once both cars are more than 1 behind, the 2.1 s wait outlasts a shot's 2 s life in
		// WeaponLauncher. Any shot still present would therefore mean a car kept firing from
		// behind.
		Play.Do("wait 2.1");
		Assert.False(Shots(0));
	}

	[Theory]
	[InlineData(7, "policeCarAttack1")]
	[InlineData(8, "helicopter")]
	public void AChaserThatStopsFollowingSlowsButNeverFliesBackwards(int level, string name)
	{
		Run("Levels", level, scene: "scene 1");
		// Boosting on level 8 takes the helicopter more than 50 ahead, where its pause is checked.
		if (level == 8) Play.Do("axis Vertical 1");
		Until(() => Live(name), 300);
		var chaser = Play.Find(name).transform;
		// 750 steps of 0.033 s cover about 24.75 s. In each step the chaser's Z may stay the same
		// or grow, but it must never shrink.
		for (int i = 0; i < 750; i++)
		{
			float z = chaser.position.z;
			Play.Do("wait 0.033");
			Assert.True(chaser.position.z >= z);
		}
	}

	[Fact]
	public void HelicopterOnLevel8FollowsFrom6sAndFiresWhileAhead_NoneElsewhere()
	{
		Run("Levels", 8, scene: "scene 1");
		var heli = Play.Find("helicopter").transform;
		Assert.True(heli.FindChild("heliModel").gameObject.activeSelf && heli.position.z < Z);
		Until(() => Shots(12), 600);
		Assert.True(heli.position.z > Z + 50);
		var car = Play.Find("policeCarAttack1").transform;
		Until(() => car.position.z > Z, 600);
		Play.Do("wait 0.5");
		Assert.False(Shots(0));

		// Loading directly, rather than through Run, times the helicopter from the scene load: its
		// model is hidden at 5.9 s and shown by 6.1 s.
		Play.Load("scene 1", () => PlayerPrefs.SetInt("levels", 8));
		Play.Do("wait 5.9");
		Assert.False(Live("heliModel"));
		Play.Do("wait 0.2");
		Assert.True(Live("heliModel"));

		// On level 7 the helicopter object exists but is inactive, and an endless run on "scene"
		// has no helicopter at all.
		Run("Levels", 7, scene: "scene 1");
		Assert.False(Live("helicopter"));
		Run();
		Assert.DoesNotContain(Engine.All, g => g.name == "helicopter");
	}

	[Fact]
	public void CrashFreezesTheRun_ReviveSpendsALifeAndDrivesOn()
	{
		Run(life: 1);
		Crash();
		float z = Z;
		Play.Do("wait 1");
		Assert.Equal((0f, z, "1x"), (Time.timeScale, Z, Text("reviveKeys")));
		Assert.True(Live("revivePanel") && !Live("gamePlayPanel"));
		Play.Do("tap revive", "tilt 1", "wait 0.3", "tilt 0", "wait 1");
		// Reviving spends the life (1 to 0), sets time scale back to 1, refills the health bar,
		// and the car drives on more than 3 in Z.
		Assert.Equal((0, 1f, 1f), (PlayerPrefs.GetInt("Life"), Time.timeScale, Car.healthbar.fillAmount));
		Assert.True(Live("gamePlayPanel") && !Live("revivePanel") && !Car.isDead && Z > z + 3);
		// The revive panel's 22 s timeout goes with the revive: speeding on, the run is still on 25 s later.
		Play.Do("axis Vertical 1", "wait 25");
		Assert.Equal("scene", Application.loadedLevelName);
	}

	[Theory]
	[InlineData("tap closeBundle")]
	[InlineData("wait 10")]
	public void NoLifeBundleClosedOrCountdownOut_GameOverWithStatsThenTheEndScene(string giveUp)
	{
		// The countdown case keeps one life, so the revive panel shows without the bundle. The tap
		// case has no lives, so tapping revive opens the bundle panel.
		Run(life: giveUp.StartsWith("wait") ? 1 : 0);
		Crash();
		if (giveUp.StartsWith("tap")) Play.Do("tap revive");
		Assert.Equal(giveUp.StartsWith("tap"), Live("bundlePanel"));
		Play.Do("wait 0.5");
		Assert.False(Live("gameOverPanel"));
		Play.Do(giveUp, "wait 0.1");
		Assert.True(Live("gameOverPanel") && Live("statsPanel") && !Live("revivePanel") && !Live("bundlePanel"));
		// The stats read "$" plus the score, and the distance in km; for example, 2500 covered
		// reads "2.5 Km".
		Assert.Equal(("$" + scoreScript.score, scoreScript.distanceCovered / 1000f + " Km"), (Text("cash"), Text("distanceCovered")));
		Play.Do("wait 2");
		Assert.Equal(("AdScene", 1), (Application.loadedLevelName, PlayerPrefs.GetInt("isGameOver")));
	}

	[Fact]
	public void TheVRAdsRewardRevivesWithoutSpendingALife()
	{
		Run(life: 0);
		Crash();
		Play.Do("tap reviveAd");
		// Tapping the ad hides the revive menu but leaves the player dead. 1.1 s later the revive
		// comes, with time scale 1 and Life still 0.
		Assert.True(Car.isDead && Live("revivePanel") && !Live("reviveMenu"));
		Play.Do("wait 1.1");
		Assert.True(!Car.isDead && Live("gamePlayPanel") && !Live("revivePanel"));
		Assert.Equal((1f, 0), (Time.timeScale, PlayerPrefs.GetInt("Life")));
	}

	[Theory]
	[InlineData("tap back")]
	[InlineData("tap reviveAd")]
	public void BackOrNoAdReady_GoesToTheEndScene(string tap)
	{
		Play.Load("scene", () => PlayerPrefs.SetString("Mode", "endless"));
		Play.Do("wait 0.033");
		if (tap.EndsWith("Ad")) Play.Find("VRAd(Clone)").SetActive(false);
		Green();
		Crash();
		Play.Do(tap);
		Assert.Equal("AdScene", Application.loadedLevelName);
	}

	[Fact]
	public void PauseShowsTheStatsAndStopsTheRun_ResumeGoesOn()
	{
		Run();
		Play.Do("wait 3", "tap pause");
		Assert.True(Live("PausePanel") && Live("pausecash") && !Live("gamePlayPanel"));
		// Tapping pause sets gameMode to "Pause" and time scale to 0.01, yet Z stays put for the
		// whole second waited.
		Assert.Equal(("Pause", 0.01f), (translate.gameMode, Time.timeScale));
		float z = Z;
		Play.Do("wait 1");
		Assert.Equal(z, Z);
		Play.Do("tap resume", "wait 0.5");
		Assert.True(Live("gamePlayPanel") && !Live("PausePanel") && Z > z + 5);
		// Escape opens the pause panel with a GUI resume button and sets time scale to 0. Clicking
		// at 890,410 restores time scale 1 and removes the GUI buttons, but gameMode turns back to
		// "Play" only on the resume tap.
		Play.Do("key Escape");
		Assert.True(Live("PausePanel") && Play.Do("look").Contains("gui button resume"));
		Assert.Equal(0f, Time.timeScale);
		Play.Do("click 890 410");
		Assert.Equal(1f, Time.timeScale);
		Assert.DoesNotContain("gui button", Play.Do("look"));
		Play.Do("tap resume");
		Assert.Equal("Play", translate.gameMode);
	}

	[Fact]
	public void TheOverlayPausedBeforeTheStartResumesWithSound()
	{
		Play.Run("endless");
		Play.Do("wait 0.1", "key Escape");
		Assert.Equal((0f, 0f), (Time.timeScale, AudioListener.volume));
		Play.Do("key Escape");
		Assert.Equal((1f, 1f), (Time.timeScale, AudioListener.volume));
	}

	[Theory]
	[InlineData("tap pause", "tap restart", "scene")]
	[InlineData("tap pause", "tap menu", "SelectionScene 2")]
	[InlineData("key Escape", "click 330 410", "scene")]
	[InlineData("key Escape", "click 610 410", "MainMenu 4")]
	public void RestartAndMenuLeaveTheRun(string pause, string button, string scene)
	{
		Run();
		scoreScript.score = 250;
		Play.Do(pause, button, "wait 0.1");
		Assert.Equal((scene, 1f), (Application.loadedLevelName, Time.timeScale));
		// With a score of 250, the tapped buttons bank it into cash, while the GUI clicks leave
		// cash at 0. Every route loads its scene with time scale back at 1.
		Assert.Equal(button.StartsWith("tap") ? 250 : 0, PlayerPrefs.GetInt("cash"));
	}

	[Theory]
	[InlineData("scene", 1, 0)]
	[InlineData("scene 1", 7, 1)]
	public void AKeyVideoAddsALifeAndInSceneRevivesAtOnce(string scene, int level, int lifeAfter)
	{
		// With no lives, the revive tap opens the bundle, where the key video adds one life. On
		// "scene" that life is spent at once on the revive, so Life ends at 0; on "scene 1" it
		// stays at 1 and the bundle stays open.
		Run("Levels", level, scene: scene);
		Crash();
		Play.Do("tap revive", "tap keyVideo", "wait 0.1");
		Assert.Equal(lifeAfter, PlayerPrefs.GetInt("Life"));
		Assert.Equal(scene == "scene", !Car.isDead && Live("gamePlayPanel"));
		Assert.Equal(scene != "scene", Live("bundlePanel"));
	}
}
