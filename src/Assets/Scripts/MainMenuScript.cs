/*
 * Drives the main menu. Awake measures the visible world area, and Start loads the chosen language
 * and runs a loading-bar coroutine. When the bar fills, the buttons are textured and laid out
 * against the screen edges, and first-launch defaults are written to PlayerPrefs. Taps are raycast
 * each frame and dispatched by the hit object's name, opening popups, ads, purchases or the order
 * screen. m_bPopUpActive gates all touch handling: it is set when a button fires and cleared by
 * popup callbacks, by branches that open nothing, or by the public touch-enable methods.
 */
using UnityEngine;
using System;
using System.Collections;

public class MainMenuScript : MonoBehaviour
{
	public GameObject _Bg;	
	public GameObject _Coin;
	public GameObject _Title;
	public GameObject _CoinPopUpPrefab;
	public GameObject _PlayRecardPopUpPrefab;
	public GameObject _CreditPopUpPrefab;
	public GameObject _SettingPopUpPrefab;
	public GameObject _OrderScreen;
	public GameObject LanguagePopupPrefab;
	public GameObject _videoadsGO;
	public GameObject videoadsbtn;
	public GameObject _LoadingText;
	public GameObject _GameTitle;
	public GameObject _LoadingObj;
	public GameObject _BarMask;
	public GameObject _MenuItems;
	/// <summary>
	/// Slots are addressed by index below: 0 sits beside the title, 2 is hidden when ads are
	/// removed, 3 sits beside the coin counter, 6 carries the Play label and tutorial arrow, and 7
	/// is placed only while ads are shown.
	/// </summary>
	public GameObject[] m_arrayMenuItems = new GameObject[8];
	/// <summary>
	/// Texture i is applied to menu item i, so both arrays must keep the same order and length.
	/// </summary>
	public Texture2D[] m_arrayTexture = new Texture2D[8];
	public TextMesh _TitleText;
	public TextMesh _PlayText;
	public TextMesh _MoreGamesText;
	public TextMesh _CoinText;
	public TextMesh _LevelText;
	/// <summary>
	/// World-space size of the camera view, computed in Awake and used to pin menu items to the
	/// screen edges.
	/// </summary>
	float m_fScreenWidth;
	float m_fScreenHeight;
	/// <summary>
	/// Button pressed at touch-down; it is compared by name while the finger moves and reused at
	/// release to restore its scale.
	/// </summary>
	GameObject _HittedObj = null;
	/// <summary>
	/// True only while the touch is still over the pressed button; a release fires the click only
	/// in that state.
	/// </summary>
	bool m_bBtnAnimEnable = false;
	/// <summary>
	/// While true, Update skips touch handling, so taps cannot reach the menu behind an open popup.
	/// </summary>
	bool m_bPopUpActive;
	Vector3 m_v3BtnOriginalScale;
	String mLanguage = "English"; 
	/// <summary>
	/// Empty during the first tutorial step. It is set to "PlayBtn" once that step is dismissed,
	/// which switches CallTutorial to the second step and HelpCallBack to pressing Play.
	/// </summary>
	string _sHelpID = string.Empty;
	
	public GameObject charctermanager;
	public int charcterIndex = 0;
		
