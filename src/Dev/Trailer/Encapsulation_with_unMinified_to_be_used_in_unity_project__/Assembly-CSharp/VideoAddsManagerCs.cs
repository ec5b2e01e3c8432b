/*
 * Runs a reward popup around full-screen video ads. On enable it hides banner ads, shows the
 * pre-video screen and rolls a reward: random coins while the persisted TrailerCount is zero,
 * otherwise a random unlocked customization item. Watching starts an opening animation and
 * requests a full-screen ad, and after a fixed wait the claim screen opens with a closing
 * animation. Claiming increments TrailerCount, grants the reward into PlayerPrefs and rolls the
 * next one. Every fourth claim switches to the cooldown screen and starts the countdown on the
 * WatchMan object's VideoCallTimeManagerScr. ChangeText fills labels for whichever sub-screen is
 * active, so it must follow the SetActive calls that choose it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class VideoAddsManagerCs : GUIItemsManager
{
	public GameObject g_PopUpBg;

	public GameObject _BeforeVideoScreen;

	public GameObject _ClaimRewardScreen;

	public GameObject _AskFriendsScreen;

	public GameObject _AfterAllFourVideos;

	public GameObject _VideoNotAvailable;

	public GameObject g_CloseBtn;

	public GameObject g_donebtn;

	public GUITexture g_LeftScreen;

	public GUITexture g_RightScreen;

	/// <summary>
	/// Original tint of the popup background, read in Awake and written back by ResetPopUpScreen
	/// and ScreenCloseAnimation after the opening animation fades its alpha.
	/// </summary>
	private Color g_PopUpBg_ActualColor;

	/// <summary>
	/// Checked at the top of OnSelectedEvent. It is false while the ad is requested and while the
	/// close animation runs, so taps in those periods do nothing.
	/// </summary>
	private bool g_Popup_IsTouchEnabledFlag;

	public GUIText g_TitleHead;

	public GUIText g_NextVideoTimerText;

	public GUIText g_WatchTrailerText;

	public GUIText g_RewardText;

	public GUIText g_OrText;

	public GUIText g_ClaimRewardText;

	public GUIText g_YouGotText;

	public GUIText g_GreatTimeText;

	public GUIText g_ThanksText;

	public GUIText g_AskGiftsFromFriendsText;

	public GUIText g_AskFriendsForGiftTex;

	public GUIText g_count;

	public GUIText g_NextTrailerText;

	private string[] g_GiftsList;

	public GameObject _Reward1;

	public GameObject _Reward2;

	public GameObject _Reward1Coin;

	public GameObject _Reward2GiftBox;

	public GameObject _ClaimReward;

	/// <summary>
	/// Looked up by name on every enable; its VideoCallTimeManagerScr runs the cooldown countdown
	/// that this popup starts, resumes and saves.
	/// </summary>
	private GameObject _WatchMan;

	/// <summary>
	/// While false, Escape in Update jumps to the claim screen. It goes false once a video is
	/// started and back to true when the claim screen opens, so the jump fires once per video.
	/// </summary>
	private bool m_bStopUpdate = true;

	/// <summary>
	/// menuitemstring1 and menuitemstring2 are PlayerPrefs keys whose int values
	/// GetOneFromTwoRewards lowers by one.
	/// </summary>
	private string menuitemstring;

	private string menuitemstring1;

	private string menuitemstring2;

	/// <summary>
	/// Category index 0 to 4 rolled by ShowRewardToCollect. GetRewardAfterVideo uses it to index
	/// its refill-key array, so both must keep the same category order.
	/// </summary>
	private int m_iCurrentCategory;

	/// <summary>
	/// 1-based item number rolled with the category; GetRewardAfterVideo uses it minus one as the
	/// position in the comma-separated refill list.
	/// </summary>
	private int m_icurrentItem;

	/// <summary>
	/// Either "Gift" or "Coin", set by RandomRewards and read by GetRewardAfterVideo to choose how
	/// the reward is granted.
	/// </summary>
	private string m_sgiftType;

	private float m_scaleFact = 1f;

	/// <summary>
	/// Coin amount rolled for the current reward and added to PF.Coin when it is claimed.
	/// </summary>
	private int m_iRewardCoins;

	private void Start()
	{
		// PlayerPrefs.GetInt returns 0 for a missing key, so this block runs once per install. It
		// zeroes the trailer count and stores the reference time that the countdown uses to detect
		// a new day.
		if (PlayerPrefs.GetInt("OnFirstLaunch") == 0)
		{
			PlayerPrefs.SetInt("OnFirstLaunch", 1);
			PlayerPrefs.SetInt("TrailerCount", 0);
			PlayerPrefs.SetString("DAYONE", DateTime.Now.ToString());
		}
	}

	private void Awake()
	{
		// Awake runs before OnEnable, so the tint is cached before ResetPopUpScreen restores it.
		g_PopUpBg_ActualColor = g_PopUpBg.GetComponent<GUITexture>().color;
		// Aspect ratios near 16:9 (1.7 to 1.8) get fixed, smaller scales for the close and done
		// buttons.
		if (Camera.main.aspect >= 1.7f && Camera.main.aspect <= 1.8f)
		{
			g_CloseBtn.transform.localScale = new Vector3(0.1f, 0.19f);
			g_donebtn.transform.localScale = new Vector3(0.09f, 0.15f);
		}
	}

	private void OnEnable()
	{
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);
		print("video is available------$$$$$$$$");
		ResetPopUpScreen();
		_BeforeVideoScreen.SetActive(true);
		ChangeText();
		g_CloseBtn.SetActive(true);
		RandomRewards();
		_WatchMan = GameObject.Find("WatchMan");
		g_Popup_IsTouchEnabledFlag = true;
		ChangeText();
		// While the four-video limit is active, the cooldown screen replaces the pre-video screen
		// and the countdown resumes from the remaining time and timestamp saved earlier.
		if (PlayerPrefs.GetInt("StopVideoAds") == 1)
		{
			ShowAfterAllFourVideos();
			_WatchMan.GetComponent<VideoCallTimeManagerScr>().ResumeTimer();
		}
	}

	private void ShowAfterAllFourVideos()
	{
		_BeforeVideoScreen.SetActive(false);
		_AfterAllFourVideos.SetActive(true);
		ChangeText();
	}

	/// <summary>
	/// Rolls the reward shown on the claim button. Random.Range(10, 50) with ints excludes the
	/// upper bound, so the coin reward is 10 to 49. A gift always shows a count of 1.
	/// </summary>
	private void RandomRewards()
	{
		int trailerCount = PlayerPrefs.GetInt("TrailerCount");
		if (trailerCount != 0)
		{
			Texture2D rewardTexture = ShowRewardToCollect();
			_ClaimReward.GetComponent<GUITexture>().texture = rewardTexture;
			g_count.GetComponent<GUIText>().text = string.Empty + 1 + " ";
			m_sgiftType = "Gift";
		}
		else
		{
			_ClaimReward.SetActive(true);
			int coins = UnityEngine.Random.Range(10, 50);
			_ClaimReward.GetComponent<GUITexture>().texture = Resources.Load<Texture2D>("coin");
			print("texture is " + Resources.Load<Texture2D>("coin"));
			g_count.GetComponent<GUIText>().text = string.Empty + coins + " ";
			m_iRewardCoins = coins;
			m_sgiftType = "Coin";
		}
	}

	private void Update()
	{
		// Input.GetKey reports a held key, so the m_bStopUpdate guard, set true at once, keeps
		// these steps from repeating every frame. They mirror ActionAfterVideoCompletion.
		if (Input.GetKey(KeyCode.Escape) && !m_bStopUpdate)
		{
			g_PopUpBg.transform.localPosition = new Vector3(0.5f, 0.52f, 25.1f);
			m_bStopUpdate = true;
			_BeforeVideoScreen.SetActive(false);
			_ClaimRewardScreen.SetActive(true);
			ChangeText();
			StartCoroutine(ScreenCloseAnimation(0f));
		}
	}

	public override void OnSelectedEvent(GUIItem item)
	{
		// The button sound plays even when the touch gate rejects the tap.
		SoundManagerCs.Instance.PlayButtonSound(1);
		if (!g_Popup_IsTouchEnabledFlag)
		{
			return;
		}
		if (item.name == "WatchVideoBtn")
		{
			_BeforeVideoScreen.SetActive(false);
			m_bStopUpdate = false;
			StartCoroutine(ScreenOpenAnimation(0f));
			// Taps stay blocked until ScreenCloseAnimation finishes after the claim screen opens.
			g_Popup_IsTouchEnabledFlag = false;
			StartCoroutine(StartAdsAfterScreenAnimation());
		}
		else if (item.name == "CloseBtn")
		{
			// Unity's Destroy takes effect at the end of the frame, so the lines below still run:
			// they restore the main menu, save the countdown state and bring banner ads back.
			Destroy(gameObject);
			m_bStopUpdate = false;
			RewardsActualPositions();
			GameObject mainMenu = GameObject.Find("MainMenuScreen");
			mainMenu.GetComponent<MainMenuScript>().makeTouchEnable();
			mainMenu.GetComponent<MainMenuScript>().checkVideoTrailorAvailability();
			_WatchMan.GetComponent<VideoCallTimeManagerScr>().SetDataBeforeQuit();
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Bottom_Ads, string.Empty, null);
		}
		else if (item.name == "ClaimReward")
		{
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Bottom_Ads, string.Empty, null);
			// The count rises before RandomRewards runs below, so once any reward has been claimed
			// every later roll takes the gift branch.
			PlayerPrefs.SetInt("TrailerCount", PlayerPrefs.GetInt("TrailerCount") + 1);
			_ClaimReward.SetActive(false);
			_ClaimRewardScreen.SetActive(false);
			_BeforeVideoScreen.SetActive(true);
			ChangeText();
			RewardsActualPositions();
			GetRewardAfterVideo();
			RandomRewards();
			// Example: the 4th, 8th and 12th claims leave a count divisible by 4 and switch to the
			// cooldown screen.
			if (PlayerPrefs.GetInt("TrailerCount") % 4 == 0)
			{
				ShowAfterAllFourVideos();
				_WatchMan.GetComponent<VideoCallTimeManagerScr>().StartCountDown();
			}
		}
		else if (item.name == "AskFriendsButton")
		{
			// The answer arrives in ReceiverADs. "true" returns to the pre-video screen, and any
			// other result shows the ask-friends screen.
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.AskFriends, "1", ReceiverADs);
		}
	}

	/// <summary>
	/// Grants the claimed reward. A gift adds one to the item's entry in a comma-separated refill
	/// list; for example, item 2 turns "0,2,5" into "0,3,5". A coin reward adds to the balance and
	/// refreshes the main menu's coin display.
	/// </summary>
	private void GetRewardAfterVideo()
	{
		if (m_sgiftType == "Gift")
		{
			string[] refillKeys = new string[5]
			{
				PF.HairRefill,
				PF.ApparelRefill,
				PF.EyeShadowRefill,
				PF.LipRefill,
				PF.AccessoryRefill
			};
			string refillKey = refillKeys[m_iCurrentCategory];
			string refillData = PlayerPrefs.GetString(refillKey);
			string[] counts = refillData.Split(',');
			counts[m_icurrentItem - 1] = string.Empty + (int.Parse(counts[m_icurrentItem - 1]) + 1);
			// Starting from null works because string concatenation treats null as empty, and the
			// first element gets no leading comma.
			string newData = null;
			for (int i = 0; i < counts.Length; i++)
			{
				newData = newData + (i == 0 ? string.Empty : ",") + counts[i];
			}
			PlayerPrefs.SetString(refillKey, newData);
		}
		else
		{
			PlayerPrefs.SetInt(PF.Coin, PlayerPrefs.GetInt(PF.Coin) + m_iRewardCoins);
			GameObject mainMenu = GameObject.Find("MainMenuScreen");
			mainMenu.GetComponent<MainMenuScript>().SetCoin();
		}
	}

	/// <summary>
	/// Callback for ExternalInterfaceHandler requests. Only the exact string "true" counts as
	/// success; any other result takes the failure branches.
	/// </summary>
	private void ReceiverADs(eEXTERNAL_REQ_TYPE eRequestType, string strRequestedData, string result)
	{
		print("eRequestType--->" + eRequestType + "___strRequestedData--->" + strRequestedData + "___result--->" + result);
		if (result == "true")
		{
			if (eRequestType == eEXTERNAL_REQ_TYPE.CheckVideoBeforeShowing)
			{
				print("video is available------$$$$$$$$");
				ResetPopUpScreen();
				_BeforeVideoScreen.SetActive(true);
				ChangeText();
				g_CloseBtn.SetActive(true);
				RandomRewards();
			}
			else if (eRequestType == eEXTERNAL_REQ_TYPE.AskFriends)
			{
				print("lnside friend request true");
				_AskFriendsScreen.SetActive(false);
				_BeforeVideoScreen.SetActive(true);
				ChangeText();
			}
		}
		else if (eRequestType == eEXTERNAL_REQ_TYPE.CheckVideoBeforeShowing)
		{
			print("video is not  available------$$$$$$$$");
			_VideoNotAvailable.SetActive(true);
			ChangeText();
		}
		else if (eRequestType == eEXTERNAL_REQ_TYPE.AskFriends)
		{
			_AskFriendsScreen.SetActive(true);
			_BeforeVideoScreen.SetActive(false);
			ChangeText();
			print("lnside friend request false");
		}
	}

	private void Receiver2(eEXTERNAL_REQ_TYPE eRequestType, string strRequestedData, string result)
	{
		// Only a successful ShowVideoAdds reply opens the claim flow.
		if (result == "true" && eRequestType == eEXTERNAL_REQ_TYPE.ShowVideoAdds)
		{
			print("Video Ads Closed");
			ActionAfterVideoCompletion();
		}
	}

	/// <summary>
	/// Grows the background at 2 units per second until its X scale reaches half the orthographic
	/// view width, drifting it down each frame. After 1.1 s its alpha fades at 5 per second. Both
	/// side panels widen at 260 px/s in opposite directions. Example: orthographic size 5 at
	/// 1920x1080 gives a width of about 17.78, so the loop stops near scale 8.89, roughly 3.9 s
	/// from scale 1.
	/// </summary>
	private IEnumerator ScreenOpenAnimation(float l_delay)
	{
		float screenHeight = Camera.main.orthographicSize * 2f;
		float screenWidth = screenHeight * Screen.width / Screen.height;
		float l_LeftScreenSlide = 0f;
		float l_RightScreenSlide = 0f;
		float l_FadeInTime = Time.time + 1.1f;
		yield return new WaitForSeconds(l_delay);
		while (g_PopUpBg.transform.localScale.x < screenWidth / 2f)
		{
			g_PopUpBg.transform.localScale += new Vector3(2f, 2f, 0f) * Time.deltaTime;
			g_PopUpBg.transform.localPosition += new Vector3(0f, -0.0062f, 0f);
			if (Time.time > l_FadeInTime)
			{
				g_PopUpBg.GetComponent<GUITexture>().color -= new Color(0f, 0f, 0f, 5f * Time.deltaTime);
			}
			g_LeftScreen.pixelInset = new Rect(0f, 0f, l_LeftScreenSlide, 0f);
			g_RightScreen.pixelInset = new Rect(0f, 0f, l_RightScreenSlide, 0f);
			l_LeftScreenSlide -= 260f * Time.deltaTime;
			l_RightScreenSlide += 260f * Time.deltaTime;
			yield return null;
		}
	}

	private IEnumerator StartAdsAfterScreenAnimation()
	{
		// No callback is passed, so the claim screen opens after the fixed 4.25 s wait whatever
		// the ad reports.
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads, string.Empty, null);
		yield return new WaitForSeconds(4.25f);
		ActionAfterVideoCompletion();
	}

	public void ActionAfterVideoCompletion()
	{
		// Moves the background back to the fixed position that the opening animation drifted it
		// away from.
		g_PopUpBg.transform.localPosition = new Vector3(0.5f, 0.52f, 25.1f);
		m_bStopUpdate = true;
		_BeforeVideoScreen.SetActive(false);
		_ClaimRewardScreen.SetActive(true);
		ChangeText();
		StartCoroutine(ScreenCloseAnimation(0f));
	}

	/// <summary>
	/// Resets the background. Sets the panels to -119 and +119 px and closes them at 250 px/s until
	/// the left width passes zero, about 0.48 s. Touches are blocked for that time.
	/// </summary>
	private IEnumerator ScreenCloseAnimation(float l_delay)
	{
		g_PopUpBg.transform.localScale = Vector3.one;
		g_PopUpBg.GetComponent<GUITexture>().color = g_PopUpBg_ActualColor;
		g_LeftScreen.pixelInset = new Rect(0f, 0f, -119f, 0f);
		g_RightScreen.pixelInset = new Rect(0f, 0f, 119f, 0f);
		float l_LeftScreenSlide = g_LeftScreen.pixelInset.width;
		float l_RightScreenSlide = g_RightScreen.pixelInset.width;
		g_Popup_IsTouchEnabledFlag = false;
		yield return new WaitForSeconds(l_delay);
		while (l_LeftScreenSlide <= 0f)
		{
			l_LeftScreenSlide += 250f * Time.deltaTime;
			l_RightScreenSlide -= 250f * Time.deltaTime;
			g_LeftScreen.pixelInset = new Rect(0f, 0f, l_LeftScreenSlide, 0f);
			g_RightScreen.pixelInset = new Rect(0f, 0f, l_RightScreenSlide, 0f);
			yield return new WaitForSeconds(0f);
		}
		g_Popup_IsTouchEnabledFlag = true;
	}

	private void GetOneFromTwoRewards()
	{
		// Random.Range(0, 2) yields 0 or 1, so each reward texture has equal odds.
		int choice = UnityEngine.Random.Range(0, 2);
		if (choice == 0)
		{
			_ClaimReward.guiTexture.texture = _Reward1.guiTexture.texture;
			PlayerPrefs.SetInt(menuitemstring1, PlayerPrefs.GetInt(menuitemstring1) - 1);
		}
		else
		{
			_ClaimReward.guiTexture.texture = _Reward2.guiTexture.texture;
			PlayerPrefs.SetInt(menuitemstring2, PlayerPrefs.GetInt(menuitemstring2) - 1);
		}
		_ClaimReward.SetActive(true);
	}

	private void RewardsActualPositions()
	{
		_Reward1.transform.localPosition = new Vector3(-0.26f, -0.02f, 28f);
		_Reward2.transform.localPosition = new Vector3(0.26f, -0.02f, 28f);
	}

	/// <summary>
	/// VideoCallTimeManagerScr calls this when the cooldown ends to return the popup to its
	/// pre-video state. TrailerCount is not reset, so the cycle of four continues from the stored
	/// count.
	/// </summary>
	public void RestartTheTrailerFromBeg()
	{
		_AfterAllFourVideos.SetActive(false);
		m_bStopUpdate = true;
		ResetPopUpScreen();
		_BeforeVideoScreen.SetActive(true);
		ChangeText();
		g_CloseBtn.SetActive(true);
		RandomRewards();
	}

	/// <summary>
	/// Rolls a category among those unlocked at the player's level. It then rolls an item and loads
	/// its texture from Resources as "&lt;folder&gt;/&lt;item&gt;". The int Random.Range excludes
	/// its upper bound, so items run from 1 to itemCount minus 1. If no branch matches, it returns
	/// null and the stored item is 0.
	/// </summary>
	public Texture2D ShowRewardToCollect()
	{
		Texture2D result = null;
		int unlockedCategories = GetUnlockedCategories();
		int category = UnityEngine.Random.Range(0, unlockedCategories);
		m_iCurrentCategory = category;
		int item = 0;
		_ClaimReward.SetActive(true);
		print("category--->  " + category);
		if (category == 0)
		{
			int itemCount = GetComponent<ItemManagerScript>().UnlockedItemAtLevel(Category.Hair);
			item = UnityEngine.Random.Range(1, itemCount);
			string path = "Hair/" + item;
			print("the hair path is " + path);
			result = (Resources.Load(path) as Texture2D);
		}
		else if (category == 1)
		{
			int itemCount = GetComponent<ItemManagerScript>().UnlockedItemAtLevel(Category.Apparel);
			item = UnityEngine.Random.Range(1, itemCount);
			string path = "Apparel/" + item;
			result = (Resources.Load(path) as Texture2D);
		}
		else if (category == 2)
		{
			int itemCount = GetComponent<ItemManagerScript>().UnlockedItemAtLevel(Category.EyeShadow);
			item = UnityEngine.Random.Range(1, itemCount);
			string path = "EyeShadow/" + item;
			result = (Resources.Load(path) as Texture2D);
		}
		else if (category == 3)
		{
			int itemCount = GetComponent<ItemManagerScript>().UnlockedItemAtLevel(Category.Lip);
			item = UnityEngine.Random.Range(1, itemCount);
			string path = "Lip/" + item;
			result = (Resources.Load(path) as Texture2D);
		}
		else if (category == 4)
		{
			int itemCount = GetComponent<ItemManagerScript>().UnlockedItemAtLevel(Category.Accessory);
			item = UnityEngine.Random.Range(1, itemCount);
			string path = "Accessories/" + item;
			result = (Resources.Load(path) as Texture2D);
		}
		m_icurrentItem = item;
		return result;
	}

	/// <summary>
	/// Maps player level to the number of reward categories: levels below 2 give 2, 2 to 3 give 3,
	/// 4 to 5 give 4, and 6 or more give 5. Example: level 3 allows Hair, Apparel and EyeShadow.
	/// </summary>
	private int GetUnlockedCategories()
	{
		int result = 0;
		int level = PlayerPrefs.GetInt(PF.Level);
		if (level < 2)
		{
			result = 2;
		}
		else if (level < 4)
		{
			result = 3;
		}
		else if (level < 6)
		{
			result = 4;
		}
		else
		{
			result = 5;
		}
		return result;
	}

	/// <summary>
	/// Restores the background scale and tint and collapses both side panels to zero width.
	/// </summary>
	private void ResetPopUpScreen()
	{
		g_PopUpBg.transform.localScale = Vector3.one;
		g_PopUpBg.GetComponent<GUITexture>().color = g_PopUpBg_ActualColor;
		g_LeftScreen.pixelInset = new Rect(0f, 0f, 0f, 0f);
		g_RightScreen.pixelInset = new Rect(0f, 0f, 0f, 0f);
	}

	private IEnumerator ScaleAnimation()
	{
		// The step is computed from the first frame's delta and stays fixed for the whole
		// animation.
		float speed = 2.5f * Time.deltaTime;
		Vector3 originalScale = new Vector3(1f, m_scaleFact, transform.localScale.z);
		transform.localScale = new Vector3(0.1f, 0.1f, 1f);
		// Grows from 0.1 each frame until the X scale passes the target by at least one step, then
		// snaps to the target scale.
		while (transform.localScale.x - originalScale.x < speed)
		{
			Vector3 scale = gameObject.transform.localScale;
			gameObject.transform.localScale = new Vector3(scale.x + speed, scale.y + speed * 1.1f, 1f);
			yield return null;
		}
		transform.localScale = originalScale;
	}

	/// <summary>
	/// Builds a sequence on this object that scales obj to 80%, then 120%, then back, each over
	/// 0.08 s, and then calls CallBack. Every call adds five new components.
	/// </summary>
	public void LevelPageBtnAnimation(GameObject obj)
	{
		Vector3 localScale = obj.transform.localScale;
		float actionInterval = 0.08f;
		CScaleTo shrink = gameObject.AddComponent<CScaleTo>();
		shrink.actionWith(obj, new Vector3(localScale.x * 0.8f, localScale.y * 0.8f, localScale.z * 1f), actionInterval);
		CScaleTo grow = gameObject.AddComponent<CScaleTo>();
		grow.actionWith(obj, new Vector3(localScale.x * 1.2f, localScale.y * 1.2f, localScale.z * 1f), actionInterval);
		CScaleTo restore = gameObject.AddComponent<CScaleTo>();
		restore.actionWith(obj, new Vector3(localScale.x * 1f, localScale.y * 1f, localScale.z * 1f), actionInterval);
		CCallFuncWithObj callFunc = gameObject.AddComponent<CCallFuncWithObj>();
		callFunc.actionWithCallBack(CallBack, obj);
		CSequence sequence = gameObject.AddComponent<CSequence>();
		sequence.actionWithActions(new CAction[] { shrink, grow, restore, callFunc });
		sequence.runAction();
	}

	private void CallBack(GameObject obj)
	{
	}

	private void SetBtnScale()
	{
		// Aspect ratios outside the three ranges leave m_scaleFact at its current value, which
		// starts at 1.
		float aspect = (float)Screen.width / Screen.height;
		if (aspect > 1.7f && aspect < 1.8f)
		{
			m_scaleFact = 1.1f;
		}
		else if (aspect > 1.45f && aspect < 1.55f)
		{
			m_scaleFact = 1f;
		}
		else if (aspect > 1.3f && aspect < 1.4f)
		{
			m_scaleFact = 1f;
		}
	}

	/// <summary>
	/// Always sets the title. Then only the first active screen, checked in this order, gets its
	/// labels. The literal token "NEWLINE" in each localized string becomes a line break.
	/// </summary>
	private void ChangeText()
	{
		string titleText = GameString.Instance.GetString("VideoAds.TitleHead");
		titleText = titleText.Replace("NEWLINE", "\n");
		g_TitleHead.GetComponent<GUIText>().text = titleText;
		if (_BeforeVideoScreen.activeInHierarchy)
		{
			string watchTrailerText = GameString.Instance.GetString("VideoAds.WatchTrailerText");
			string rewardText = GameString.Instance.GetString("VideoAds.RewardText");
			string orText = GameString.Instance.GetString("VideoAds.OrText");
			watchTrailerText = watchTrailerText.Replace("NEWLINE", "\n");
			rewardText = rewardText.Replace("NEWLINE", "\n");
			orText = orText.Replace("NEWLINE", "\n");
			g_WatchTrailerText.GetComponent<GUIText>().text = watchTrailerText;
			g_RewardText.GetComponent<GUIText>().text = rewardText;
			g_OrText.GetComponent<GUIText>().text = orText;
		}
		else if (_ClaimRewardScreen.activeInHierarchy)
		{
			string claimRewardText = GameString.Instance.GetString("VideoAds.ClaimRewardText");
			string youGotText = GameString.Instance.GetString("VideoAds.YouGotText");
			string greatTimeText = GameString.Instance.GetString("VideoAds.GreatTimeText");
			string thanksText = GameString.Instance.GetString("VideoAds.ThanksText");
			claimRewardText = claimRewardText.Replace("NEWLINE", "\n");
			youGotText = youGotText.Replace("NEWLINE", "\n");
			greatTimeText = greatTimeText.Replace("NEWLINE", "\n");
			thanksText = thanksText.Replace("NEWLINE", "\n");
			g_ClaimRewardText.GetComponent<GUIText>().text = claimRewardText;
			g_YouGotText.GetComponent<GUIText>().text = youGotText;
			g_GreatTimeText.GetComponent<GUIText>().text = greatTimeText;
			g_ThanksText.GetComponent<GUIText>().text = thanksText;
		}
		else if (_AskFriendsScreen.activeInHierarchy)
		{
			string askGiftsText = GameString.Instance.GetString("VideoAds.AskGiftsFromFriendsText");
			string askFriendsText = GameString.Instance.GetString("VideoAds.AskFriendsForGiftText");
			askGiftsText = askGiftsText.Replace("NEWLINE", "\n");
			askFriendsText = askFriendsText.Replace("NEWLINE", "\n");
			g_AskGiftsFromFriendsText.GetComponent<GUIText>().text = askGiftsText;
			g_AskFriendsForGiftTex.GetComponent<GUIText>().text = askFriendsText;
		}
		else if (_AfterAllFourVideos.activeInHierarchy)
		{
			string afterFourVideosText = GameString.Instance.GetString("VideoAds.AfterFourVideos");
			afterFourVideosText = afterFourVideosText.Replace("NEWLINE", "\n");
			g_NextVideoTimerText.GetComponent<GUIText>().text = afterFourVideosText;
		}
		else if (_VideoNotAvailable.activeInHierarchy)
		{
			string nextTrailerText = GameString.Instance.GetString("VideoAds.NextTrailerText");
			nextTrailerText = nextTrailerText.Replace("NEWLINE", "\n");
			g_NextTrailerText.GetComponent<GUIText>().text = nextTrailerText;
		}
	}
}
