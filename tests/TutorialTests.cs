/*
 * Plays the first-launch tutorial through its two guided orders and checks each message before
 * tapping the arrow's copy of the button. PlayerPrefs TutorialLoop and TutorialActive record
 * progress, and TodayOrdersServed counts the two served orders.
 */
using UnityEngine;
using Xunit;

public class TutorialTests
{
	const string Play = "characterLeftText: This is an order. Tap Play / to start dressing your customer.";
	const string Items = "characterRightText: Tap this button / to open the items.";
	const string Item = "characterRightText: Tap an item to put it / on your customer.";
	const string Apparel = "characterRightText: Tap here to / choose apparel.";
	const string Done = "characterLeftText: Tap Done when your / customer is ready.";

	// Each message, then a tap on the copy of the button its arrow points at.
	static void Follow(params string[] messages)
	{
		// The taps advance the tutorial, so the messages must come in the order the tutorial shows
		// them.
		foreach (string message in messages)
		{
			Salon.Shows(message);
			Salon.Tap("HelpManagerButton");
		}
	}

	[Fact]
	public void TheTutorialGuidesTwoOrdersAndEnds()
	{
		Salon.Launch();
		Salon.Tap("CloseBtn");
		Salon.Shows("characterLeftText: Welcome to your Fashion Salon! / Tap anywhere to continue.");
		Salon.Tap("HelpManagerTransparentBG");
		Salon.Shows("HelpButtonText: Play");
		Vector3 arrowButton = GameObject.Find("HelpManagerButton").transform.position;
		Vector3 playButton = GameObject.Find("PlayBtn").transform.position;
		// Only x and y are compared, so the arrow's button must lie over PlayBtn whatever its
		// depth.
		Assert.Equal(new Vector3(playButton.x, playButton.y, 0f), new Vector3(arrowButton.x, arrowButton.y, 0f));
		Follow("characterLeftText: Tap Play to see your / customers' orders.", Play, Items, Item, Apparel, Item, Done);
		Assert.Equal("1", GameObject.Find("Character").GetComponent<CharacterScript>()._Apparel.tag);
		Salon.Tap("DoneBtn");
		SalonPlayer.Wait(1f);
		// After the first Done, TutorialLoop is 1, which marks the second pass.
		Assert.Equal(1, PlayerPrefs.GetInt("TutorialLoop"));

		Follow(Play, Items, Item, Apparel, Item, Done);
		Assert.Equal("2", GameObject.Find("Character").GetComponent<CharacterScript>()._Hair.tag);
		// TutorialActive is already 0 before the final Done is tapped.
		Assert.Equal(0, PlayerPrefs.GetInt("TutorialActive"));
		Salon.Tap("DoneBtn");
		SalonPlayer.Wait(1f);
		Salon.Shows("characterLeftText: Well done, the tutorial is over! / Now serve your customers on your own.");
		Assert.Equal(0, PlayerPrefs.GetInt("TutorialLoop"));
		Assert.Equal(2, PlayerPrefs.GetInt(PF.TodayOrdersServed));
		Salon.NoErrors();
	}
}
