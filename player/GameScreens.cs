/*
 * Builds the gameplay screen with its item scroller and level-up popup, the order screen with its
 * grid of order slots, the character templates and the video rewards popup, filling each script's
 * public fields with the objects it uses. Build calls these after the shared coin and record
 * popups exist and passes them in. The order screen needs the finished gameplay screen, since its
 * manager and every order slot hold it. Both screens start inactive at the scene root, while the
 * templates and popups are made under the inactive prefab holder.
 */
using UnityEngine;

// The order screen, the gameplay screen with its item scroller, the characters and the
// video rewards popup of the main scene.
public static partial class MainScene
{
	/// <summary>
	/// Category button names in the order the scroller indexes them; the decorate-item textures in
	/// BuildStarRate and CharacterScript's categories follow the same order: hair, apparel, eye
	/// shadow, lip, accessory.
	/// </summary>
	static readonly string[] s_Categories = { "HairBtn", "ApparelBtn", "EyeShadowBtn", "LipBtn", "AccessoryBtn" };

	static GameObject BuildGamePlayScreen(GameObject coinPopUp, GameObject recordPopUp)
	{
		GameObject screen = Inactive(Make("GamePlayScreen", null, 0f, 0f, 0f));
		GamePlayManagerScript script = screen.AddComponent<GamePlayManagerScript>();
		string[] names = { "StarBtn", "ShopBtn", "DoneBtn", "HomeBtn" };
		// Slots 0 to 3 of m_arrayMenuItems get StarBtn, ShopBtn, DoneBtn and HomeBtn, and the
		// lines below reach them by these indexes.
		for (int i = 0; i < names.Length; i++)
			script.m_arrayMenuItems[i] = Button(names[i], screen, 0f, 0f, -0.1f, 1.2f, 1.2f, "GamePlayItem");
		// DoneBtn, slot 2, is built inactive, so it starts hidden while the other three show.
		Inactive(script.m_arrayMenuItems[2]);
		// The level number is a child of StarBtn, which is also where the flying stars land.
		script._LevelText = Text("LevelText", script.m_arrayMenuItems[0], 0f, 0f, -0.1f);
		script._Coin = Make("Coin", screen, 0f, 0f, -0.1f);
		script._CoinText = Text("CoinText", script._Coin, 0f, 0f, 0f);
		script._Title = Make("Title", screen, 0f, 0f, -0.1f);
		script._TitleText = Text("TitleText", script._Title, 0f, 0f, 0f);
		// PopUpBtn sits at z -1.2, just in front of the scroller popup built at z -1, so it is
		// nearer the camera and stays on top of it.
		script._PopUpBtn = Button("PopUpBtn", screen, 0f, 2f, -1.2f, 0.8f, 1.5f, "GamePlayItem");
		script._CoinPopUpPrefab = coinPopUp;
		script._PlayRecardPopUpPrefab = recordPopUp;
		script._StarRatePrefab = BuildStarRate();
		// The level-up popup is a prefab of its own; its title, texts and rewards row (at y -1)
		// are bound to LeveLUpPopUpScript here.
		GameObject levelUp = Popup("LevelUpPopUp");
		LeveLUpPopUpScript levelUpScript = levelUp.AddComponent<LeveLUpPopUpScript>();
		levelUpScript._Title = Text("Title", levelUp, 0f, 3.5f, -0.2f);
		levelUpScript._CongratsText = Text("CongratsText", levelUp, 0f, 2.5f, -0.2f);
		levelUpScript._levelReachMsg = Text("LevelReachMsg", levelUp, -0.5f, 1.5f, -0.2f);
		levelUpScript._LevelText = Text("LevelText", levelUp, 3f, 1.5f, -0.2f);
		levelUpScript.AchievementText = Text("AchievementText", levelUp, 0f, 0.5f, -0.2f);
		BuildRewards(levelUp, -1f);
		script._LevelUpPopUpPrefab = levelUp;
		// The scroller is a child of this screen, so it is active only while the screen is, and it
		// gets the PopUpBtn built above.
		script._ScrollerManager = BuildScrollerPopUp(screen, script._PopUpBtn);
		// The flying star and coin quads are prefabs under the holder, and they head for StarBtn
		// and the coin counter on this screen.
		BezierMoveAnimation bezier = screen.AddComponent<BezierMoveAnimation>();
		bezier._StarPrefab = Quad("FlyingStar", s_Prefabs, 0f, 0f, 0f, 0.5f, 0.5f);
		bezier._CoinPrefab = Quad("FlyingCoin", s_Prefabs, 0f, 0f, 0f, 0.5f, 0.5f);
		bezier._StarTarget = script.m_arrayMenuItems[0];
		bezier._CoinTarget = script._Coin;
		return screen;
	}