	/// <summary>
	/// Runs before Start on first activation and again each time the object is re-enabled.
	/// SetMenuItemsPositionAndTexture also calls it directly after FirstLaunch, so the labels show
	/// the newly seeded values. Banner ads are requested only when no tutorial is running.
	/// </summary>
	void OnEnable ()
	{
		if(PlayerPrefs.GetInt("TutorialActive") == 0)
		{
			print("-------------------- In enable to show  banner ads-------------------");
			ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.Show_Banner_Bottom_Ads, string.Empty, null);
		}
		m_bPopUpActive = false;
		_CoinText.text = PlayerPrefs.GetInt (PF.Coin).ToString ();
		_TitleText.text = PlayerPrefs.GetString (PF.GameTitle);
		_LevelText.text = PlayerPrefs.GetInt (PF.Level).ToString ();
		if (PlayerPrefs.GetInt (PF.RemoveAds) == 1) 
		{
			// Hides item 2 and moves the video-ad button to a fixed spot, the same layout Receiver
			// applies right after a successful purchase.
			m_arrayMenuItems[2].SetActive(false);
			videoadsbtn.transform.localPosition = new Vector3(-5.662125f,1.65f, -0.1f);
		}
	}

	void Start () 
	{
		// An unset key returns an empty string, so a fresh install keeps the English default.
		String language = PlayerPrefs.GetString (PF.Language);
		if (language  != string.Empty) 
		{
				mLanguage = language ;
		}
		print ("mLanguage -> " + mLanguage);
		GameString.Instance.SetLanguage(mLanguage);
		GameString.Instance.LoadStrings ();
		_LoadingText.GetComponent<TextMesh>().text =GameString.Instance.GetString("MainMenu.Loading");
		// Must run before LoadingScreen lays out the menu, which multiplies each item's scale by
		// the stored factor.
		GetScalefacter ();
		_Bg.transform.localScale = new Vector3 (m_fScreenWidth, m_fScreenHeight, 1);		
        StartCoroutine (LoadingScreen ());
	}
	
	/// <summary>
	/// Stores a menu scale of 1.2 for aspect ratios between 1.7 and 1.8, and 1 for every other
	/// ratio. For example, 1920x1080 gives 1.78 and stores 1.2, while 1024x768 gives 1.33 and
	/// stores 1.
	/// </summary>
	void GetScalefacter ()
	{
		float ratio = (float)Screen.width / Screen.height;
		
		PlayerPrefs.SetFloat (PF.Scalefacter, 1);
		if (ratio > 1.7f && ratio < 1.8f)
		{
			PlayerPrefs.SetFloat (PF.Scalefacter, 1.2f);
		}
		else if (ratio > 1.45f && ratio < 1.55f)
		{
			PlayerPrefs.SetFloat(PF.Scalefacter,1);
		}
		else if(ratio > 1.3f && ratio < 1.4f)
		{
			PlayerPrefs.SetFloat(PF.Scalefacter,1);	
		}		
	}

	/// <summary>
	/// Called once from LoadingScreen after the bar fills. FirstLaunch must come first so that
	/// PlayerPrefs hold defaults before the labels, scale factor and music status are read here.
	/// </summary>
	void SetMenuItemsPositionAndTexture ()
	{
		_MenuItems.SetActive(true);	
		FirstLaunch();
		OnEnable();//to set coin and title of game	
		float Y = 0.75f;
		for(int i = 0;i < m_arrayMenuItems.Length; i++)
		{
			m_arrayMenuItems[i].renderer.material.mainTexture = m_arrayTexture[i];
			// The scale compounds with the current scale, so calling this method a second time
			// would enlarge the items again.
			m_arrayMenuItems[i].transform.localScale = m_arrayMenuItems[i].transform.localScale * PlayerPrefs.GetFloat(PF.Scalefacter);
			Vector3 scale = m_arrayMenuItems[i].transform.localScale;
		
			// Items 0 to 2 form a left column. Each item's left edge sits 0.5 inside the screen,
			// and rows step down by 1.25 from 0.75 below the top, so item 2 is centered at
			// height/2 - 3.25.
			if (i < 3)
			{
				m_arrayMenuItems[i].transform.localPosition = new Vector3(-m_fScreenWidth / 2 + scale.x / 2 + 0.5f ,m_fScreenHeight / 2 - Y - 1.25f * i , -0.1f);
			}
			else if (i == 7)
			{
				if (PlayerPrefs.GetInt (PF.RemoveAds) == 0)
				{
					// Item 7 joins the left column lower down: with i = 7 its y is height/2 - 0.1
					// - 4.55 = height/2 - 4.65.
					m_arrayMenuItems[7].transform.localPosition = new Vector3(-m_fScreenWidth / 2 + scale.x / 2 + 0.5f ,m_fScreenHeight / 2 - 0.1f - 0.65f * i , -0.1f);
				}
				else
				{
					videoadsbtn.transform.localPosition = new Vector3(-5.662125f ,1.65f , -0.1f);	
				}
			}
			else
			{
				// Items 3 to 6 form a right column stepping down by 1.25 from 0.75 below the top.
				// Item 6 uses an offset of 3 instead, giving height/2 - 3 - 3.75 = height/2 -
				// 6.75, which leaves a wider gap above it.
				if(i > 5)
				Y = 3;

				m_arrayMenuItems[i].transform.localPosition = new Vector3(m_fScreenWidth / 2 - scale.x / 2 - 0.5f ,m_fScreenHeight / 2 - Y - 1.25f * (i - 3) , -0.1f);
			}
		}

		Vector3 pos = m_arrayMenuItems[3].transform.localPosition;//Coin position is manual
		// The coin counter and title sit 0.75 inward from items 3 and 0, so they follow those
		// items wherever the layout places them.
		_Coin.transform.localPosition = new Vector3 (pos.x - 0.75f,pos.y, -0.1f);
		pos = m_arrayMenuItems[0].transform.localPosition;//Title position is manual
		_Title.transform.localPosition = new Vector3 (pos.x + 0.75f,pos.y, -0.1f);
		SoundManagerCs.Instance.SetMusicStatus(PlayerPrefs.GetInt(PF.MusicStatus));
	}

	void Awake()
	{
		Application.targetFrameRate = 60;
		// The full view height is twice the orthographic size, and the width follows the pixel
		// aspect; size 5 on 1920x1080 gives 10 by about 17.78. Both values are saved so other
		// scripts can read them.
		m_fScreenHeight = Camera.main.orthographicSize * 2.0f;		
		m_fScreenWidth = m_fScreenHeight * Screen.width / Screen.height;
		PlayerPrefs.SetFloat(PF.ScreenHeight, m_fScreenHeight);
		PlayerPrefs.SetFloat(PF.ScreenWidth, m_fScreenWidth);
	}
	
	IEnumerator LoadingScreen()
	{
		// The step is fixed from the first frame's delta time, so the bar advances a constant
		// amount per frame, about 0.033 at 60 fps.
		float loadingSpeed = Time.deltaTime * 2;
		Vector3 pos = _BarMask.transform.localPosition;
		// The mask moves right until its x passes 4 by one step, then is snapped back to exactly
		// 4.
		while(_BarMask.transform.localPosition.x - 4 < loadingSpeed)
		{
			_BarMask.transform.localPosition = new Vector3(_BarMask.transform.localPosition.x + loadingSpeed, pos.y, pos.z);
			yield return null;
		}
		_BarMask.transform.localPosition = new Vector3(4, pos.y, pos.z);
		yield return new WaitForSeconds(0.2f);
		_LoadingObj.SetActive(false);
		SetMenuItemsPositionAndTexture ();
		yield return new WaitForSeconds(0.2f);
		SetLanguageText ();
	}

	void SetLanguageText ()
	{
		m_arrayMenuItems [6].transform.GetChild (0).GetComponent<TextMesh> ().text = GameString.Instance.GetString ("MainMenu.Play");
		// A custom salon name is left as typed; only the default title is replaced by its
		// localized form.
		if(PlayerPrefs.GetString (PF.GameTitle) == "Fashion Salon")
		{
		_GameTitle.GetComponent<TextMesh>().text = GameString.Instance.GetString ("MainMenu.Name");
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(m_bPopUpActive == false)
		{
			HandleTouch();
		}	
	}	
		
	/// <summary>
	/// Tracks one press at a time on layer-0 objects tagged MainMenuItem. Touch-down shrinks the
	/// button to 95%. Moving onto a differently named object, or off all colliders, disarms it;
	/// moving back re-arms it. Release restores the scale and fires the click only if the button is
	/// still armed.
	/// </summary>
	void HandleTouch()
	{
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		
		if(Input.GetMouseButtonDown(0))
		{		
			if(Physics.Raycast(ray, out hit, Mathf.Infinity, 1 << 0))
			{			
				if(hit.collider.gameObject.tag == "MainMenuItem")
				{
					_HittedObj = hit.collider.gameObject;
					m_v3BtnOriginalScale = _HittedObj.transform.localScale;
					m_bBtnAnimEnable = true;	
					_HittedObj.transform.localScale = m_v3BtnOriginalScale * 0.95f;				
				}
			}					
		}
		else if(Input.GetMouseButton(0))
		{			
			if(Physics.Raycast(ray, out hit, Mathf.Infinity, 1 << 0))
			{
				GameObject hitObj = hit.collider.gameObject;	
				if(_HittedObj != null && _HittedObj.name != hitObj.name)//Different Obj
				{					
					m_bBtnAnimEnable = false;
				}
				else
				{					
					m_bBtnAnimEnable = true;
				}
				
			}
			else
			{				
				m_bBtnAnimEnable = false;
			}			
		}
		else if(Input.GetMouseButtonUp(0))
		{
			if(_HittedObj != null)
			{
				_HittedObj.transform.localScale = m_v3BtnOriginalScale;	
				if(m_bBtnAnimEnable)
				{
					m_bBtnAnimEnable = false;
					StartCoroutine(OnButtonClick(_HittedObj.name));
				}			
			}					
		}		
	}
	
	IEnumerator OnButtonClick(string btnName)
	{				
		// Blocks further taps at once, including during the 0.1 s delay. Popup branches pass
		// OnPopUpCallBack so that closing the popup clears the block; branches that open nothing
		// clear it themselves.
		m_bPopUpActive = true;		
		yield return new WaitForSeconds(0.1f);		
		if(btnName == "ShopBtn")
		{
			GameObject CoinPopUp = Instantiate(_CoinPopUpPrefab) as GameObject ;			
			CoinPopUp.GetComponent<CoinPurchasePopUpScript>().CallPopUp(OnPopUpCallBack);			
		}	
		
		else if(btnName == "StarBtn")
		{
			GameObject PlayRecardPopUp = Instantiate(_PlayRecardPopUpPrefab) as GameObject ;
			PlayRecardPopUp.GetComponent<GamePlayedRecordScript>().CallPopUp(OnPopUpCallBack);
		}
		
		else if(btnName == "CreditBtn")
		{
			GameObject CreditPopUp = Instantiate(_CreditPopUpPrefab) as GameObject ;
			CreditPopUp.GetComponent<InfoCreditPopUpScript>().CallPopUp(OnPopUpCallBack);
		}
		
		else if(btnName == "SettingBtn")
		{
			Debug.Log("Full Screen Ads");
			// A full-screen ad is requested every time Settings opens, before the popup is
			// created.
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads, string.Empty, null);
			GameObject SettingPopUp = Instantiate(_SettingPopUpPrefab) as GameObject ;
			SettingPopUp.GetComponent<SettingPopUpScript>().CallPopUp(OnPopUpCallBack);			
		}
		
		else if(btnName == "PlayBtn")
		{
			m_bPopUpActive = false;
			_OrderScreen.SetActive(true);
			_OrderScreen.GetComponent<OrderManagerScript>().OnOrderCompleted();
			
		}
		
		else if(btnName == "MoreGamesBtn")
		{
			
			m_bPopUpActive = false;
		}
		else if(btnName == "RemoveAdsBtn")
		{
			
			m_bPopUpActive = false;
			// Requests the non-consumable purchase with id "1"; the outcome arrives in Receiver.
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "1", Receiver);
			
		}
		
		else if(btnName == "LeaderBoardBtn")
		{			
			m_bPopUpActive = false;
			GameCentreHandler.Instance.SendGCRequest(eGAMECENTER_REQ_TYPE.show_LeaderBoard,1,null,0);			
		}
		else if(btnName == "VideoAds")
		{
			GameObject _popup = Instantiate(_videoadsGO) as GameObject;
			// The popup scales up from zero over 0.65 s after a 0.1 s delay, with an overshooting
			// ease. No callback is passed, so touch stays blocked until makeTouchEnable or
			// SetTouchActive is called.
			iTween.ScaleFrom(_popup, iTween.Hash("x", 0, "y", 0,"time",.65f,"delay", .1f,"easetype", iTween.EaseType.easeOutBack));
		}
	}
	
	/// <summary>
	/// Reads the purchase reply as a string. "true" saves RemoveAds and applies the ad-free layout
	/// at once, "false" shows a full-screen ad, and any other value changes nothing.
	/// </summary>
	void Receiver(eEXTERNAL_REQ_TYPE eRequestType, string strRequestedData, string result)
	{	
		if(result == "true")
		{
			PlayerPrefs.SetInt (PF.RemoveAds, 1);
			m_arrayMenuItems[2].SetActive(false);
			videoadsbtn.transform.localPosition = new Vector3(-5.662125f,1.65f, -0.1f);

			
		}
		if(result == "false")
		{
			ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads, string.Empty, null);
		}
	}

	

	/// <summary>
	/// Passed to the coin, record, credit and settings popups. It re-enables touch and refreshes
	/// the title, which the settings popup can rename.
	/// </summary>
	void OnPopUpCallBack()
	{
		m_bPopUpActive = false;
		_TitleText.text = PlayerPrefs.GetString (PF.GameTitle);
	}
	
	/// <summary>
	/// Keyed on an int that reads 0 until first set, so the defaults below are written once. That
	/// first run also opens the language picker and hides the banner. Later runs with the tutorial
	/// still active hide the banner and start the tutorial.
	/// </summary>
	void FirstLaunch()
	{
		if (PlayerPrefs.GetInt("firstLaunch") == 0)
		{		
			PlayerPrefs.SetInt("firstLaunch", 1);
			PlayerPrefs.SetInt (PF.Coin, 0);
			PlayerPrefs.SetInt (PF.Star, 0);
			PlayerPrefs.SetInt (PF.Level, 1);
			PlayerPrefs.SetInt (PF.IsLevelCompleted, 1);
			PlayerPrefs.SetInt (PF.SoundStatus, 1);
			PlayerPrefs.SetInt (PF.MusicStatus, 1);
			PlayerPrefs.SetInt (PF.FBStatus, 0);		
			PlayerPrefs.SetInt (PF.RemoveAds, 0);
			// Each refill string holds 12 comma-separated counts, all starting at 5.
			PlayerPrefs.SetString (PF.HairRefill, "5,5,5,5,5,5,5,5,5,5,5,5");
			PlayerPrefs.SetString (PF.ApparelRefill, "5,5,5,5,5,5,5,5,5,5,5,5");
			PlayerPrefs.SetString (PF.EyeShadowRefill, "5,5,5,5,5,5,5,5,5,5,5,5");
			PlayerPrefs.SetString (PF.LipRefill, "5,5,5,5,5,5,5,5,5,5,5,5");
			PlayerPrefs.SetString (PF.AccessoryRefill, "5,5,5,5,5,5,5,5,5,5,5,5");

			// Order slots are numbered 1 through 6.
			for (int i = 1; i < 7; i++) 
			{
				PlayerPrefs.SetString (PF.DataOfOrder + i, null);
				PlayerPrefs.SetInt (PF.CoinOfOrder + i, 0);
				PlayerPrefs.SetInt (PF.RemainTimeFor + i, 0);
			}
			
			PlayerPrefs.SetInt (PF.Day, DateTime.Now.Day);
			PlayerPrefs.SetInt (PF.Month, DateTime.Now.Month);
			PlayerPrefs.SetInt (PF.Year, DateTime.Now.Year);
			// Stored in the local culture's DateTime text format, the same format SoundManagerCs
			// uses when it saves the quit time.
			PlayerPrefs.SetString (PF.QuitTime, DateTime.Now.ToString ());
			PlayerPrefs.SetString (PF.GameTitle, "Fashion Salon");
			
			//Add Language
			PlayerPrefs.SetInt (PF.LanguageIndex, 0);
			PlayerPrefs.SetString (PF.Language, "English");
			PlayerPrefs.SetFloat (PF.Scalefacter, 1);
			
			//Tutorial Popup Call
			PlayerPrefs.SetInt("TutorialLoop",0);
			PlayerPrefs.SetInt("TutorialActive",1);
			
			GameObject LanguagePopUp = Instantiate(LanguagePopupPrefab) as GameObject ;
			LanguagePopUp.GetComponent<LanguageSelectPopupScript>().CallPopUp(null);
			
			ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);
		}
		else if(PlayerPrefs.GetInt("TutorialActive") == 1)
		{
			ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);
			StartCoroutine(CallTutorial());
		}
	}
	
	/// <summary>
	/// The first step shows Tutorial.Msg1 with no target. Once _sHelpID is set, the second step
	/// points at item 6 and its label with Tutorial.Msg2. The literal NEWLINE in both strings
	/// becomes a line break.
	/// </summary>
	public IEnumerator CallTutorial ()
	{
		print("form language");
		yield return new WaitForSeconds(0.1f);
		
		string msg = GameString.Instance.GetString("Tutorial.Msg1").Replace("NEWLINE", "\n");
		if(_sHelpID == string.Empty)
		{
			HelpManager.sharedManager.showInstructionWithArrow(msg, instructionDirection.Left, null, null, HelpCallBack);
		}
		else
		{
			
			GameObject childObj = m_arrayMenuItems[6].transform.GetChild(0).gameObject;

			 msg = GameString.Instance.GetString("Tutorial.Msg2");
			  msg = msg.Replace("NEWLINE", "\n");
			HelpManager.sharedManager.showInstructionWithArrow(msg, instructionDirection.Left, m_arrayMenuItems[6] , childObj,  HelpCallBack);
		}
	}
	/// <summary>
	/// Called when a tutorial message is dismissed. The first time, it advances to the second step;
	/// the second time, it runs the Play button's click as if it had been tapped.
	/// </summary>
	public void HelpCallBack()
	{
		if(_sHelpID == string.Empty)
		{
			_sHelpID = "PlayBtn";
			StartCoroutine(CallTutorial());
		}
		else
		{
			StartCoroutine(OnButtonClick(_sHelpID));
		}
	}
	
	/// <summary>
	/// Lets other scripts refresh the coin label after changing the stored balance.
	/// </summary>
	public void SetCoin()
	{
		_CoinText.text = PlayerPrefs.GetInt(PF.Coin).ToString();
	}
	/// <summary>
	/// Public ways to clear the touch block, which the VideoAds branch leaves set.
	/// </summary>
	public void makeTouchEnable()
	{
		m_bPopUpActive = false;
	}
	
	public void SetTouchActive ()
	{
		m_bPopUpActive = false;
	}
	/// <summary>
	/// While StopVideoAds is 0, the video-ad button pulses to 1.1 times its size and back every 0.2
	/// s; otherwise its tweens are stopped.
	/// </summary>
	public void checkVideoTrailorAvailability ()
	{

		if (PlayerPrefs.GetInt ("StopVideoAds") == 0)
			iTween.ScaleBy (videoadsbtn, iTween.Hash ("x", 1.1, "y", 1.1, "loopType", iTween.LoopType.pingPong, "time", .2f));
		else
			iTween.Stop(videoadsbtn);
	}
}
