/*
 * Drives the main menu and its popups from a launch past the tutorial. It checks scene state,
 * PlayerPrefs and the requests recorded by ExternalInterfaceNative and GameCentreNative for the
 * language list, the coin shop, today's record, the credits, the music and click sounds, renaming
 * the salon, removing ads and the leaderboard. Scroll tests drag the same amount several times and
 * expect the position to stop at the list's end.
 */
using System;
using UnityEngine;
using Xunit;

public class MainMenuTests
{
	static GameObject Find(string name)
	{
		return GameObject.Find(name);
	}

	static void Drag(int times, float dy)
	{
		// Each drag must be taken without a usage message, so a null answer is asserted.
		for (int i = 0; i < times; i++)
			Assert.Null(SalonPlayer.Drag("TextBase", null, dy));
	}

	[Fact]
	public void ALanguageIsPickedFromTheScrollingListAndTheSceneReloadsInIt()
	{
		Salon.LaunchAfterTutorial();
		Salon.Tap("SettingBtn");
		Salon.Tap("LanguageBtn");
		// Seventeen language buttons, each with the tick mark as its third child.
		Assert.Equal(17, Find("LanguageBtns").transform.childCount);
		Assert.Equal("TickMark", Find("LanguageBtns").transform.GetChild(0).GetChild(2).name);
		// Five drags of 3 would move 15, but the list stops at 8.85, and five drags back return it
		// to exactly 0.
		Drag(5, 3f);
		Assert.Equal(8.85f, Find("LanguageBtns").transform.localPosition.y, 3);
		Drag(5, -3f);
		Assert.Equal(0f, Find("LanguageBtns").transform.localPosition.y, 3);
		// A press dragged off its button picks nothing, and neither does a later press in a gap.
		Vector3 point = SalonPlayer.ScreenPoint(SalonPlayer.Find("Btn", "3")).Value;
		Assert.Null(SalonPlayer.Drag("Btn", "3", 1.3f));
		EngineHost.SetMouse(point, true);
		SalonPlayer.Frames(2);
		EngineHost.SetMouse(point, false);
		SalonPlayer.Wait(1f);
		Assert.Equal("English", PlayerPrefs.GetString(PF.Language));
		// A clean tap on button 3 picks German, stored with index 3 and shown after the reload as
		// "Spielen".
		Salon.Tap("Btn", "3");
		Salon.Reload();
		Assert.Equal("German", PlayerPrefs.GetString(PF.Language));
		Assert.Equal(3, PlayerPrefs.GetInt(PF.LanguageIndex));
		Salon.Shows("PlayText: Spielen");
		Salon.NoErrors();
	}

	[Fact]
	public void ClosingTheLanguagePopUpReturnsToSettingsAndThenToTheMenu()
	{
		Salon.LaunchAfterTutorial();
		Salon.Tap("SettingBtn");
		Salon.Tap("LanguageBtn");
		// The first close returns to the settings popup and the second to the menu, where the shop
		// button answers again.
		Salon.Tap("CloseBtn");
		Salon.Shows("Heading: Settings");
		Salon.Tap("CloseBtn");
		Salon.Tap("ShopBtn");
		Assert.NotNull(Find("CoinPurchasePopUp(Clone)"));
		Salon.NoErrors();
	}

	[Fact]
	public void TheCoinShopSendsEachPackAsAConsumablePurchaseThatStaysUnpaid()
	{
		Salon.LaunchAfterTutorial();
		Salon.Tap("ShopBtn");
		Salon.Shows("Heading: GET MORE COINS!");
		// The pack is sent as a consumable purchase with its number. ExternalInterfaceNative
		// answers unpaid, so the coins stay 0 and the popup closes.
		Salon.Tap("CoinBase2");
		Assert.Contains("InAppConsumable 2", ExternalInterfaceNative.Requests);
		Assert.Equal(0, PlayerPrefs.GetInt(PF.Coin));
		Assert.Null(Find("CoinPurchasePopUp(Clone)"));
		Salon.Tap("ShopBtn");
		// Tapping the transparent background closes the shop too.
		Salon.Tap("TransparentBg");
		Assert.Null(Find("CoinPurchasePopUp(Clone)"));
		Salon.Tap("CreditBtn");
		Assert.NotNull(Find("InfoCreditPopUp(Clone)"));
		Salon.NoErrors();
	}

	[Fact]
	public void TodaysRecordShowsTodayAndTheNextLevelsRewardsAndStartsAgainOnANewDay()
	{
		Salon.LaunchAfterTutorial();
		PlayerPrefs.SetInt(PF.TodayCoinsEarned, 40);
		PlayerPrefs.SetInt(PF.TodayStarsEarned, 9);
		PlayerPrefs.SetInt(PF.TodayOrdersServed, 2);
		PlayerPrefs.SetInt(PF.Star, 20);
		Salon.Tap("StarBtn");
		Salon.Shows("CoinEarnedText: 40");
		Salon.Shows("OrderServedText: 2");
		Salon.Shows("CurrentStarText: 20/50");
		// 20 of 50 stars puts the bar mask at -3 + 2.4, and the unlock images stop at the third.
		Assert.Equal(-3f + 2.4f, Find("BarMask").transform.localPosition.x, 3);
		Assert.Equal("3", Find("UnlockImage3").renderer.material.mainTexture.name);
		Assert.Null(Find("UnlockImage4"));
		Salon.Tap("CloseBtn");

		// A stored year before this one counts as a new day: today's totals show 0 and the year is
		// brought up to date.
		PlayerPrefs.SetInt(PF.Year, DateTime.Now.Year - 1);
		Salon.Tap("StarBtn");
		Salon.Shows("CoinEarnedText: 0");
		Salon.Shows("StarEarnedText: 0");
		Assert.Equal(DateTime.Now.Year, PlayerPrefs.GetInt(PF.Year));
		Salon.NoErrors();
	}