	/// <summary>
	/// A star-rating prefab: a base, a row template with an item-type icon and five stars, a
	/// glitter effect and one icon texture per category.
	/// </summary>
	static GameObject BuildStarRate()
	{
		GameObject starRate = Prefab("StarRate");
		StarRateInfoScript script = starRate.AddComponent<StarRateInfoScript>();
		script._Base = Quad("Base", starRate, 0f, 0f, 0f, 3f, 5.5f);
		GameObject row = Prefab("StarRateObj");
		Quad("ItemType", row, -1f, 0f, -0.05f, 0.3f, 0.3f);
		// Stars go at x = -0.7 + 0.3i, so star 1 is at -0.4 and star 5 at 0.8, right of the icon
		// at -1. Each star starts with its renderer off.
		for (int i = 1; i <= 5; i++)
			Quad("Star" + i, row, -0.7f + i * 0.3f, 0f, -0.05f, 0.25f, 0.25f).renderer.enabled = false;
		script._StarRatePrefab = row;
		script._GlitterStarPrefab = Quad("GlitterEffect", s_Prefabs, 0f, 0f, 0f, 0.3f, 0.3f);
		script.m_arrayDecorateItem = new Texture[] { Tex("HairItem"), Tex("ApparelItem"), Tex("EyeShadowItem"), Tex("LipItem"), Tex("AccessoryItem") };
		return starRate;
	}

	/// <summary>
	/// ScrollPopUpManagerScript and ItemManagerScript share the popup object, along with the
	/// category buttons, the decorating-item template and the refill popup prefab.
	/// </summary>
	static GameObject BuildScrollerPopUp(GameObject screen, GameObject popUpBtn)
	{
		GameObject popup = Make("ScrollerPopUp", screen, 0f, 2f, -1f);
		ScrollPopUpManagerScript script = popup.AddComponent<ScrollPopUpManagerScript>();
		ItemManagerScript items = popup.AddComponent<ItemManagerScript>();
		script._GamePlayManager = screen;
		script._PopUpBtn = popUpBtn;
		// A 5.6 by 9 area centred at y -2.5, below the category row and just behind the items at z
		// 0.1. Its tag gives it a collider, so rays can hit the space under the items.
		Button("ScrollArea", popup, 0f, -2.5f, 0.1f, 5.6f, 9f, "ScrollPopUpItem");
		script._DecoratingItemsParent = Make("ItemsParent", popup, 0f, 0f, 0f);
		script.m_categoryArray = new GameObject[s_Categories.Length];
		for (int i = 0; i < s_Categories.Length; i++)
		{
			// Buttons are spaced 1.1 apart from x = -2.2: index 0 is at -2.2 and index 4 at 2.2,
			// all on the row at y 2.5.
			GameObject btn = Button(s_Categories[i], popup, -2.2f + i * 1.1f, 2.5f, -0.2f, 1f, 0.8f, "GamePlayItem");
			Quad("BtnTexture", btn, 0f, 0f, -0.05f, 0.8f, 0.8f);
			script.m_categoryArray[i] = btn;
			items.m_arrayCategoryItemObj[i] = btn;
		}
		GameObject item = Prefab("DecoratingItem");
		DecoratingItemScript itemScript = item.AddComponent<DecoratingItemScript>();
		itemScript.Item = Button("ItemBtn", item, 0f, 0f, 0f, 1f, 1f);
		itemScript.Text = Text("Text", item, 0.9f, 0f, -0.05f).gameObject;
		items._DecoratingItemPrefab = item;
		GameObject refill = Prefab("ReffilPopUp");
		ReffilPopUpScript refillScript = refill.AddComponent<ReffilPopUpScript>();
		// Both refill buttons are on layer 8 like the popups' buttons, and each has its text as a
		// child just in front of it.
		refillScript._Cast = Text("Cast", Button("ReffilBtn", refill, 0.8f, 0.5f, -0.1f, 1.4f, 0.8f, "Untagged", 8), 0f, 0f, -0.1f);
		refillScript._CastAll = Text("CastAll", Button("ReffilAllBtn", refill, 0.8f, -0.5f, -0.1f, 1.4f, 0.8f, "Untagged", 8), 0f, 0f, -0.1f);
		script._RefillPopUpPrefab = refill;
		return popup;
	}

