/*
 * Builds the whole scene once, in the order its cross references need. The prefab holder comes
 * before anything made as a prefab, then the camera, the shared popups and the main menu. The
 * gameplay and order screens come last and are linked back to the menu at the end. The language
 * and setting popups hold each other, so the language popup is built first and given the settings
 * afterwards. Layers 9 and 10 belong to the language and credit popups' own cameras.
 */
using UnityEngine;

// The game's main scene, built in code as Unity would load it from its scene file: only what the
// scripts find by name, bind through a public field or hit with a raycast. Popups sit in front of
// the screens under them (lower z); the camera looks along +z from z = -50.
public static partial class MainScene
{
	public static void Build()
	{
		// Every Prefab call parents to this holder, so it has to exist before any builder runs.
		s_Prefabs = Inactive(new GameObject("Prefabs"));

		GameObject cam = Make("Main Camera", null, 0f, 0f, -50f);
		cam.tag = "MainCamera";
		// The main camera sees every layer except 9 and 10, which only the language and credit
		// cameras show.
		cam.AddComponent<Camera>().cullingMask = ~(1 << 9 | 1 << 10);

		// The help manager sits at z -9, in front of the popups at z -5.
		GameObject help = BuildHelpManager();
		GameObject language = BuildLanguagePopUp();
		GameObject settings = BuildSettingPopUp(language);
		// Settings needs the language popup, which in turn needs the settings; this line closes
		// the loop.
		language.GetComponent<LanguageSelectPopupScript>()._SettingPopUpPrefab = settings;
		GameObject coinPopUp = BuildCoinPopUp();
		GameObject recordPopUp = BuildRecordPopUp();

		GameObject menu = Make("MainMenuScreen", null, 0f, 0f, 0f);
		MainMenuScript script = menu.AddComponent<MainMenuScript>();
		script._Bg = Quad("Bg", menu, 0f, 0f, 0.5f, 1f, 1f);
		script._LoadingObj = Make("LoadingObj", menu, 0f, -3f, -0.1f);
		script._BarMask = Quad("BarMask", script._LoadingObj, 0f, 0f, 0f, 8f, 0.4f);
		script._LoadingText = Text("LoadingText", script._LoadingObj, 0f, 0.6f, -0.1f).gameObject;
		script._MenuItems = Inactive(Make("MenuItems", menu, 0f, 0f, 0f));
		script._GameTitle = Text("GameTitle", script._MenuItems, 0f, 2.5f, -0.1f).gameObject;
		// Slots 0 to 7 of m_arrayMenuItems. PlayBtn, slot 6, is 3 wide against 1.2 for the rest
		// and carries PlayText. StarBtn, slot 0, carries the level, and VideoAds, slot 7, is also
		// stored as videoadsbtn.
		string[] names = { "StarBtn", "LeaderBoardBtn", "RemoveAdsBtn", "ShopBtn", "SettingBtn", "CreditBtn", "PlayBtn", "VideoAds" };
		for (int i = 0; i < names.Length; i++)
			script.m_arrayMenuItems[i] = Button(names[i], script._MenuItems, 0f, 0f, -0.1f, i == 6 ? 3f : 1.2f, 1.2f, "MainMenuItem");
		script._PlayText = Text("PlayText", script.m_arrayMenuItems[6], 0f, 0f, -0.1f);
		script._LevelText = Text("LevelText", script.m_arrayMenuItems[0], 0f, 0f, -0.1f);
		script.videoadsbtn = script.m_arrayMenuItems[7];
		script._Coin = Make("Coin", script._MenuItems, 0f, 0f, -0.1f);
		script._CoinText = Text("CoinText", script._Coin, 0f, 0f, 0f);
		script._Title = Make("Title", script._MenuItems, 0f, 0f, -0.1f);
		script._TitleText = Text("TitleText", script._Title, 0f, 0f, 0f);
		script._CoinPopUpPrefab = coinPopUp;
		script._PlayRecardPopUpPrefab = recordPopUp;
		script._CreditPopUpPrefab = BuildCreditPopUp();
		script._SettingPopUpPrefab = settings;
		script.LanguagePopupPrefab = language;
		script._videoadsGO = BuildVideoAdsPopUp();

		// The gameplay screen is built before the order screen, which holds it; then the menu and
		// both screens get their references to each other.
		GameObject gamePlay = BuildGamePlayScreen(coinPopUp, recordPopUp);
		GameObject orders = BuildOrderScreen(gamePlay, coinPopUp);
		script._OrderScreen = orders;
		GamePlayManagerScript gamePlayScript = gamePlay.GetComponent<GamePlayManagerScript>();
		gamePlayScript._MainMenuScreen = menu;
		gamePlayScript._OrderScreen = orders;
		orders.GetComponent<OrderManagerScript>()._MainMenuScreen = menu;
		BuildCharacterManager();
		Make("WatchMan", null, 0f, 0f, 0f).AddComponent<VideoCallTimeManagerScr>();
	}

