/*
 * Tests the order screen by driving the scene through Salon and then checking saved PlayerPrefs
 * values, the texture names of named objects, the texts on screen and the engine's error list.
 * Each order is read back from its comma-separated PlayerPrefs string, where field 0 is the
 * character and later fields are item tags. Deleting an order starts a countdown that a new order
 * replaces, and the timer tests shorten or move that countdown instead of waiting it out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class OrderTests
{
	static GameObject Find(string name)
	{
		return GameObject.Find(name);
	}

	static string Texture(string name)
	{
		// Fails with a null reference if no object has that name.
		return Find(name).renderer.material.mainTexture.name;
	}

	[Fact]
	public void SixDifferentOrdersShowTheSelectedOnesCoinsAndDressedCharacter()
	{
		Salon.OpenOrders();
		HashSet<string> orders = new HashSet<string>();
		for (int i = 1; i <= 6; i++)
		{
			string[] order = Salon.Order(i);
			Assert.Equal(3, order.Length);
			Assert.InRange(int.Parse(order[0]), 1, 2);
			// For example, order "2,…" must show the texture "Character2".
			Assert.Equal("Character" + order[0], Texture("OrderObj" + i));
			orders.Add(string.Join(",", order));
		}
		// Six distinct joined strings mean that no two orders repeat.
		Assert.Equal(6, orders.Count);
		// The coin label shows twice the stored coin value of order 1.
		Salon.Shows("CoinText: " + PlayerPrefs.GetInt(PF.CoinOfOrder + 1) * 2);
		CharacterScript reference = Find("OrderInfo1").GetComponentsInChildren<CharacterScript>()[0];
		Assert.Equal(Salon.Order(1)[1], reference._Hair.tag);
		Assert.Equal(Salon.Order(1)[2], reference._Apparel.tag);
		// A level-1 order has no eye-shadow field, so that slot stays untagged.
		Assert.Equal("Untagged", reference._EyeShadow.tag);

		Salon.Tap("OrderObj3");
		Assert.NotNull(Find("OrderInfo3"));
		Assert.Null(Find("OrderInfo1"));
		// A non-zero z angle means the selected order's base is rotated.
		Assert.NotEqual(0f, Find("OrderBase3").transform.eulerAngles.z);
		Salon.NoErrors();
	}

	[Fact]
	public void AnOrderHoldsOneItemForEachUnlockedCategory()
	{
		// At level 6 an order has six fields, the character plus five items, and the last field is
		// the accessory.
		Salon.OpenOrders(6);
		string[] order = Salon.Order(1);
		Assert.Equal(6, order.Length);
		Assert.InRange(int.Parse(order[0]), 1, 3);
		Assert.InRange(int.Parse(order[5]), 1, 3);
		Assert.Equal(order[5], Find("OrderInfo1").GetComponentsInChildren<CharacterScript>()[0]._Accessory.tag);
		Salon.NoErrors();
	}

	[Fact]
	public void ADeletedOrderWaitsTwoMinutesThenANewOneComes()
	{
		Salon.OpenOrders();
		// Kept so the test can check that a different order replaces it.
		string deleted = PlayerPrefs.GetString(PF.DataOfOrder + 1);
		Salon.Tap("DeleteBtn");
		Assert.Equal("clock", Texture("OrderObj1"));
		Salon.Shows("TimerText: 1 MIN 59 SEC");
		// The range allows for seconds that pass between the delete and this read.
		Assert.InRange(PlayerPrefs.GetInt(PF.RemainTimeFor + 1), 118, 120);
		// Restarts the countdown at 1 second, so the test needs only about one real second for it
		// to expire.
		Find("OrderObj1").GetComponent<OrderScript>().InstantiateTimer(PF.RemainTimeFor + 1, 1);
		System.Threading.Thread.Sleep(1000);
		SalonPlayer.Wait(0.1f);
		Assert.StartsWith("Character", Texture("OrderObj1"));
		Assert.NotEqual(deleted, PlayerPrefs.GetString(PF.DataOfOrder + 1));
		Salon.NoErrors();
	}

	[Fact]
	public void TheTimerGoesOnCountingWhileTheGameIsClosed()
	{
		Salon.OpenOrders();
		Salon.Tap("DeleteBtn");
		SalonPlayer.Quit();
		// Backdating the quit time by 100 seconds leaves about 20 of the 120 seconds. Time spent
		// reloading accounts for the lower bound of 15.
		PlayerPrefs.SetString(PF.QuitTime, DateTime.Now.AddSeconds(-100).ToString());
		Salon.Reload();
		Salon.Tap("PlayBtn");
		Assert.Equal("clock", Texture("OrderObj1"));
		Assert.InRange(PlayerPrefs.GetInt(PF.RemainTimeFor + 1), 15, 20);
		Salon.NoErrors();
	}

	[Fact]
	public void SpeedingUpCostsAHundredCoinsOrOpensTheCoinShop()
	{
		Salon.OpenOrders();
		Salon.Tap("DeleteBtn");
		// With the starting coins, speeding up opens the coin shop and the clock stays.
		Salon.Tap("SpeedUpBtn");
		Assert.NotNull(Find("CoinPurchasePopUp(Clone)"));
		Assert.Equal("clock", Texture("OrderObj1"));
		Salon.Tap("TransparentBg");

		PlayerPrefs.SetInt(PF.Coin, 150);
		Salon.Tap("SpeedUpBtn");
		// 150 − 100 = 50.
		Assert.Equal(50, PlayerPrefs.GetInt(PF.Coin));
		Salon.Shows("CoinText: 50");
		Assert.StartsWith("Character", Texture("OrderObj1"));
		Salon.NoErrors();
	}

	[Fact]
	public void PlayOpensTheOrderInGameplayAndCloseGoesBackToTheMenu()
	{
		Salon.OpenOrders();
		Salon.Tap("CloseBtn");
		Assert.Null(Find("OrderScreen"));
		// Closing the order screen must also request a full-screen ad.
		Assert.Contains("Show_FullScreen_Ads", ExternalInterfaceNative.Requests);
		Salon.Tap("PlayBtn");
		Salon.Tap("OrderObj2");
		Salon.Tap("PlayBtn");
		Assert.NotNull(Find("GamePlayScreen"));
		Assert.Null(Find("MainMenuScreen"));
		// The reference copy is tagged with the selected order's id.
		Assert.Equal("2", Find("ReferenceObject(Clone)").tag);
		Assert.Equal(Salon.Order(2)[1], Find("ReferenceObject(Clone)").GetComponent<CharacterScript>()._Hair.tag);
		// The player's own character starts without hair.
		Assert.Equal("Untagged", Find("Character").GetComponent<CharacterScript>()._Hair.tag);
		Salon.NoErrors();
	}
}