	/// <summary>
	/// The order screen sits at z -2, in front of the gameplay screen at z 0, and starts inactive.
	/// Its layers run from the transparent backdrop at z 0.15 to the buttons at -0.2.
	/// </summary>
	static GameObject BuildOrderScreen(GameObject gamePlay, GameObject coinPopUp)
	{
		GameObject screen = Inactive(Make("OrderScreen", null, 0f, 0f, -2f));
		OrderManagerScript script = screen.AddComponent<OrderManagerScript>();
		script._GamePlayScreen = gamePlay;
		script._CoinPopUpPrefab = coinPopUp;
		script.Title = Text("Title", screen, 0f, 4.3f, -0.2f);
		Button("OrderTransparentBg", screen, 0f, 0f, 0.15f, 13.4f, 10f);
		Button("OrderPopupBg", screen, 0f, 0f, 0.1f, 12.6f, 9.4f);
		Button("CloseBtn", screen, 6f, 4.3f, -0.2f, 0.8f, 0.8f);
		Button("DeleteBtn", screen, 1.5f, -4.2f, -0.2f, 1.2f, 0.8f);

		// OrderInfo and the timer are placed beside the orders, at the right of the screen.
		GameObject info = Prefab("OrderInfo", 0f, 0f, -2.1f);
		OrderInfoScript infoScript = info.AddComponent<OrderInfoScript>();
		infoScript._Coin = Text("CoinText", info, 3.65f, -1.8f, -0.1f).gameObject;
		// On layer 8, as the popups' buttons: the main menu's raycast, which also knows a PlayBtn, passes it by.
		infoScript._PlayBtn = Button("PlayBtn", info, 3.65f, -3f, -0.1f, 2f, 0.8f, "Untagged", 8);
		// One timer template is shared by every order slot: a message, a base with its time text,
		// and a SpeedUpBtn inside a SpeedUp holder.
		GameObject timer = Prefab("Timer");
		TimerScript timerScript = timer.AddComponent<TimerScript>();
		timerScript.Message = Text("Message", timer, 0f, 1.2f, -0.05f);
		Quad("TimerBase", timer, 0f, -0.3f, 0f, 2f, 0.8f);
		timerScript._TimerText = Text("TimerText", timer, 0f, -0.3f, -0.05f);
		Button("SpeedUpBtn", Make("SpeedUp", timer, 0f, -2.3f, -0.05f), 0f, 0f, 0f, 2f, 0.8f);

		GameObject orders = Make("Orders", screen, 0f, 0f, -0.1f);
		// Slots fill a grid of three columns, with x = -4.5 + 2.5(i % 3) and y = 1.5 - 3.5(i / 3);
		// slot 4, for example, is column 1, row 1, at (-2, -2). The slot count comes from
		// OrderArray's length.
		for (int i = 0; i < script.OrderArray.Length; i++)
		{
			GameObject orderBase = Make("OrderBase" + (i + 1), orders, -4.5f + (i % 3) * 2.5f, 1.5f - (i / 3) * 3.5f, 0f);
			GameObject order = Button("OrderObj" + (i + 1), orderBase, 0f, 0f, -0.05f, 1f, 1f);
			OrderScript orderScript = order.AddComponent<OrderScript>();
			orderScript._TimerPrefab = timer;
			orderScript._OrderInfoPrefab = info;
			orderScript._GamePlayManager = gamePlay;
			script.OrderArray[i] = order;
		}
		return screen;
	}

	/// <summary>
	/// The manager is a root object named CharacterManager, the name its Instance property finds it
	/// by, and it gets one template per slot of _Characters.
	/// </summary>
	static void BuildCharacterManager()
	{
		CharacterManager manager = Make("CharacterManager", null, 0f, 0f, 0f).AddComponent<CharacterManager>();
		for (int i = 0; i < manager._Characters.Length; i++)
		{
			GameObject character = Prefab("Character" + (i + 1), 0f, -0.5f, -0.5f);
			CharacterScript script = character.AddComponent<CharacterScript>();
			// Body has no field. Hair and Lip carry HairScript and LipScript, which
			// ChangeTextureForCategory looks up, while the other parts are textured directly.
			Quad("Body", character, 0f, 0f, 0f, 2.5f, 5f);
			script._Hair = Quad("Hair", character, 0f, 2f, -0.1f, 1f, 1f);
			script._Hair.AddComponent<HairScript>();
			script._Apparel = Quad("Apparel", character, 0f, -0.5f, -0.1f, 2f, 3f);
			script._EyeShadow = Quad("EyeShadow", character, 0f, 1.8f, -0.2f, 0.6f, 0.2f);
			script._Lip = Quad("Lip", character, 0f, 1.4f, -0.2f, 0.3f, 0.1f);
			script._Lip.AddComponent<LipScript>();
			script._Accessory = Quad("Accessory", character, 0.6f, 1.6f, -0.2f, 0.4f, 0.4f);
			manager._Characters[i] = character;
		}
	}