	/// <summary>
	/// Every help part bound to a field starts inactive except the button's text, which is a child
	/// of the button and hides with it.
	/// </summary>
	static GameObject BuildHelpManager()
	{
		GameObject help = Make("HelpManager", null, 0f, 0f, -9f);
		HelpManager script = help.AddComponent<HelpManager>();
		script.time = 0.5f;
		script.mTransparentImg = Inactive(Button("HelpManagerTransparentBG", help, 0f, 0f, 0f, 13.4f, 10f));
		script.mCharacterLeft = Inactive(Make("characterLeft", help, -4.5f, -2.5f, -0.1f));
		Text("characterLeftText", Make("BubbleLeft", script.mCharacterLeft, 1.8f, 0.15f, 0f), 0f, 0f, -0.05f);
		script.mCharacterRight = Inactive(Make("characterRight", help, 4.5f, -2.5f, -0.1f));
		Text("characterRightText", Make("BubbleRight", script.mCharacterRight, -1.8f, -0.15f, 0f), 0f, 0f, -0.05f);
		script.mArrow = Inactive(Quad("Arrow", help, 0f, 0f, -0.3f, 0.6f, 0.6f));
		script.mButton = Inactive(Button("HelpManagerButton", help, 0f, 0f, -0.2f, 1f, 1f));
		script.mTextMesh = Text("HelpButtonText", script.mButton, 0f, 0f, -0.05f);
		script.mButtonImage = Inactive(Quad("HelpButtonImage", script.mButton, 0f, 0f, -0.05f, 1f, 1f));
		return help;
	}

	static GameObject BuildLanguagePopUp()
	{
		// With the close tag Untagged, the language popup's backdrop and close button still get
		// colliders, but not the PopUpItem tag the other popups use.
		GameObject popup = Popup("LanguageSelectPopUp", "Untagged");
		LanguageSelectPopupScript script = popup.AddComponent<LanguageSelectPopupScript>();
		script.Title = Text("Title", popup, 0f, 3.5f, -0.2f);
		Button("TextBase", popup, 0f, -0.25f, 0f, 9.4f, 7.6f, "Untagged", 8);
		// The buttons lie far aside, seen only by the popup's own camera through layer 9.
		script._LanguageBtns = Make("LanguageBtns", popup, 100f, 0f, 0f);
		script._Camera = Make("LanguageCamera", popup, 100f, 0f, -20f);
		Camera camera = script._Camera.AddComponent<Camera>();
		// Orthographic size 4 shows 8 units of height, drawn into the rect from 15% to 85% across
		// and 10% to 85% up. Depth 1 makes it the camera SalonPlayer picks for layer 9.
		camera.cullingMask = 1 << 9;
		camera.depth = 1f;
		camera.orthographicSize = 4f;
		camera.rect = new Rect(0.15f, 0.1f, 0.7f, 0.75f);
		// The language button template, its quad and its name text are all on layer 9, so only the
		// language camera shows them.
		GameObject btn = Button("LanguageBtnPrefab", Prefab("LanguageBtnHolder"), 0f, 0f, 0f, 1f, 1f, "Untagged", 9);
		Quad("LanguageBtn", btn, 0f, 0f, 0.1f, 6f, 1.6f).layer = 9;
		Text("Name", btn, 0f, 0f, -0.1f, "", 9);
		script.LanguagePrefab = btn;
		return popup;
	}

