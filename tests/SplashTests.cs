// The splash image and loading bar, then the main menu.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SplashTests
{
	[Fact]
	public void SplashAndLoadingBarThenMainMenu()
	{
		Play.Load("splash");
		Assert.Contains("gui splashImage", Play.Do("wait 3.9", "look"));
		Assert.InRange(Play.Find("loadingBarFG").GetComponent<Image>().fillAmount, 0.1f, 0.89f);
		Play.Do("wait 0.2");
		Assert.Equal("MainMenu 4", Application.loadedLevelName);
		// The menu loads once: a panel opened as soon as it shows is still open a second later.
		Play.Do("tap store", "wait 1");
		Assert.True(Play.Live("storePanel"));
	}
}
