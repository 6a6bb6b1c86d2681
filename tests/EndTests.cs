// The end screen after a run.
using UnityEngine;
using Xunit;

/// <summary>
/// Each case sets its prefs inside Play.Load's action, then reads the end scene's panels or taps
/// one of its buttons.
/// </summary>
public class EndTests
{
	[Fact]
	public void ShowsGameOverOrLevelCompleteFromThePref()
	{
		Play.Load("AdScene", () => PlayerPrefs.SetInt("isGameOver", 1));
		Assert.Contains("\"game over\"", Play.Do("wait 0.1", "look"));
		Assert.Null(Play.Find("levelCompletePanel"));

		Play.Load("AdScene", () => PlayerPrefs.SetInt("isGameOver", 0));
		Assert.Contains("\"level complete\"", Play.Do("wait 0.1", "look"));
		Assert.Null(Play.Find("gameOverPanel"));
	}

	[Theory]
	[InlineData("Replay", "Levels", 7, "scene 1", 7)]
	[InlineData("Replay", "endless", 7, "scene", 7)]
	[InlineData("Next", "Levels", 6, "scene 1", 7)]
	[InlineData("Next", "Levels", 8, "scene 1", 8)]
	[InlineData("Home", "Levels", 3, "MainMenu 4", 3)]
	public void ButtonsBankTheScoreAndLoadTheirScene(string button, string mode, int level, string scene, int levelAfter)
	{
		Play.Load("AdScene", () =>
		{
			PlayerPrefs.SetInt("isGameOver", button == "Next" ? 0 : 1);
			PlayerPrefs.SetString("Mode", mode);
			PlayerPrefs.SetInt("levels", level);
			PlayerPrefs.SetInt("cash", 100);
		});
		// With 250 scored and 100 already in cash, every button saves 350. Time scale starts at 0
		// to show that each button sets it back to 1. Next raises level 6 to 7 but leaves 8 at 8.
		scoreScript.score = 250;
		Time.timeScale = 0;
		Play.Do("wait 0.1", "tap " + button);
		Assert.Equal(scene, Application.loadedLevelName);
		Assert.Equal(350, PlayerPrefs.GetInt("cash"));
		Assert.Equal(levelAfter, PlayerPrefs.GetInt("levels"));
		Assert.Equal(1f, Time.timeScale);
	}
}
