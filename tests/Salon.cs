using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the player's scene as a user would, from a fresh world.
public static class Salon
{
	public static void Launch()
	{
		ExternalInterfaceNative.Requests.Clear();
		GameCentreNative.Requests.Clear();
		SalonPlayer.Start(7);
	}

	// A returning player: the first launch is behind, the tutorial is over.
	public static void LaunchAfterTutorial()
	{
		Launch();
		// Written after the first launch, then reloaded, so the scene starts again with the
		// tutorial off.
		PlayerPrefs.SetInt("TutorialActive", 0);
		Reload();
	}

	public static void Reload()
	{
		ExternalInterfaceNative.Requests.Clear();
		Application.LoadLevel(0);
		SalonPlayer.Frames(1);
		// Spins until no LoadingObj is left; a load that never removes it hangs the test.
		while (GameObject.Find("LoadingObj") != null)
			SalonPlayer.Frames(1);
		SalonPlayer.Wait(1f);
	}

	public static void Tap(string name, string tag = null)
	{
		// A non-null result from SalonPlayer.Tap fails the test.
		Assert.Null(SalonPlayer.Tap(name, tag));
	}

	public static List<string> Texts()
	{
		return SalonPlayer.Texts();
	}

	public static void Shows(string text)
	{
		Assert.Contains(text, Texts());
	}

	public static void NoErrors()
	{
		Assert.Empty(EngineHost.Errors);
	}

	// The order screen of a returning player at that level, from the main menu's PlayBtn.
	public static void OpenOrders(int level = 1, int stars = 0)
	{
		LaunchAfterTutorial();
		PlayerPrefs.SetInt(PF.Level, level);
		PlayerPrefs.SetInt(PF.Star, stars);
		Tap("PlayBtn");
	}

	// The gameplay screen with the first order, the item scroller open.
	public static void Play(int level = 1, int stars = 0)
	{
		OpenOrders(level, stars);
		Tap("PlayBtn");
		Tap("PopUpBtn");
	}

	// The ordered items: character, hair, apparel, ...
	public static string[] Order(int id)
	{
		// A missing key reads as an empty string, giving one empty entry, not an empty array.
		return PlayerPrefs.GetString(PF.DataOfOrder + id).Split(',');
	}
}