	static GameObject BuildSettingPopUp(GameObject language)
	{
		GameObject popup = Popup("SettingPopUp");
		SettingPopUpScript script = popup.AddComponent<SettingPopUpScript>();
		script.Heading = Text("Heading", popup, 0f, 3.5f, -0.2f);
		script._MusicBtn = Button("MusicBtn", popup, -2f, 1.5f, -0.2f, 1.5f, 1.5f, "PopUpItem", 8);
		script._SoundBtn = Button("SoundEffectBtn", popup, 2f, 1.5f, -0.2f, 1.5f, 1.5f, "PopUpItem", 8);
		script.ChangeName = Text("ChangeName", Button("SalonBtn", popup, 0f, -0.5f, -0.2f, 4f, 1f, "PopUpItem", 8), 0f, 0f, -0.1f);
		script.Language = Text("Language", Button("LanguageBtn", popup, 0f, -2f, -0.2f, 4f, 1f, "PopUpItem", 8), 0f, 0f, -0.1f);
		// The textures come in pairs, on then off, music first and sound second.
		script.textureArray = new Texture[] { Tex("MusicOn"), Tex("MusicOff"), Tex("SoundOn"), Tex("SoundOff") };
		script.LanguagePopupPrefab = language;
		return popup;
	}

	static GameObject BuildCoinPopUp()
	{
		GameObject popup = Popup("CoinPurchasePopUp");
		CoinPurchasePopUpScript script = popup.AddComponent<CoinPurchasePopUpScript>();
		script.Heading = Text("Heading", popup, 0f, 3.5f, -0.2f);
		// Three coin bases at x = -4 + 2i: -2, 0 and 2.
		for (int i = 1; i <= 3; i++)
			Button("CoinBase" + i, popup, -4f + i * 2f, 0f, -0.2f, 1.8f, 3f, "PopUpItem", 8);
		return popup;
	}

	static GameObject BuildRecordPopUp()
	{
		GameObject popup = Popup("PlayRecordPopUp");
		GamePlayedRecordScript script = popup.AddComponent<GamePlayedRecordScript>();
		// Labels run down the left at x -2 with their values at x 3. The level text and bar mask
		// share the row at y 0.4, and the rewards row sits at y -2.
		script._MsgTextOrder = Text("MsgTextOrder", popup, -2f, 3f, -0.2f);
		script._OrderServedText = Text("OrderServedText", popup, 3f, 3f, -0.2f);
		script._MsgTextCoin = Text("MsgTextCoin", popup, -2f, 2.2f, -0.2f);
		script._CoinEarnedText = Text("CoinEarnedText", popup, 3f, 2.2f, -0.2f);
		script._MsgTextStar = Text("MsgTextStar", popup, -2f, 1.4f, -0.2f);
		script._StarEarnedText = Text("StarEarnedText", popup, 3f, 1.4f, -0.2f);
		script._LevelText = Text("LevelText", popup, -4f, 0.4f, -0.2f);
		script._BarMask = Quad("BarMask", popup, -3f, 0.4f, -0.15f, 6f, 0.4f);
		script._CurrentStarText = Text("CurrentStarText", popup, 0f, 0.4f, -0.2f);
		script._MsgTextReward = Text("MsgTextReward", popup, 0f, -0.6f, -0.2f);
		BuildRewards(popup, -2f);
		return popup;
	}

	// The rewards of a level: eight images, each with a text for a count.
	static void BuildRewards(GameObject popup, float y)
	{
		BonusReffilAndCoinScript rewards = Make("Rewards", popup, 0f, y, -0.2f).AddComponent<BonusReffilAndCoinScript>();
		rewards.unlockImage = new GameObject[8];
		// Images run from x -3.5 to 3.5, one unit apart, as 0.9 wide quads; each image and its
		// count start hidden.
		for (int i = 0; i < 8; i++)
		{
			rewards.unlockImage[i] = Inactive(Quad("UnlockImage" + (i + 1), rewards.gameObject, -3.5f + i, 0f, 0f, 0.9f, 0.9f));
			Inactive(Text("Count", rewards.unlockImage[i], 0f, -0.6f, -0.1f).gameObject);
		}
	}

	static GameObject BuildCreditPopUp()
	{
		GameObject popup = Popup("InfoCreditPopUp");
		InfoCreditPopUpScript script = popup.AddComponent<InfoCreditPopUpScript>();
		script.Heading = Text("Heading", popup, 0f, 3.5f, -0.2f);
		Button("TextBase", popup, 0f, -0.5f, 0f, 8f, 6f, "Untagged", 8);
		// Details is on layer 10, so the main camera skips it and the credit camera below shows
		// it, since that camera's mask holds only layer 10.
		script._Details = Text("Details", popup, 0f, 2f, -0.1f, "", 10).gameObject;
		script._Camera = Make("CreditCamera", popup, 0f, -0.5f, -20f);
		Camera camera = script._Camera.AddComponent<Camera>();
		camera.cullingMask = 1 << 10;
		camera.depth = 1f;
		return popup;
	}
}
