// The main menu's jobs, each driven through the host's own "MainMenu 4" builder.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class MainMenuTests : IDisposable
{
	/// <summary>
	/// Collects every logged line so the tests can look for the ad, share, open and store messages.
	/// </summary>
	readonly List<string> log = new List<string>();
	public MainMenuTests() { Engine.log = log.Add; }
	public void Dispose() => Engine.log = Console.WriteLine;

	static MainMenuScript Menu => UnityEngine.Object.FindObjectOfType<MainMenuScript>();
	static void Open(Action prefs = null) { Play.Load("MainMenu 4", prefs); Play.Do("wait 0.1"); }

	[Fact]
	public void FirstRunDefaultsCashAndSpinBadge()
	{
		Open();
		// A first run saves Life 3, tickets 2, full sound and music, and a Gamepad key, and shows
		// $0 with a badge of 2.
		Assert.Equal((3, 2, 1f, 1f, true), (PlayerPrefs.GetInt("Life"), PlayerPrefs.GetInt("tickets"), PlayerPrefs.GetFloat("soundValue"), PlayerPrefs.GetFloat("musicValue"), PlayerPrefs.HasKey("Gamepad")));
		Assert.Equal(("$0", "2"), (Text("cashText"), Text("spinAmount")));
		PlayerPrefs.SetInt("cash", 12345);
		PlayerPrefs.SetInt("tickets", 0);
		Play.Do("wait 0.1");
		// The labels follow the prefs within 0.1 s: cash uses n0 formatting (for example "12,345"
		// where the comma is the group separator), and the badge is hidden at 0 tickets.
		Assert.Equal("$" + 12345.ToString("n0"), Text("cashText"));
		Assert.False(Live("spinAmountImage"));
	}

	[Fact]
	public void SlidersSaveShowAndSetEveryVolume()
	{
		Open();
		Play.Do("slide soundSlider 0.456", "slide musicSlider 0.3");
		// Reloading the prefs shows that the slider values were saved, not only held in memory.
		PlayerPrefs.Reload();
		Assert.Equal((0.456f, 0.3f), (PlayerPrefs.GetFloat("soundValue"), PlayerPrefs.GetFloat("musicValue")));
		// The percent drops the fraction: 0.456 shows "45%", not 46.
		Assert.Equal(("45%", "30%"), (Text("soundText"), Text("musicText")));
		Assert.Equal(0.3f, Menu.bgMusic.volume);
		var sounds = Menu.soundManager;
		// The sound value reaches the menu's own source and each of the five sound-manager
		// sources, while the music value reaches bgMusic.
		foreach (var source in new Component[] { Menu, sounds.spinSound, sounds.dailyBonusSound, sounds.police, sounds.yellowCar, sounds.whiteCar })
			Assert.Equal(0.456f, source.GetComponent<AudioSource>().volume);
	}

	[Fact]
	public void BottomBarAndItsPanels()
	{
		Open();
		string Playing(string name) => Play.Find(name).GetComponent<Animation>().playing;
		// Opening a panel plays its open clip. Opening another panel closes the first, and tapping
		// barRect closes both the bar and the panel.
		Play.Do("tap bar", "tap sound");
		Assert.Equal(("openBar", "soundOpen"), (Playing("bottomBar"), Playing("soundPanel")));
		Play.Do("tap music");
		Assert.Equal(("soundClose", "musicOpen"), (Playing("soundPanel"), Playing("musicPanel")));
		Play.Do("tap barRect");
		Assert.Equal(("closeBar", "musicClose"), (Playing("bottomBar"), Playing("musicPanel")));
	}

	[Fact]
	public void BackClosesTopmostOverlayThenTogglesQuit()
	{
		Open();
		Play.Do("tap store", "tap dailyBonus", "tap help");
		Assert.True(Live("storePanel") && Live("dailyBonusPanel") && Live("helpPanel"));
		// Back and Escape each close the last-opened overlay. With none left, they open the quit
		// panel, which mutes the listener until no is tapped.
		Play.Do("tap back");
		Assert.False(Live("helpPanel"));
		Play.Do("key Escape");
		Assert.False(Live("dailyBonusPanel"));
		Assert.True(Live("storePanel"));
		Play.Do("tap back", "tap back");
		Assert.False(Live("storePanel"));
		Assert.True(Live("quitPanel"));
		Assert.Equal(0f, AudioListener.volume);
		Play.Do("tap no");
		Assert.False(Live("quitPanel"));
		Assert.Equal(1f, AudioListener.volume);
		Play.Do("key Escape", "tap yes");
		Assert.True(Engine.quitRequested);
	}

	[Fact]
	public void SpinHidesCarsAndTicketPanelsCloseFirst()
	{
		Open(() => PlayerPrefs.SetInt("tickets", 0));
		// Spinning hides the menu's police car and play button. With 0 tickets, the wheel opens
		// the insufficient-ticket panel, and each back closes one layer: first the ticket bundle,
		// then the spin panel, which brings back the cars, play and bar.
		Play.Do("wait 2", "tap spin");
		Assert.True(Live("spinPanel") && Live("wheel"));
		Assert.False(Live("policeCar") || Live("play"));
		Play.Do("tap spinWheel");
		Assert.True(Live("insufficientTicketPanel"));
		Play.Do("tap buyTickets");
		Assert.True(Live("ticketBundlePanel"));
		Assert.False(Live("insufficientTicketPanel"));
		Play.Do("tap back");
		Assert.False(Live("ticketBundlePanel"));
		Assert.True(Live("spinPanel"));
		Play.Do("tap back");
		Assert.False(Live("spinPanel") || Live("wheel"));
		Assert.True(Live("policeCar") && Live("play") && Live("bottomBar"));
	}

	[Fact]
	public void PlayShowsAdThenLoadingBarThenGarage()
	{
		Open();
		// The interstitial line is logged within 5.1 s of tapping play. 1.3 s later the bar is
		// partly filled, and its percent is the fill times 100 with the fraction cut off, so 0.456
		// reads "45%".
		Play.Do("tap play", "wait 5.1");
		Assert.Contains("[ads] show interstitial (Admob/Heyzap)", log);
		Play.Do("wait 1.3");
		float fill = Play.Find("progressBar").GetComponent<Image>().fillAmount;
		Assert.InRange(fill, 0.1f, 0.89f);
		Assert.Equal((int)(fill * 100) + "%", Text("progressPercent"));
		Play.Do("wait 1");
		Assert.Equal("SelectionScene 2", Application.loadedLevelName);
	}

	// Day i is set to be `away[i - 1]` days from now; the first `claimed` days are claimed.
	static Action Days(int claimed, params double[] away) => () =>
	{
		for (int i = 1; i <= 4; i++)
		{
			// Dates are saved with DateTime's default string so that DaysAway can read them back
			// with Convert.ToDateTime.
			PlayerPrefs.SetString("Day" + i, DateTime.Now.AddDays(away[i - 1]).ToString());
			if (i <= claimed) PlayerPrefs.SetString("Day" + i + "Bonus", "true");
		}
	};
	/// <summary>
	/// A positive value means the day lies ahead of now; a negative one means it lies behind.
	/// </summary>
	static double DaysAway(int day) => (Convert.ToDateTime(PlayerPrefs.GetString("Day" + day)) - DateTime.Now).TotalDays;

	[Fact]
	public void DayOneReadyOnFirstRunAndClaimPays()
	{
		Open();
		Play.Do("tap dailyBonus");
		Assert.Equal("bonusOn", Menu.dailyBonusImage.sprite.name);
		Assert.False(Live("day2"));
		Assert.StartsWith("23:59:", Text("timer2"));
		// Claiming day 1 on a first run adds one ticket (2 to 3) and 1000 cash, shows its done
		// mark, and turns the bonus image off.
		Play.Do("tap day1");
		Assert.Equal((3, 1000, "true"), (PlayerPrefs.GetInt("tickets"), PlayerPrefs.GetInt("cash"), PlayerPrefs.GetString("Day1Bonus")));
		Assert.True(Live("done1"));
		Assert.False(Live("day1"));
		Assert.Equal("bonusOff", Menu.dailyBonusImage.sprite.name);
	}

	[Fact]
	public void DayFourPaysAndStartsNewCycle()
	{
		// Days 1 to 3 are claimed, and day 4 became due 0.01 days ago, about 14 minutes.
		Open(Days(3, -3, -2, -1, -0.01));
		Play.Do("tap dailyBonus", "tap day4");
		// Day 4 pays 2 tickets and 7000 cash, then clears every flag and sets day i to i days
		// ahead, within 0.01 days.
		Assert.Equal((4, 7000), (PlayerPrefs.GetInt("tickets"), PlayerPrefs.GetInt("cash")));
		for (int i = 1; i <= 4; i++)
		{
			Assert.Equal("false", PlayerPrefs.GetString("Day" + i + "Bonus"));
			Assert.InRange(DaysAway(i), i - 0.01, i);
			Assert.False(Live("day" + i) || Live("done" + i));
			Assert.True(Live("timer" + i));
		}
	}

	[Fact]
	public void TwoReadyDaysResetButWholeDaysAwayAreNotReady()
	{
		// Days 2 and 3 both past and unclaimed reset the cycle, so day 1 is unclaimed again and
		// set one day ahead.
		Open(Days(1, -2, -1, -0.5, 1));
		Assert.Equal("false", PlayerPrefs.GetString("Day1Bonus"));
		Assert.InRange(DaysAway(1), 0.99, 1);
		// Being one second past a whole number of days keeps days 2 and 3 not ready, and day 1
		// stays claimed.
		Open(Days(1, -1, 1 + 1 / 86400.0, 2 + 1 / 86400.0, 3));
		Play.Do("tap dailyBonus");
		Assert.Equal("true", PlayerPrefs.GetString("Day1Bonus"));
		Assert.False(Live("day2") || Live("day3"));
	}

	static Spinsound Wheel(float speed)
	{
		Open();
		Play.Do("tap spin");
		// A positive speed spins the wheel about z directly; a speed of zero taps spinWheel
		// instead, which the first run's 2 tickets allow.
		if (speed > 0) Play.Find("wheel").GetComponent<Rigidbody>().angularVelocity = new Vector3(0, 0, speed);
		else Play.Do("tap spinWheel");
		return Play.Find("pointer").GetComponent<Spinsound>();
	}

	[Fact]
	public void SegmentPassingPointerTicksAtHalfWheelSpeed()
	{
		var tick = Wheel(0);
		Play.Do("wait 1");
		var anim = tick.GetComponent<Animation>();
		Assert.Equal(tick.pointerAnim.name, anim.playing);
		// A full spin makes the pointer play its clip at speed 3 and play its tick sound as a
		// one-shot within a second.
		Assert.Equal(3f, anim[tick.pointerAnim.name].speed, 3);
		Assert.Same(tick.sound, tick.GetComponent<AudioSource>().lastOneShot);
	}

	[Fact]
	public void SlowWheelOrOtherColliderGivesNothing()
	{
		var tick = Wheel(0.03f);
		Play.Do("wait 8");
		Assert.Null(tick.GetComponent<Animation>().playing);
		Assert.Null(tick.GetComponent<AudioSource>().lastOneShot);
		// A wheel at 0.03 gives no tick in 8 s. With its parts renamed to "rim", a full spin gives
		// no tick either.
		foreach (Transform part in tick.parentSpinner) part.name = "rim";
		Play.Do("tap spinWheel", "wait 1");
		Assert.Null(tick.GetComponent<Animation>().playing);
		Assert.Null(tick.GetComponent<AudioSource>().lastOneShot);
	}

	[Fact]
	public void ShareMoreAndAppLinks()
	{
		Open();
		Play.Do("tap share", "tap more", "tap apartmentView", "tap spaceWalk");
		var said = log.FindAll(l => l.StartsWith("[share]") || l.StartsWith("[open]"));
		Assert.Equal(4, said.Count);
		Assert.StartsWith("[share] ", said[0]);
		Assert.Contains(": https://store.example/apps/", said[0]);
		Assert.Equal(new[] { "[open] https://store.example/developer/more-games", "[open] https://store.example/apps/apartment-view-vr",
			"[open] https://store.example/apps/space-walk-vr" }, said.GetRange(1, 3));
	}

	[Fact]
	public void CarsDriveInCloudsDriftPropSpinsCardboardHidden()
	{
		Open();
		Assert.False(Live("Cardboard"));
		Play.Do("wait 0.5");
		Assert.True(Live("yellowCar") && Live("yellowCarSound"));
		Assert.False(Live("policeCar"));
		// The cars come in order: yellow by 0.5 s, police by 1.5 s and white by 1.7 s, each with
		// its sound object.
		Play.Do("wait 1");
		Assert.True(Live("policeCar") && Live("policeSiren"));
		Assert.False(Live("whiteCar"));
		Play.Do("wait 0.2");
		Assert.True(Live("whiteCar") && Live("whiteCarSound"));
		var cloud = Play.Find("cloud1").transform;
		float x0 = cloud.position.x;
		Play.Do("wait 33");
		float x1 = cloud.position.x;
		Play.Do("wait 10");
		// The cloud moves more than 120 one way in 33 s, then more than 30 back in the next 10 s.
		Assert.True(x1 > x0 + 120 && cloud.position.x < x1 - 30);
		Assert.NotEqual(0f, Play.Find("rays").transform.localEulerAngles.z);
	}

	[Fact]
	public void StoreButtonsReachTheStoreWhichGrantsNothing()
	{
		Open();
		Play.Do("tap store", "tap bundle", "tap closeStore", "tap spin", "tap ticketBundle", "tap tickets5");
		Assert.Contains("[store] purchase bundle: not paid, nothing granted", log);
		Assert.Contains("[store] purchase tickets5: not paid, nothing granted", log);
		// Both store purchases log that nothing was paid, and tickets, cash and bundlePurchase
		// stay at their first-run values.
		Assert.Equal((2, 0, ""), (PlayerPrefs.GetInt("tickets"), PlayerPrefs.GetInt("cash"), PlayerPrefs.GetString("bundlePurchase")));
	}
}
