// The garage, "SelectionScene 2", driven through the host's own builder.
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class GarageTests
{
	static void Garage(Action prefs = null)
	{
		// The static car index is reset before each load, so the first car shown, the free orange
		// one, does not depend on an earlier test.
		carSelectionScript.counter = 0;
		Play.Load("SelectionScene 2", prefs);
		Play.Do("wait 0.1");
	}

	/// <summary>
	/// Returns the name of the sprite on the object's Image, which is how the tests check which art
	/// a screen shows.
	/// </summary>
	static string Sprite(string name) => Play.Find(name).GetComponent<Image>().sprite.name;

	/// <summary>Frame by frame until a scene load, so a run scene's frames do not follow it.</summary>
	static string Loaded()
	{
		Until(() => Application.loadedLevelName != "SelectionScene 2", 60);
		return Application.loadedLevelName;
	}

	[Fact]
	public void CarsArrowsPriceAndButtonsByOwnership()
	{
		// The red car is owned through its pref. The free first car shows play but no buy or video
		// button, and no previous arrow.
		Garage(() => PlayerPrefs.SetString("redCarPurchased", "true"));
		Assert.False(Live("previous"));
		Assert.Equal(("Free", "orangeCar image"), (Text("price"), Sprite("carImage")));
		Assert.True(Live("play") && !Live("buy") && !Live("carVideo"));

		Play.Do("tap next");
		Assert.Equal(("$5000", "redCar specs"), (Text("price"), Sprite("specs")));
		Assert.True(Live("previous") && Live("play") && !Live("buy"));

		// The third car is unowned, so it shows buy and the car video in place of play.
		Play.Do("tap next");
		Assert.Equal("$10,000", Text("price"));
		Assert.True(Live("buy") && Live("carVideo") && !Live("play"));

		// Two more steps reach the last car at $50,000, where next is hidden and a tap on it is
		// refused; previous goes back to the $20,000 car.
		Play.Do("tap next", "tap next");
		Assert.Equal(("$50,000", "blueCar image"), (Text("price"), Sprite("carImage")));
		Assert.False(Live("next"));
		Assert.Equal("no 'next' on screen", Play.Do("tap next"));
		Play.Do("tap previous");
		Assert.Equal("$20,000", Text("price"));
	}

	[Fact]
	public void BuyCarAndTrackWithCash_InsufficientAndBundlePanels()
	{
		Garage(() => PlayerPrefs.SetInt("cash", 20000));
		// Buying the $5000 red car from 20000 sets its flag at once; the test reads the cash only
		// after 3 s, when it is 15000.
		Play.Do("tap next", "tap buy");
		Assert.Equal("true", PlayerPrefs.GetString("redCarPurchased"));
		Assert.True(Live("play") && !Live("buy") && !Live("carVideo"));
		Play.Do("wait 3");
		Assert.Equal(15000, PlayerPrefs.GetInt("cash"));

		// The desert chosen, left and found again on the next visit to the track list.
		Play.Do("tap play", "tap endless", "tap play", "wait 0.1", "tap desert", "tap back", "wait 0.1", "tap play", "wait 0.1", "tap buy");
		Assert.Equal("true", PlayerPrefs.GetString("desertPurchased"));
		Assert.False(Live("desert lock"));
		Play.Do("wait 3");
		// The desert costs 10000, leaving 5000. That is too little for the hill, so its buy opens
		// the insufficient-cash panel and leaves hillPurchased empty.
		Assert.Equal(5000, PlayerPrefs.GetInt("cash"));

		Play.Do("tap hill", "tap buy");
		Assert.True(Live("insufficientCashPanel"));
		Assert.Equal("", PlayerPrefs.GetString("hillPurchased"));
		Play.Do("key Escape");
		Assert.False(Live("insufficientCashPanel"));
		// From that panel, the bundle button replaces it with the bundle panel. closeBundle and
		// Escape each close the bundle without changing cash.
		Play.Do("tap buy", "tap bundle");
		Assert.True(Live("bundlePanel") && !Live("insufficientCashPanel"));
		Play.Do("tap closeBundle");
		Assert.False(Live("bundlePanel"));
		Play.Do("tap bundle", "key Escape");
		Assert.False(Live("bundlePanel"));
		Assert.Equal(5000, PlayerPrefs.GetInt("cash"));
	}

	[Fact]
	public void StagesForwardAndBack()
	{
		Garage();
		Play.Do("tap play", "wait 0.1");
		Assert.True(Live("career") && Live("career glow") && !Live("carImage"));
		Play.Do("tap endless", "tap two Way");
		// The mode and road choices are saved at once as prefs and move the glow to the chosen
		// buttons.
		Assert.Equal(("endless", "twoWay"), (PlayerPrefs.GetString("Mode"), PlayerPrefs.GetString("Way")));
		Assert.True(Live("endless glow") && Live("two Way glow") && !Live("career glow"));
		Play.Do("tap play", "wait 0.1");
		Assert.True(Live("chowk") && !Live("career"));
		Play.Do("key Escape", "wait 0.1");
		Assert.True(Live("endless") && !Live("chowk"));

		// Gamepad: career, then the help, then the level list.
		Play.Do("tap gamepad");
		// The gamepad choice forces Mode to "Levels" and Gamepad to 1, which puts a help stage
		// before the level list; back then steps back one stage at a time.
		Assert.Equal(("Levels", 1), (PlayerPrefs.GetString("Mode"), PlayerPrefs.GetInt("Gamepad")));
		Play.Do("tap play", "wait 0.1");
		Assert.True(Live("helpPanel") && !Live("level1"));
		Play.Do("tap play", "wait 0.1");
		Assert.True(Live("level1") && !Live("helpPanel"));
		Play.Do("tap back", "wait 0.1");
		Assert.True(Live("helpPanel"));
		Play.Do("tap back", "wait 0.1");
		Assert.True(Live("career") && !Live("helpPanel") && !Live("level1"));
		// VR sets Gamepad back to 0, and play then goes straight to the levels, skipping the help
		// stage.
		Play.Do("tap VR", "tap play", "wait 0.1");
		Assert.True(Live("level1") && PlayerPrefs.GetInt("Gamepad") == 0);

		// Two Escapes climb from the levels through the mode stage to the cars; one more leaves
		// for the main menu.
		Play.Do("key Escape", "wait 0.1", "key Escape", "wait 0.1");
		Assert.True(Live("carImage") && Live("play"));
		Play.Do("key Escape");
		Assert.Equal("MainMenu 4", Application.loadedLevelName);

		Garage();
		Play.Do("tap play", "tap home");
		Assert.Equal("MainMenu 4", Application.loadedLevelName);
	}

	[Fact]
	public void LevelsAndTracksWithLocksGlowAndArt()
	{
		Garage(() => PlayerPrefs.SetString("level3Unlocked", "true"));
		Play.Do("tap play", "tap play", "wait 0.1");
		// With level3Unlocked set, level 1 glows, levels 2 and 8 are locked, and level 3 is not.
		Assert.True(Live("level1 glow") && Live("level2 lock") && !Live("level3 lock") && Live("level8 lock"));
		Assert.Equal("level1 name", Sprite("levelName"));

		Play.Do("tap level2", "wait 0.4");
		Assert.True(Live("level2 glow") && !Live("level1 glow"));
		Assert.Equal(("level2 name", "level2 description"), (Sprite("levelName"), Sprite("levelDescription")));
		// A locked level shows its lock and video button in place of play. Picking level 3 saves
		// levels as 3 and brings play back.
		Assert.True(Live("lock") && Live("levelVideo") && !Live("play"));
		Play.Do("tap level3");
		Assert.True(Live("play") && !Live("lock"));
		Assert.Equal(3, PlayerPrefs.GetInt("levels"));

		Play.Do("key Escape", "wait 0.1", "tap time trail", "tap play", "wait 0.1");
		Assert.True(Live("chowk glow") && !Live("chowk lock") && Live("desert lock") && Live("hill lock"));
		Play.Do("tap hill");
		Assert.True(Live("hill glow") && Live("buy") && Live("trackVideo") && !Live("play"));
		// Track picks save their index: hill is 2 and chowk is 0. The unowned hill offers buy and
		// its video instead of play.
		Assert.Equal(2, PlayerPrefs.GetInt("tracks"));
		Play.Do("tap chowk");
		Assert.True(Live("play") && !Live("buy"));
		Assert.Equal(0, PlayerPrefs.GetInt("tracks"));
	}

	[Theory]
	[InlineData("career", "level1", "scene")]
	[InlineData("career", "level6", "scene")]
	[InlineData("career", "level7", "scene 1")]
	[InlineData("career", "level8", "scene 1")]
	[InlineData("endless", "chowk", "scene")]
	[InlineData("time trail", "chowk", "scene")]
	public void PlayLoadsTheRunScene(string mode, string choice, string scene)
	{
		// With levels 2 to 8 unlocked, any level can be picked. Levels 7 and 8 load "scene 1",
		// while the other levels and both track modes load "scene"; the career bar appears only in
		// career.
		Garage(() => { for (int n = 2; n <= 8; n++) PlayerPrefs.SetString("level" + n + "Unlocked", "true"); });
		Play.Do("tap play", "tap " + mode, "tap play", "wait 0.1", "tap " + choice, "tap play", "wait 0.5");
		Assert.True(Live(mode == "career" ? "loadingBarCareer" : "loadingBar"));
		Assert.Equal(scene, Loaded());
	}

	[Fact]
	public void LockedLevelOrUnownedTrackDoesNotStart()
	{
		Garage();
		Play.Do("tap play", "tap play", "wait 0.1", "tap level5");
		Assert.Equal("no 'play' on screen", Play.Do("tap play"));
		// Locked or unowned picks hide play, and 2 s later the garage is still loaded, even after
		// tapping the lock.
		Play.Do("tap lock", "wait 2");
		Assert.Equal("SelectionScene 2", Application.loadedLevelName);

		Play.Do("key Escape", "wait 0.1", "tap endless", "tap play", "wait 0.1", "tap desert");
		Assert.Equal("no 'play' on screen", Play.Do("tap play"));
		Play.Do("wait 2");
		Assert.Equal("SelectionScene 2", Application.loadedLevelName);
	}

	[Fact]
	public void VideoRewardsGrantedOnceAndScreenRefreshed()
	{
		// Starting from 3 lives and 2 tickets, the key and ticket videos add one each, giving 4
		// and 3. The later level and track videos leave both counts alone and unlock only the item
		// shown: level 4 but not level 2, and hill but not desert.
		Garage(() => { PlayerPrefs.SetInt("Life", 3); PlayerPrefs.SetInt("tickets", 2); });
		Play.Do("tap next", "tap carVideo", "wait 0.1");
		Assert.Equal("true", PlayerPrefs.GetString("redCarPurchased"));
		Assert.True(Live("play") && !Live("carVideo") && !Live("buy"));

		Play.Do("tap bundle", "tap key", "wait 0.1", "tap ticket", "wait 1");
		Assert.Equal((4, 3), (PlayerPrefs.GetInt("Life"), PlayerPrefs.GetInt("tickets")));

		Play.Do("tap closeBundle", "tap play", "tap play", "wait 0.1", "tap level4", "tap levelVideo", "wait 0.1");
		Assert.Equal("true", PlayerPrefs.GetString("level4Unlocked"));
		Assert.True(Live("play") && !Live("level4 lock") && Live("level2 lock"));

		Play.Do("key Escape", "wait 0.1", "tap endless", "tap play", "wait 0.1", "tap hill", "tap trackVideo", "wait 0.1");
		Assert.Equal("true", PlayerPrefs.GetString("hillPurchased"));
		Assert.True(Live("play") && !Live("hill lock") && !Live("trackVideo"));
		Assert.Equal("", PlayerPrefs.GetString("desertPurchased"));
		Assert.Equal((4, 3), (PlayerPrefs.GetInt("Life"), PlayerPrefs.GetInt("tickets")));
		Play.Do("tap play");
		Assert.Equal("scene", Loaded());
	}
}