	[Fact]
	public void TheCreditsScrollByDraggingWithinTheirLength()
	{
		Salon.LaunchAfterTutorial();
		Salon.Tap("CreditBtn");
		Assert.StartsWith("Details: Fashion Salon V.1.0", Salon.Texts().Find(t => t.StartsWith("Details")));
		float top = Find("Details").transform.localPosition.y;
		// Three drags of 2 would move 6, but the credits stop 3 above their start and come back to
		// exactly it.
		Drag(3, 2f);
		Assert.Equal(top + 3f, Find("Details").transform.localPosition.y, 3);
		Drag(3, -2f);
		Assert.Equal(top, Find("Details").transform.localPosition.y, 3);
		Salon.Tap("CloseBtn");
		Assert.Null(Find("InfoCreditPopUp(Clone)"));
		Salon.NoErrors();
	}

	static AudioSource Sound(int index)
	{
		// Source 1 is the music, playing from launch, and source 0 is the click sound.
		return Find("ButtonSoundManager").GetComponents<AudioSource>()[index];
	}

	[Fact]
	public void SettingsTurnTheMusicAndTheClicksOffAndOn()
	{
		Salon.LaunchAfterTutorial();
		Assert.True(Sound(1).isPlaying);
		Salon.Tap("SettingBtn");
		Salon.Tap("MusicBtn");
		Assert.Equal(0, PlayerPrefs.GetInt(PF.MusicStatus));
		Assert.Equal("MusicOff", Find("MusicBtn").renderer.material.mainTexture.name);
		Assert.False(Sound(1).isPlaying);
		Salon.Tap("MusicBtn");
		Assert.True(Sound(1).isPlaying);

		Salon.Tap("SoundEffectBtn");
		Assert.Equal(0, PlayerPrefs.GetInt(PF.SoundStatus));
		Assert.Equal("SoundOff", Find("SoundEffectBtn").renderer.material.mainTexture.name);
		// With the click stopped by hand, isPlaying afterwards tells whether the later taps played
		// it.
		Sound(0).Stop();
		Salon.Tap("LanguageBtn");
		Salon.Tap("CloseBtn");
		Assert.False(Sound(0).isPlaying);
		Salon.Tap("SoundEffectBtn");
		Salon.Tap("LanguageBtn");
		Salon.Tap("CloseBtn");
		Assert.True(Sound(0).isPlaying);
		Salon.NoErrors();
	}

	static string RenameSalon(string typed)
	{
		Salon.Tap("SettingBtn");
		Salon.Tap("SalonBtn");
		// Typing into the open keyboard finishes the rename and closes the settings popup.
		Assert.Null(SalonPlayer.Type(typed));
		Assert.Null(Find("SettingPopUp(Clone)"));
		return PlayerPrefs.GetString(PF.GameTitle);
	}

	[Fact]
	public void TheSalonIsRenamedWithTheKeyboardTrimmedCutTo32OrBackToItsDefault()
	{
		Salon.LaunchAfterTutorial();
		// Leading and trailing spaces are trimmed, 40 characters are cut to 32, and all-blank text
		// restores the default title.
		Assert.Equal("My Salon", RenameSalon("  My Salon "));
		Salon.Shows("TitleText: My Salon");
		Assert.Equal(new string('x', 32), RenameSalon(new string('x', 40)));
		Assert.Equal("Fashion Salon", RenameSalon("   "));
		Salon.NoErrors();
	}

	[Fact]
	public void RemovingAdsUnpaidShowsAnAdAndPaidHidesTheButton()
	{
		Salon.LaunchAfterTutorial();
		Salon.Tap("RemoveAdsBtn");
		// Unpaid, the purchase request is followed by a full-screen ad, and the flag stays 0.
		Assert.Equal(new[] { "InAppNonConsumable 1", "Show_FullScreen_Ads" }, ExternalInterfaceNative.Requests.GetRange(ExternalInterfaceNative.Requests.Count - 2, 2));
		Assert.Equal(0, PlayerPrefs.GetInt(PF.RemoveAds));

		// Paying the next purchase sets the flag, removes the button and moves VideoAds to the
		// given spot.
		ExternalInterfaceNative.PayNextPurchase();
		Salon.Tap("RemoveAdsBtn");
		Assert.Equal(1, PlayerPrefs.GetInt(PF.RemoveAds));
		Assert.Null(Find("RemoveAdsBtn"));
		Assert.Equal(new Vector3(-5.662125f, 1.65f, -0.1f), Find("VideoAds").transform.localPosition);
		Salon.NoErrors();
	}

	[Fact]
	public void TheLeaderboardIsAskedOfGameCenterAndTheMenuTakesTapsAgain()
	{
		Salon.LaunchAfterTutorial();
		Salon.Tap("LeaderBoardBtn");
		// Exactly one Game Center request, for leaderboard 1, is sent, and the shop tap after it
		// checks that the menu answers again.
		Assert.Equal(new[] { "show_LeaderBoard 1 0" }, GameCentreNative.Requests);
		Salon.Tap("ShopBtn");
		Assert.NotNull(Find("CoinPurchasePopUp(Clone)"));
		Salon.NoErrors();
	}
}
