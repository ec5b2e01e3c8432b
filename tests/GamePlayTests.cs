/*
 * Plays the gameplay screen through taps, drags and waits, then checks what they leave in the
 * scene and in PlayerPrefs. It covers the item scroller and its locks, dressing the character and
 * the star rating, paid refills, finishing an order, level-ups and the toolbar buttons. Each test
 * opens with Salon.Play and closes with Salon.NoErrors. Items are named by their 1-based id, which
 * an unlocked item's button also carries as its tag.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GamePlayTests
{
	static GameObject Find(string name)
	{
		return GameObject.Find(name);
	}

	static GameObject Item(int id)
	{
		// Ids start at 1 while children start at 0, so item 3 is child 2 of ItemsParent.
		return Find("ItemsParent").transform.GetChild(id - 1).gameObject;
	}

	static string[] Uses(string category)
	{
		// Gives the category's remaining uses, one comma-separated entry per item in id order, so
		// item 3 is entry 2.
		return PlayerPrefs.GetString(category + "Refill").Split(',');
	}

	static bool[] Stars(int row)
	{
		// Gives whether each of the five stars shown for the given order row is lit, Star1 first.
		Transform stars = Find("StarRate(Clone)").transform.Find("object" + row);
		return Enumerable.Range(1, 5).Select(i => stars.Find("Star" + i).renderer.enabled).ToArray();
	}

	[Fact]
	public void TheScrollerListsTwelveItemsWithTheirUsesAndScrollsWithinItsLength()
	{
		Salon.Play();
		Assert.True(Find("ScrollerPopUp").GetComponent<ScrollPopUpManagerScript>().IsPopUpActive());
		Salon.Tap("EyeShadowBtn");
		Assert.Equal(12, Find("ItemsParent").transform.childCount);
		// No eye-shadow item is open yet: item 1 shows the unlock text and its button's collider
		// is off, so it can't be tapped.
		Assert.Equal("Unlocks at Level", Item(1).transform.Find("Text").GetComponent<TextMesh>().text);
		Assert.False(Item(1).transform.Find("ItemBtn").collider.enabled);
		Salon.Tap("HairBtn");
		// Hair item 3 is open with five uses and tagged with its id, while item 4 is still locked,
		// so three hair items are open here.
		Assert.Equal("5", Item(3).transform.Find("Text").GetComponent<TextMesh>().text);
		Assert.Equal("3", Item(3).transform.Find("ItemBtn").tag);
		Assert.Equal("Unlocks at Level", Item(4).transform.Find("Text").GetComponent<TextMesh>().text);

		Assert.Null(SalonPlayer.Drag("ScrollArea", null, 2f));
		float scrolled = Find("ItemsParent").transform.localPosition.y;
		// Dragging up by 2 moves the list up, and dragging down by 4 then stops exactly at 0, the
		// top.
		Assert.True(scrolled > 0.2f);
		Assert.Null(SalonPlayer.Drag("ScrollArea", null, -4f));
		Assert.Equal(0f, Find("ItemsParent").transform.localPosition.y, 3);
		Salon.Tap("PopUpBtn");
		Assert.False(Find("ScrollerPopUp").GetComponent<ScrollPopUpManagerScript>().IsPopUpActive());
		Salon.NoErrors();
	}

	[Fact]
	public void AnItemDressesTheCharacterTakesAUseAndRatesTheCategory()
	{
		Salon.Play();
		string hair = Salon.Order(1)[1];
		Salon.Tap("ItemBtn", hair);
		Assert.Equal(hair, Find("Character").GetComponent<CharacterScript>()._Hair.tag);
		// One tap costs one use, so the item's entry falls from five to four.
		Assert.Equal("4", Uses("Hair")[int.Parse(hair) - 1]);
		// The ordered hair gives all five stars in row 1, and another hair item leaves three.
		Assert.Equal(new[] { true, true, true, true, true }, Stars(1));
		Assert.NotNull(Find("DoneBtn"));

		// Picks any hair but the ordered one: item 2 when the order wants item 1, otherwise item
		// 1.
		string other = hair == "1" ? "2" : "1";
		Salon.Tap("ItemBtn", other);
		Assert.Equal(new[] { true, true, true, false, false }, Stars(1));
		Salon.NoErrors();
	}

	[Fact]
	public void AnItemWithoutUsesOpensTheRefillThatPaysForOneOrAll()
	{
		Salon.Play();
		// Items 1 and 3 have no uses left, so tapping item 3 offers a refill at 100 for one and
		// 300 for all.
		PlayerPrefs.SetString(PF.HairRefill, "0,3,0,5,5,5,5,5,5,5,5,5");
		Salon.Tap("ApparelBtn");
		Salon.Tap("HairBtn");
		Salon.Tap("ItemBtn", "3");
		Salon.Shows("Cast: 100");
		Salon.Shows("CastAll: 300");
		// With no coins, the single refill opens the coin shop instead, and the use count stays 0.
		Salon.Tap("ReffilBtn");
		Assert.NotNull(Find("CoinPurchasePopUp(Clone)"));
		Assert.Equal("0", Uses("Hair")[2]);
		Salon.Tap("CloseBtn");

		PlayerPrefs.SetInt(PF.Coin, 1000);
		Salon.Tap("PopUpBtn");
		Salon.Tap("ItemBtn", "3");
		// With 1000 coins, refilling all sets each of the three open items to 10 and takes exactly
		// the 300 shown (1000 − 300 = 700). Locked items 4 to 12 keep 5.
		Salon.Tap("ReffilAllBtn");
		Assert.Equal("10,10,10,5,5,5,5,5,5,5,5,5", PlayerPrefs.GetString(PF.HairRefill));
		Assert.Equal(700, PlayerPrefs.GetInt(PF.Coin));
		Assert.Equal("10", Item(1).transform.Find("Text").GetComponent<TextMesh>().text);
		Assert.Equal("Unlocks at Level", Item(4).transform.Find("Text").GetComponent<TextMesh>().text);
		Salon.NoErrors();
	}

	[Fact]
	public void RefillWithTwelveUnlockedItemsChargesOnlyForWhatIsNotFull()
	{
		Salon.Play(40);
		PlayerPrefs.SetInt(PF.Coin, 5000);
		// At level 40 all twelve hair items are open, and only items 1 and 12 are empty. The whole
		// refill costs the 500 shown, so 5000 − 500 = 4500.
		PlayerPrefs.SetString(PF.HairRefill, "0,10,10,10,10,10,10,10,10,10,10,0");
		Salon.Tap("ApparelBtn");
		Salon.Tap("HairBtn");
		Salon.Tap("ItemBtn", "1");
		Salon.Shows("Cast: 100");
		Salon.Shows("CastAll: 500");
		Salon.Tap("ReffilAllBtn");
		Assert.Equal("10,10,10,10,10,10,10,10,10,10,10,10", PlayerPrefs.GetString(PF.HairRefill));
		Assert.Equal(4500, PlayerPrefs.GetInt(PF.Coin));
		Salon.NoErrors();
	}

	static void DressAsOrdered()
	{
		// Taps order 1's hair in the opening tab, then its apparel after switching tabs.
		Salon.Tap("ItemBtn", Salon.Order(1)[1]);
		Salon.Tap("ApparelBtn");
		Salon.Tap("ItemBtn", Salon.Order(1)[2]);
	}

	[Fact]
	public void DoneCreditsTheOrdersCoinsAndStarsAndReplacesTheOrder()
	{
		Salon.Play();
		// Reads twice the order's coin value before Done replaces the order.
		int coins = PlayerPrefs.GetInt(PF.CoinOfOrder + 1) * 2;
		string done = PlayerPrefs.GetString(PF.DataOfOrder + 1);
		DressAsOrdered();
		Salon.Tap("DoneBtn");
		SalonPlayer.Wait(1f);
		Assert.Equal(coins, PlayerPrefs.GetInt(PF.Coin));
		Assert.Equal(10, PlayerPrefs.GetInt(PF.Star));
		Assert.Equal(coins, PlayerPrefs.GetInt(PF.TodayCoinsEarned));
		Assert.Equal(1, PlayerPrefs.GetInt(PF.TodayOrdersServed));
		Salon.Shows("CoinText: " + coins);
		Assert.NotNull(Find("OrderScreen"));
		Assert.NotEqual(done, PlayerPrefs.GetString(PF.DataOfOrder + 1));
		Assert.Null(Find("Character"));
		Salon.NoErrors();
	}

	[Fact]
	public void EnoughStarsRaiseTheLevelWithItsUnlocksAndBonusCoins()
	{
		// After this order the level is 7, the star count is back at 0, and a bonus of 100 coins
		// comes on top of twice the order's coins.
		Salon.Play(6, 295);
		DressAsOrdered();
		Salon.Tap("DoneBtn");
		SalonPlayer.Wait(1f);
		Assert.Equal(7, PlayerPrefs.GetInt(PF.Level));
		Assert.Equal(0, PlayerPrefs.GetInt(PF.Star));
		Salon.Shows("LevelText: 7");
		Salon.Shows("Count: 100");
		Assert.Equal(PlayerPrefs.GetInt(PF.CoinOfOrder + 1) * 2 + 100, PlayerPrefs.GetInt(PF.Coin));
		Salon.Tap("CloseBtn");
		Assert.Null(Find("LevelUpPopUp(Clone)"));
		Assert.NotNull(Find("OrderScreen"));
		// Closing the level-up popup clears the level-completed flag and leaves the order screen
		// showing.
		Assert.Equal(0, PlayerPrefs.GetInt(PF.IsLevelCompleted));
		Salon.NoErrors();
	}

	[Theory]
	[InlineData(8, "ApparelRefill", "7,7,7,5,5,5,5,5,5,5,5,5")]
	[InlineData(40, "HairRefill", "6,7,7,7,7,7,7,7,7,7,7,7")]
	public void ALevelUpGivesItsBonusUses(int newLevel, string category, string uses)
	{
		// Only hair item 1 is tapped before Done. The expected strings mean two more uses for each
		// open item of the level's category: at level 8, apparel items 1 to 3 go from 5 to 7, and
		// at level 40, hair item 1, used once by the tap, ends at 5 − 1 + 2 = 6.
		Salon.Play(newLevel - 1, (newLevel - 1) * 50);
		Salon.Tap("ItemBtn", "1");
		Salon.Tap("DoneBtn");
		SalonPlayer.Wait(1f);
		Assert.Equal(newLevel, PlayerPrefs.GetInt(PF.Level));
		Assert.Equal(uses, PlayerPrefs.GetString(category));
		Salon.NoErrors();
	}

	[Fact]
	public void TheGameplayButtonsOpenTheShopAndTheRecordAndGoHome()
	{
		Salon.Play();
		Salon.Tap("ShopBtn");
		Assert.NotNull(Find("CoinPurchasePopUp(Clone)"));
		Salon.Tap("CloseBtn");
		Salon.Tap("StarBtn");
		Assert.NotNull(Find("PlayRecordPopUp(Clone)"));
		Salon.Tap("CloseBtn");
		Salon.Tap("HomeBtn");
		Assert.NotNull(Find("MainMenuScreen"));
		Assert.Null(Find("GamePlayScreen"));
		Assert.Null(Find("Character"));
		// Going home asks for a full-screen ad, and one more native request follows it, so it is
		// second to last.
		Assert.Equal("Show_FullScreen_Ads", ExternalInterfaceNative.Requests[ExternalInterfaceNative.Requests.Count - 2]);
		Salon.NoErrors();
	}
}