	/// <summary>
	/// The video rewards popup is made of GUI textures and texts, so its positions and scales are
	/// fractions of the screen rather than world units. Its five sub-screens are each bound to a
	/// field and start inactive.
	/// </summary>
	static GameObject BuildVideoAdsPopUp()
	{
		GameObject popup = Prefab("VideoAdsPopUp");
		VideoAddsManagerCs script = popup.AddComponent<VideoAddsManagerCs>();
		popup.AddComponent<ItemManagerScript>();
		script.g_PopUpBg = GuiTexture("PopUpBg", popup, 0.5f, 0.5f, 0.9f, 0.9f);
		script.g_LeftScreen = GuiTexture("LeftScreen", popup, 0.25f, 0.5f, 0.5f, 1f).guiTexture;
		script.g_RightScreen = GuiTexture("RightScreen", popup, 0.75f, 0.5f, 0.5f, 1f).guiTexture;
		script.g_TitleHead = GuiText("TitleHead", popup, 0.5f, 0.9f);
		// Only elements built with item = true, such as this close button, get a GUIItem
		// component.
		script.g_CloseBtn = GuiTexture("CloseBtn", popup, 0.9f, 0.88f, 0.06f, 0.08f, true);
		script.g_donebtn = GuiTexture("VideoDoneBtn", popup, 0.5f, 0.1f, 0.1f, 0.06f);
		script.g_count = GuiText("RewardCount", popup, 0.56f, 0.45f);

		script._BeforeVideoScreen = Inactive(Make("BeforeVideoScreen", popup, 0f, 0f, 0f));
		GuiTexture("WatchVideoBtn", script._BeforeVideoScreen, 0.5f, 0.3f, 0.2f, 0.1f, true);
		GuiTexture("AskFriendsButton", script._BeforeVideoScreen, 0.5f, 0.17f, 0.2f, 0.08f, true);
		script.g_WatchTrailerText = GuiText("WatchTrailerText", script._BeforeVideoScreen, 0.5f, 0.75f);
		script.g_RewardText = GuiText("RewardText", script._BeforeVideoScreen, 0.5f, 0.65f);
		script.g_OrText = GuiText("OrText", script._BeforeVideoScreen, 0.5f, 0.55f);
		script._Reward1 = GuiTexture("Reward1", script._BeforeVideoScreen, 0.4f, 0.45f, 0.08f, 0.1f);
		script._Reward2 = GuiTexture("Reward2", script._BeforeVideoScreen, 0.6f, 0.45f, 0.08f, 0.1f);
		script._Reward1Coin = GuiTexture("Reward1Coin", script._Reward1, 0f, 0f, 1f, 1f);
		script._Reward2GiftBox = GuiTexture("Reward2GiftBox", script._Reward2, 0f, 0f, 1f, 1f);

		script._ClaimRewardScreen = Inactive(Make("ClaimRewardScreen", popup, 0f, 0f, 0f));
		script._ClaimReward = GuiTexture("ClaimReward", script._ClaimRewardScreen, 0.5f, 0.4f, 0.12f, 0.16f, true);
		script.g_GreatTimeText = GuiText("GreatTimeText", script._ClaimRewardScreen, 0.5f, 0.75f);
		script.g_ThanksText = GuiText("ThanksText", script._ClaimRewardScreen, 0.5f, 0.68f);
		script.g_YouGotText = GuiText("YouGotText", script._ClaimRewardScreen, 0.5f, 0.55f);
		script.g_ClaimRewardText = GuiText("ClaimRewardText", script._ClaimRewardScreen, 0.5f, 0.25f);

		script._AskFriendsScreen = Inactive(Make("AskFriendsScreen", popup, 0f, 0f, 0f));
		script.g_AskGiftsFromFriendsText = GuiText("AskGiftsFromFriendsText", script._AskFriendsScreen, 0.5f, 0.6f);
		script.g_AskFriendsForGiftTex = GuiText("AskFriendsForGiftText", script._AskFriendsScreen, 0.5f, 0.4f);

		script._AfterAllFourVideos = Inactive(Make("AfterAllFourVideos", popup, 0f, 0f, 0f));
		script.g_NextVideoTimerText = GuiText("NextVideoTimerText", script._AfterAllFourVideos, 0.5f, 0.6f);
		GuiText("TimeHour", script._AfterAllFourVideos, 0.4f, 0.45f);
		GuiText("TimeMinutes", script._AfterAllFourVideos, 0.5f, 0.45f);
		GuiText("TimeSeconds", script._AfterAllFourVideos, 0.6f, 0.45f);

		script._VideoNotAvailable = Inactive(Make("VideoNotAvailable", popup, 0f, 0f, 0f));
		script.g_NextTrailerText = GuiText("NextTrailerText", script._VideoNotAvailable, 0.5f, 0.5f);
		return popup;
	}
}
