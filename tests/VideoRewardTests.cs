using System.Linq;
using UnityEngine;
using Xunit;

public class VideoRewardTests
{
	static GameObject Find(string name)
	{
		return GameObject.Find(name);
	}

	static readonly string[] Refills = { PF.HairRefill, PF.ApparelRefill, PF.EyeShadowRefill, PF.LipRefill, PF.AccessoryRefill };

	static int AllUses()
	{
		// Sums every comma-separated count over the five keys, so "1,0,2" counts 3; an empty value
		// makes int.Parse throw.
		return Refills.Sum(key => PlayerPrefs.GetString(key).Split(',').Sum(int.Parse));
	}

	static void WatchAndClaim()
	{
		Salon.Tap("WatchVideoBtn");
		SalonPlayer.Wait(4f);
		Salon.Tap("ClaimReward");
	}

	[Fact]
	public void ATrailerGivesCoinsFirstAndAnItemUseAfter()
	{
		Salon.LaunchAfterTutorial();
		Salon.Tap("VideoAds");
		Salon.Shows("TitleHead: NIGHT AT THE MOVIES");
		SalonPlayer.Key(KeyCode.Escape);
		Assert.Null(Find("ClaimRewardScreen"));
		// 13 is the length of "RewardCount: "; the first reward is 10 to 49 coins, and coins start
		// at 0.
		int coins = int.Parse(Salon.Texts().Find(t => t.StartsWith("RewardCount: ")).Substring(13));
		Assert.InRange(coins, 10, 49);
		Assert.Equal(0, PlayerPrefs.GetInt(PF.Coin));
		Salon.Tap("WatchVideoBtn");
		Assert.Contains("Show_FullScreen_Ads", ExternalInterfaceNative.Requests);
		// The claim screen appears only after the 4-second wait, not on the request.
		Assert.Null(Find("ClaimRewardScreen"));
		SalonPlayer.Wait(4f);
		Salon.Shows("ClaimRewardText: Claim reward");
		Salon.Tap("ClaimReward");
		Salon.Shows("CoinText: " + coins);
		Salon.Shows("RewardCount: 1 ");

		int uses = AllUses();
		Salon.Tap("WatchVideoBtn");
		// Escape during the second video still leaves the claim open; it adds exactly one use, and
		// each refill list keeps 12 entries.
		SalonPlayer.Key(KeyCode.Escape);
		Salon.Tap("ClaimReward");
		Assert.Equal(uses + 1, AllUses());
		Assert.All(Refills, key => Assert.Equal(12, PlayerPrefs.GetString(key).Split(',').Length));
		Salon.NoErrors();
	}

	[Fact]
	public void AskingFriendsShowsTheirScreenWhenNothingIsSent()
	{
		Salon.LaunchAfterTutorial();
		Salon.Tap("VideoAds");
		Salon.Tap("AskFriendsButton");
		Assert.Contains("AskFriends 1", ExternalInterfaceNative.Requests);
		Salon.Shows("AskGiftsFromFriendsText: For more rewards");
		Assert.Null(Find("BeforeVideoScreen"));
		Salon.NoErrors();
	}

	[Fact]
	public void ClosingGivesTheMenuBackAndSavesTheTimer()
	{
		Salon.LaunchAfterTutorial();
		Salon.Tap("VideoAds");
		Salon.Tap("CloseBtn");
		Assert.Null(Find("VideoAdsPopUp(Clone)"));
		Assert.Equal("Show_Banner_Bottom_Ads", ExternalInterfaceNative.Requests.Last());
		Assert.True(PlayerPrefs.HasKey("VideoTime"));
		Salon.Tap("ShopBtn");
		Assert.NotNull(Find("CoinPurchasePopUp(Clone)"));
		Salon.NoErrors();
	}

	[Fact]
	public void AfterFourRewardsACountdownRunsLongerEachTimeAndResumesWhenReopened()
	{
		Salon.LaunchAfterTutorial();
		Salon.Tap("VideoAds");
		for (int i = 0; i < 4; i++)
			WatchAndClaim();
		Salon.Shows("NextVideoTimerText: Next reward will be available in");
		Assert.Equal(1, PlayerPrefs.GetInt("StopVideoAds"));
		SalonPlayer.Wait(1f);
		// After one second the first countdown reads 29 minutes.
		Salon.Shows("TimeMinutes: 29 :");
		Salon.Tap("CloseBtn");
		Assert.Equal(29, PlayerPrefs.GetInt("VideoMin"));

		Salon.Tap("VideoAds");
		Assert.NotNull(Find("AfterAllFourVideos"));
		SalonPlayer.Wait(1f);
		Salon.Shows("TimeMinutes: 29 :");
		// 1800 one-second steps, 30 minutes, end the countdown and clear StopVideoAds.
		for (int i = 0; i < 30 * 60; i++)
			EngineHost.Step(1f);
		Assert.Null(Find("AfterAllFourVideos"));
		Assert.NotNull(Find("BeforeVideoScreen"));
		Assert.Equal(0, PlayerPrefs.GetInt("StopVideoAds"));

		for (int i = 0; i < 4; i++)
			WatchAndClaim();
		SalonPlayer.Wait(1f);
		// The second countdown reads 44 after a second, against 29 the first time.
		Salon.Shows("TimeMinutes: 44 :");
		Salon.NoErrors();
	}

	[Fact]
	public void AButtonPressShrinksGrowsAndReturnsToItsScale()
	{
		Salon.LaunchAfterTutorial();
		Salon.Tap("VideoAds");
		GameObject button = Find("WatchVideoBtn");
		Vector3 scale = button.transform.localScale;
		Find("VideoAdsPopUp(Clone)").GetComponent<VideoAddsManagerCs>().LevelPageBtnAnimation(button);
		SalonPlayer.Frames(5);
		// Five frames reach 0.8 scale, five more reach 1.2, and seven more return to the start; z
		// never changes, and no CAction is left behind.
		Assert.Equal(new Vector3(scale.x * 0.8f, scale.y * 0.8f, scale.z), button.transform.localScale);
		SalonPlayer.Frames(5);
		Assert.Equal(new Vector3(scale.x * 1.2f, scale.y * 1.2f, scale.z), button.transform.localScale);
		SalonPlayer.Frames(7);
		Assert.Equal(scale, button.transform.localScale);
		Assert.Empty(Find("VideoAdsPopUp(Clone)").GetComponents<CAction>());
		Salon.NoErrors();
	}
}
