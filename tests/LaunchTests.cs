/*
 * Starts the game fresh and after the tutorial, then checks the menu texts, first-launch defaults
 * and the ad requests sent to the native side.
 */
using UnityEngine;
using Xunit;

public class LaunchTests
{
	[Fact]
	public void FirstLaunchShowsTheMenuAndTheLanguagePopUpThenAReloadGoesOnWithTheTutorial()
	{
		Salon.Launch();
		Salon.Shows("PlayText: Play");
		Salon.Shows("CoinText: 0");
		Salon.Shows("LevelText: 1");
		Salon.Shows("TitleText: Fashion Salon");
		Assert.NotNull(GameObject.Find("LanguageSelectPopUp(Clone)"));
		Assert.Equal("5,5,5,5,5,5,5,5,5,5,5,5", PlayerPrefs.GetString(PF.LipRefill));
		// Hiding the banner is the last native request of a first launch.
		Assert.Equal("Hide_Banner_Ads", ExternalInterfaceNative.Requests[ExternalInterfaceNative.Requests.Count - 1]);

		// After the reload the language popup is gone, English is stored, and the tutorial's first
		// line shows.
		Salon.Reload();
		Assert.Null(GameObject.Find("LanguageSelectPopUp(Clone)"));
		Assert.Equal("English", PlayerPrefs.GetString(PF.Language));
		Salon.Shows("characterLeftText: Welcome to your Fashion Salon! / Tap anywhere to continue.");
		Salon.NoErrors();
	}

	[Fact]
	public void ALaterLaunchRequestsTheBannerOnceTheTutorialIsOver()
	{
		Salon.LaunchAfterTutorial();
		Assert.Contains("Show_Banner_Bottom_Ads", ExternalInterfaceNative.Requests);
		Assert.Null(GameObject.Find("characterLeftText"));
		Salon.NoErrors();
	}
}
