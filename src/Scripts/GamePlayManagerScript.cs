/*
 * Runs the character-decorating screen. PlayGameWithCharacter places a new character to decorate
 * beside a reference character, and taps on objects tagged GamePlayItem become button names that
 * OnButtonClick handles. Each applied texture is scored by comparing the decorated part's tag with
 * the reference part's tag. After DoneBtn, all five categories are rescored and the stars and
 * coins animated, then OnStarCoinAnimCompletion saves totals to PlayerPrefs, levels up or marks
 * the order completed, and opens the order screen. The shared m_bPopUpActive flag blocks all touch
 * input while a popup or a click delay runs. PF and Category hold key and category strings,
 * HairScript loads and places hair textures by id, and ItemManagerScript fills the scroller with
 * items whose unlock count depends on level and whose remaining uses are stored per category as a
 * comma-separated string.
 */
using UnityEngine;
using System.Collections;


public class GamePlayManagerScript : MonoBehaviour {

	/// <summary>
	/// Index order matters: item 0 is laid out on the left and items 1–3 on the right. Item 1
	/// anchors the coin display, item 0 anchors the title, and item 2 is activated by
	/// ChangeTextureOfCharacter. m_arrayTexture is read at the same indexes, so it must be at least
	/// as long.
	/// </summary>
	public GameObject[] m_arrayMenuItems = new GameObject[4];
	public Texture2D[] m_arrayTexture = new Texture2D[4];

	public GameObject	_MainMenuScreen;
	public GameObject	_OrderScreen;
	public GameObject 	_ScrollerManager;
	public GameObject	_StarRatePrefab;
	public GameObject	_CoinPopUpPrefab;
	public GameObject 	_PlayRecardPopUpPrefab;
	public GameObject	_LevelUpPopUpPrefab;

	public GameObject	_PopUpBtn;

	public GameObject	_Coin;
	public GameObject	_Title;

	/// <summary>
	/// Button pressed in the current touch. It is not cleared on release, only replaced by the next
	/// press on a GamePlayItem.
	/// </summary>
	GameObject	_HittedObj;
	GameObject 	_CharacterToDecorate;
	GameObject	_ReferenceCharacter;
	GameObject	_StarRateObj;

	public TextMesh	_TitleText;
	public TextMesh _CoinText;
	public TextMesh	_LevelText;

	/// <summary>
	/// Scale saved at press so that release can undo the 95% shrink.
	/// </summary>
	Vector3	m_v3BtnOriginalScale;

	int		m_iOrderId;
	int		m_iCoin;
	/// <summary>
	/// m_iStar and m_iCoin add up across RateToDecoration calls, and DoneBtn zeroes them before the
	/// final pass. m_iStarOfCategory holds only the latest single score, 5 or 3.
	/// </summary>
	int		m_iStar;
	int		m_iStarOfCategory;
	/// <summary>
	/// Raised once per DoneBtn and reset to 0 when it reaches 10 in OnStarCoinAnimCompletion.
	/// </summary>
	int 	m_iAdsCounter;

	float 	m_fScreenWidth;
	float	m_fScreenHeight;
	
	/// <summary>
	/// Armed on press and disarmed while the pointer is off the pressed button. Release fires a
	/// click only while it is armed.
	/// </summary>
	bool	m_bBtnAnimEnable;
	/// <summary>
	/// While true, Update skips touch handling. OnButtonClick and SetTouchStatus(true) set it, and
	/// OnEnable, OnPopUpCallBack and several button branches clear it.
	/// </summary>
	bool	m_bPopUpActive;

	/// <summary>
	/// Current tutorial step, advanced by PopUpCallBack from PopUpBtn to HairBtn to DoneBtn.
	/// </summary>
	string BtnName;
	string categoryname;
	int textureid;

	/// <summary>
	/// Start runs once, so the scale multiplication in SetMenuItemsPositionAndTexture is applied
	/// only once per item.
	/// </summary>
	void Start () 
	{
		SetMenuItemsPositionAndTexture ();
	}

	/// <summary>
	/// PlayGameWithCharacter also calls this directly. Each new order therefore reopens touch,
	/// reloads the labels from PlayerPrefs and, in tutorial mode, restarts the tutorial at the
	/// PopUpBtn step.
	/// </summary>
	void OnEnable()
	{

		m_bPopUpActive = false;
		_CoinText.text = PlayerPrefs.GetInt (PF.Coin).ToString ();
		_LevelText.text = PlayerPrefs.GetInt (PF.Level).ToString ();
		_TitleText.text = PlayerPrefs.GetString (PF.GameTitle);
		if(PlayerPrefs.GetInt("TutorialActive")==1)
		{

			BtnName = "PopUpBtn";

			StartCoroutine(CallBackFromScrollPopUpInTutorialMode());
		}
	}

	IEnumerator CallBackFromScrollPopUpInTutorialMode()
	{
		yield return new WaitForSeconds(0.1f);
		string instructionMsg = string.Empty;
		if(BtnName=="PopUpBtn")
		{
			instructionMsg = GameString.Instance.GetString("Tutorial.Msg4");
			// NEWLINE markers in the localized text become real line breaks.
			instructionMsg = instructionMsg.Replace("NEWLINE","\n");
		// PopUpCallBack is passed as the callback, so acknowledging this instruction clicks the
		// current tutorial button.
		HelpManager.sharedManager.showInstructionWithArrow(instructionMsg,instructionDirection.Right,_PopUpBtn,null,PopUpCallBack);

		}
	
	}

	void PopUpCallBack()
	{
		// The coroutine receives BtnName before it is advanced below, so it clicks the current
		// step. The step then moves on and the scroller runs its own tutorial part. Nothing
		// follows the DoneBtn step.
		StartCoroutine(OnButtonClick(BtnName));
		if(BtnName=="PopUpBtn")
		{
			BtnName ="HairBtn";
			_ScrollerManager.GetComponent<ScrollPopUpManagerScript>().PlayTutorial();

		}

		else if(BtnName=="HairBtn")
		{
			BtnName="DoneBtn";
			_ScrollerManager.GetComponent<ScrollPopUpManagerScript>().PlayTutorial();


			
		}
		else if(BtnName=="DoneBtn")
		{
		}
	}




	/// <summary>
	/// Given to the coin and play-record popups, so closing them reopens touch input.
	/// </summary>
	void OnPopUpCallBack()
	{
		m_bPopUpActive = false;
	}

	

	//*** Setting position and texture of main menu items
	void SetMenuItemsPositionAndTexture()
	{
		// Item 0 is inset from the left edge and items 1–3 from the right, each by half its width
		// plus 0.5. fYOffset stays 0.75 for items 0 and 1, then becomes 7 and 6.9. With a screen
		// height of 10, items 0 to 3 get y = 4.25, 4.25, -3.25 and -4.4. The width and height
		// fields are filled from PlayerPrefs by PlayGameWithCharacter.
		float fYOffset = 0.75f;

		for (int i=0; i<m_arrayMenuItems.Length; i++) 
		{
			m_arrayMenuItems[i].renderer.material.mainTexture = m_arrayTexture[i];
			// Multiplies the current scale, so a second run would compound the factor.
			m_arrayMenuItems[i].transform.localScale = m_arrayMenuItems[i].transform.localScale*PlayerPrefs.GetFloat(PF.Scalefacter);
			Vector3 v3LocalScale = m_arrayMenuItems[i].transform.localScale;

			if(i<1)
			{
				m_arrayMenuItems[i].transform.localPosition = new Vector3(-m_fScreenWidth/2+(v3LocalScale.x)/2+(0.5f),
				                                                          m_fScreenHeight/2-fYOffset-(i*1.25f),
				                                                          -0.1f);
			}
			else
			{
				if(i==2)
					fYOffset = 7f;
				else if(i==3)
					fYOffset = 6.9f;
				m_arrayMenuItems[i].transform.localPosition = new Vector3(m_fScreenWidth/2-(v3LocalScale.x)/2-(0.5f),
				                                                          m_fScreenHeight/2-fYOffset-((i-1)*1.25f),
				                                                          -0.1f);
			}
		}

		// The coin display sits 0.75 left of item 1 and the title 0.75 right of item 0, so at
		// least two menu items are required.
		Vector3 v3Position = m_arrayMenuItems[1].transform.localPosition;
		_Coin.transform.localPosition = new Vector3 (v3Position.x - 0.75f, v3Position.y, -0.1f);
		
		v3Position = m_arrayMenuItems[0].transform.localPosition;
		_Title.transform.localPosition = new Vector3 (v3Position.x + 0.75f, v3Position.y, -0.1f);
	}


//*** Playing game with selected character ***

	public void PlayGameWithCharacter(int characterId, GameObject referenceCharacter)
	{
		// The screen size is read first because the layout and placement below depend on it.
		m_fScreenWidth = PlayerPrefs.GetFloat(PF.ScreenWidth);
		m_fScreenHeight = PlayerPrefs.GetFloat(PF.ScreenHeight);

		SetTouchStatusBtns (true);

		// Called by hand to reset touch, labels and tutorial state for the new order.
		OnEnable ();

		// The reference character's tag must be an integer order id, or int.Parse throws.
		m_iOrderId = int.Parse (referenceCharacter.tag);
		_ReferenceCharacter = referenceCharacter;

		_CharacterToDecorate = CharacterManager.Instance.CreateCharacter (characterId);
		_CharacterToDecorate.name = "Character";

		referenceCharacter.transform.parent = transform;
		Vector3 v3LocalScale = referenceCharacter.transform.localScale;
		// The reference character goes near the right edge: with width 10 and x scale 1, x = 5 - 3
		// = 2.
		referenceCharacter.transform.localPosition = new Vector3(m_fScreenWidth/2-v3LocalScale.x*3, 1.5f, -0.2f);

		// Loads the hair category into the scroller, then closes the scroller popup if that left
		// it open.
		_ScrollerManager.GetComponent<ScrollPopUpManagerScript>().OnButtonClick("HairBtn");
		CheckAndCloseScrollerPopUp ();

		_StarRateObj = (GameObject) Instantiate(_StarRatePrefab);
		// The star display is aligned horizontally with the reference character.
		_StarRateObj.GetComponent<StarRateInfoScript>().CreateStarObject(referenceCharacter.transform.localPosition.x);
	}



	public void ChangeTextureOfCharacter(string categoryName, int textureId, int categoryId)
	{
		
		// Scores the category right away and passes its 5 or 3 stars to the star display. These
		// running totals are discarded when DoneBtn rescores from zero. categoryId must be 1–5 to
		// match RateToDecoration.
		_CharacterToDecorate.GetComponent<CharacterScript> ().ChangeTextureForCategory (categoryName, textureId);
		RateToDecoration (categoryId);
		if(_StarRateObj)
		{

			_StarRateObj.GetComponent<StarRateInfoScript>().RateToWork(categoryId, m_iStarOfCategory);
		}
		// Menu item 2 appears after the first texture change.
		if(!m_arrayMenuItems[2].activeSelf)
		{
			m_arrayMenuItems[2].SetActive(true);
			
		}
	}


//*** To disable or enable touch buttons of game play screen menu
	 
	void SetTouchStatusBtns(bool status)
	{
		for (int i=0; i<m_arrayMenuItems.Length; i++) 
		{
			// A disabled collider cannot be hit by the raycasts in HandleTouch. After DoneBtn no
			// button responds until PlayGameWithCharacter enables them again.
			m_arrayMenuItems[i].collider.enabled = status;
		}
	}






//*** Generic method to handle touch ***//

	void Update () 
	{
		if(!m_bPopUpActive)
			HandleTouch ();
	}

	void HandleTouch()
	{
		// Raycasts are limited to the Default layer. Press shrinks a GamePlayItem to 95%. Dragging
		// onto another object, or onto nothing, cancels the click, and returning to the button
		// re-arms it. Release restores the scale and clicks if still armed.
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit = new RaycastHit();
		if(Input.GetMouseButtonDown(0))
		{
			if (Physics.Raycast(ray, out hit, Mathf.Infinity, (1 << LayerMask.NameToLayer("Default"))) && 
			    hit.collider.gameObject.tag == "GamePlayItem")
			{
				_HittedObj = hit.collider.gameObject;
				m_v3BtnOriginalScale = _HittedObj.transform.localScale;
				m_bBtnAnimEnable = true;
				_HittedObj.transform.localScale = m_v3BtnOriginalScale*0.95f;
			}
		}
		
		else if(Input.GetMouseButton(0))
		{
			
			if (Physics.Raycast(ray, out hit, Mathf.Infinity, (1 << LayerMask.NameToLayer("Default")))) 
			{
				GameObject obj = hit.collider.gameObject;
				// Buttons are compared by name, so another object with the same name counts as the
				// same button.
				if(_HittedObj != null && _HittedObj.name != obj.name)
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
		
		else if(Input.GetMouseButtonUp(0) && _HittedObj != null)
		{
			_HittedObj.transform.localScale = m_v3BtnOriginalScale;
			if(m_bBtnAnimEnable)
			{
				m_bBtnAnimEnable = false;
				// The object's name serves as the button id in OnButtonClick.
				StartCoroutine(OnButtonClick(_HittedObj.name));
			}
		}
	}

	IEnumerator OnButtonClick(string btnName)
	{
		// Touch is blocked before the 0.2 s delay (0 in tutorial mode), so no second click can
		// start meanwhile. Each branch then either unblocks at once or leaves that to a popup
		// callback. A name that matches no branch keeps touch blocked until the flag is cleared
		// elsewhere.
		m_bPopUpActive = true;
		float fDelay = 0.2f;
		if(PlayerPrefs.GetInt("TutorialActive")==1)
			fDelay = 0.0f;
		yield return new WaitForSeconds(fDelay);

		if(btnName=="ShopBtn")
		{
			GameObject CoinPopUp = (GameObject) Instantiate(_CoinPopUpPrefab);
			CoinPopUp.GetComponent<CoinPurchasePopUpScript>().CallPopUp(OnPopUpCallBack);
			CheckAndCloseScrollerPopUp ();
		}
		else if(btnName=="StarBtn")
		{
			GameObject PlayRecardPopUp = (GameObject) Instantiate(_PlayRecardPopUpPrefab);
			PlayRecardPopUp.GetComponent<GamePlayedRecordScript>().CallPopUp(OnPopUpCallBack);
		}
		else if(btnName=="DoneBtn")
		{

			m_iAdsCounter++;
			m_iStar = 0;
			m_iCoin = 0;
			// Touch is reopened here, but the colliders are disabled below, so only the scoring
			// animation continues.
			m_bPopUpActive = false;
			_HittedObj.SetActive(false);
			CheckAndCloseScrollerPopUp ();
			SetTouchStatusBtns (false);
			
			// Rescores categories 1–5 from zero. Each decorated category adds 5 stars for a tag
			// match with the reference, or 3 otherwise, plus the order's coin value.
			for(int i=1;i<6;i++)
			{
				RateToDecoration(i);
			}
			
			// (m_iStar+4)/5 rounds up: 25 gives 5 stars, 15 gives 3, and 8 gives 2.
			GetComponent<BezierMoveAnimation>().SetStarCoinAnimation((m_iStar+4)/5, m_iCoin, OnStarCoinAnimCompletion);
		}
		else if(btnName=="HomeBtn")
		{

			Debug.Log("Full Screen Ads");
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads, string.Empty,null);

			// Temporary objects are destroyed before the screen is hidden. m_bPopUpActive stays
			// true here, but OnEnable clears it on the next activation.
			DeleteTempObjectsWhileScreenSwitch(); 
			gameObject.SetActive(false);
			_MainMenuScreen.SetActive(true);
		}
		else if(btnName == "HairBtn" || btnName=="ApparelBtn" || btnName=="EyeShadowBtn" || btnName=="LipBtn" || btnName=="AccessoryBtn" || btnName=="PopUpBtn" )
		{
			// Category and popup buttons only forward to the scroller, so touch is reopened
			// immediately.
			m_bPopUpActive = false;
			_ScrollerManager.GetComponent<ScrollPopUpManagerScript>().OnButtonClick(btnName);
		}
	}

	void OnStarCoinAnimCompletion()
	{
		Debug.Log("Full Screen Ads");
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads, string.Empty,null);

		// Shows the closing tutorial message only when the tutorial flag is already off and
		// TutorialLoop is 2. Both keys are then zeroed, so the message shows once.
		if(PlayerPrefs.GetInt("TutorialActive") == 0 && PlayerPrefs.GetInt("TutorialLoop") == 2)
		{
			PlayerPrefs.SetInt("TutorialActive",0);
			PlayerPrefs.SetInt("TutorialLoop",0);
			string instructionMsg = GameString.Instance.GetString("Tutorial.Msg8");
			instructionMsg = instructionMsg.Replace("NEWLINE","\n");
			HelpManager.sharedManager.showInstructionWithArrow(instructionMsg,instructionDirection.Left,null,null,null);
		}
		if (m_iAdsCounter == 10)
		{
			m_iAdsCounter = 0; // reset counter

			print ("%%%%%%%%%%%%%%%%%%%%%%Showing FullScreenAds in unity******************");

		}

		// Within this method, m_iCoin goes only into the daily record through
		// SetTodayPlayedRecords.
		PlayerPrefs.SetInt (PF.Star, PlayerPrefs.GetInt (PF.Star) + m_iStar);
		SetTodayPlayedRecords ();

		int iLevel = PlayerPrefs.GetInt (PF.Level);
		// Levels up when stored stars reach level × 50. At level 3, 140 stored plus 15 earned
		// gives 155 ≥ 150, so the level becomes 4. With Level still at its default 0 the threshold
		// is 0, so the first completion always levels up.
		if (PlayerPrefs.GetInt (PF.Star) >= (iLevel * 50)) 
		{
			PlayerPrefs.SetInt (PF.Level, iLevel + 1);
			PlayerPrefs.SetInt (PF.IsLevelCompleted, 1);
			// Stars above the threshold are dropped: 155 becomes 0, not 5.
			PlayerPrefs.SetInt (PF.Star, 0);

			GameObject LevelUpPopUp = (GameObject) Instantiate(_LevelUpPopUpPrefab);
			_LevelText.text = PlayerPrefs.GetInt (PF.Level).ToString ();
			LevelUpPopUp.GetComponent<LeveLUpPopUpScript>().CallPopUp(OnLevelUpPopUpClosed);
		} 
		else 
		{
			// The isOrder<id>Completed key is set only in this branch. The level-up path reaches
			// the order screen through OnLevelUpPopUpClosed instead.
			PlayerPrefs.SetInt ("isOrder"+m_iOrderId+"Completed", 1);
			_OrderScreen.SetActive (true);
			_OrderScreen.GetComponent<OrderManagerScript>().OnOrderCompleted();
		}
			
		// Runs after the order screen has been activated.
		DeleteTempObjectsWhileScreenSwitch ();
	}

	void TutorialCompleted()
	{
		_OrderScreen.SetActive (true);
		_OrderScreen.GetComponent<OrderManagerScript>().OnOrderCompleted();
	}

	void OnLevelUpPopUpClosed()
	{
		_OrderScreen.SetActive (true);
		_OrderScreen.GetComponent<OrderManagerScript>().OnOrderCompleted();
	}

	void DeleteTempObjectsWhileScreenSwitch()
	{
		// Removes the three objects created or adopted in PlayGameWithCharacter.
		Destroy (_CharacterToDecorate);
		Destroy (_ReferenceCharacter);
		Destroy (_StarRateObj);
	}

	void SetTodayPlayedRecords()
	{
		PlayerPrefs.SetInt (PF.TodayCoinsEarned, PlayerPrefs.GetInt (PF.TodayCoinsEarned) + m_iCoin);
		PlayerPrefs.SetInt (PF.TodayStarsEarned, PlayerPrefs.GetInt (PF.TodayStarsEarned) + m_iStar);
		// Counts one served order per call, alongside this order's coins and stars.
		PlayerPrefs.SetInt (PF.TodayOrdersServed, PlayerPrefs.GetInt (PF.TodayOrdersServed) + 1);
	}



	//*** Rating to user decoration ***
	
	void RateToDecoration(int categoryId)
	{
		// Ids 1–5 map to hair, apparel, eye shadow, lip and accessory. A part gets a tag when its
		// texture is set, as HairScript does with the texture id. A part still carrying Unity's
		// default "Untagged" tag earns nothing.
		string category1Tag=string.Empty, category2Tag=string.Empty;
		
		if (categoryId == 1) 
		{
			category1Tag = _CharacterToDecorate.GetComponent<CharacterScript> ()._Hair.tag;
			category2Tag = _ReferenceCharacter.GetComponent<CharacterScript> ()._Hair.tag;
		} 
		else if (categoryId == 2) 
		{
			category1Tag = _CharacterToDecorate.GetComponent<CharacterScript> ()._Apparel.tag;
			category2Tag = _ReferenceCharacter.GetComponent<CharacterScript> ()._Apparel.tag;
		} 
		else if (categoryId == 3) 
		{
			category1Tag = _CharacterToDecorate.GetComponent<CharacterScript> ()._EyeShadow.tag;
			category2Tag = _ReferenceCharacter.GetComponent<CharacterScript> ()._EyeShadow.tag;
		} 
		else if (categoryId == 4) 
		{
			category1Tag = _CharacterToDecorate.GetComponent<CharacterScript> ()._Lip.tag;
			category2Tag = _ReferenceCharacter.GetComponent<CharacterScript> ()._Lip.tag;
		} 
		else if (categoryId == 5) 
		{
			category1Tag = _CharacterToDecorate.GetComponent<CharacterScript> ()._Accessory.tag;
			category2Tag = _ReferenceCharacter.GetComponent<CharacterScript> ()._Accessory.tag;
		}
		if(category1Tag!="Untagged")
		{
			StarCoinToBeAwarded(category1Tag, category2Tag);
			print ("star--->" + m_iStar + "  coin" + m_iCoin);
		}
	}
	
	void StarCoinToBeAwarded(string tag1, string tag2)
	{
		// Every decorated category adds the order's coin value, whether or not it matches. The
		// value is read from "CoinOfOrder" plus the id, e.g. "CoinOfOrder7", and a missing key
		// gives 0.
		m_iCoin +=  PlayerPrefs.GetInt(PF.CoinOfOrder+m_iOrderId);
		
		if (tag1 == tag2) 
		{
			m_iStarOfCategory = 5;
			m_iStar += 5;
		} 
		else 
		{
			m_iStarOfCategory = 3;
			m_iStar += 3;
		}
	}


//*** Closing item select popup window ***//

	void CheckAndCloseScrollerPopUp()
	{
		// The PopUpBtn click is sent only while the scroller reports its popup as open.
		if (_ScrollerManager.GetComponent<ScrollPopUpManagerScript> ().IsPopUpActive ()) 
		{
			_ScrollerManager.GetComponent<ScrollPopUpManagerScript>().OnButtonClick("PopUpBtn");
		}
	}


	/// <summary>
	/// true blocks touch and false allows it, because the flag means a popup is active.
	/// </summary>
	public void SetTouchStatus(bool status)
	{
		m_bPopUpActive = status;
	}

	public void CallCoinPurchasePopUp()
	{
		// Runs the same path as tapping ShopBtn, including the delay and the touch block.
		StartCoroutine(OnButtonClick("ShopBtn"));
	}

	public void SetCoin()
	{
		_CoinText.text = PlayerPrefs.GetInt (PF.Coin).ToString ();
	}
}

/// <summary>
/// Key names for PlayerPrefs. Each *Refill key equals a Category name plus "Refill", which
/// ItemManagerScript builds by concatenation.
/// </summary>
public class PF : MonoBehaviour {

	public static string Level = "Level";
	public static string Coin = "Coin";
	public static string Star = "Star";
	public static string ScreenWidth = "ScreenWidth";
	public static string ScreenHeight = "ScreenHeight";
	public static string IsLevelCompleted = "IsLevelCompleted";

	public static string SoundStatus = "SoundStatus";
	public static string MusicStatus = "MusicStatus";
	public static string FBStatus = "FBStatus";

	public static string RemoveAds = "RemoveAds";
	
	public static string HairRefill = "HairRefill";
	public static string ApparelRefill = "ApparelRefill";
	public static string EyeShadowRefill = "EyeShadowRefill";
	public static string LipRefill = "LipRefill";
	public static string AccessoryRefill = "AccessoryRefill";

	public static string Day = "Day";
	public static string Month = "Month";
	public static string Year = "Year";
	
	public static string QuitTime = "QuitTime";
	public static string GameTitle = "GameTitle";
	public static string Language = "Language";
	public static string LanguageIndex = "LanguageIndex";

	public static string Scalefacter = "Scalefacter";

	public static string DataOfOrder = "DataOfOrder";
	public static string CoinOfOrder = "CoinOfOrder";
	public static string RemainTimeFor = "RemainTimeFor";

	public static string TodayOrdersServed = "TodayOrdersServed";
	public static string TodayCoinsEarned = "TodayCoinsEarned";
	public static string TodayStarsEarned = "TodayStarsEarned";
}

/// <summary>
/// Category names compared in UnlockedItemAtLevel and used to build refill keys.
/// </summary>
public class Category : MonoBehaviour {
	
	public static string Hair = "Hair";
    public static string Apparel = "Apparel";
    public static string EyeShadow = "EyeShadow";
    public static string Lip = "Lip";
    public static string Accessory = "Accessory";

}


/// <summary>
/// Shows one hair texture on this object's renderer, sized from the texture's pixel dimensions and
/// placed by a per-id offset table.
/// </summary>
public class HairScript : MonoBehaviour 
{
	int m_iUnlockedHair;
	int m_iTextureId;
	private Texture2D tex;
	/// <summary>
	/// Pixel size is divided by this to get the local scale: a 500-pixel-wide texture gives x scale
	/// ≈ 2.6.
	/// </summary>
	private float scaleFacter =192.3237f;
	// Use this for initialization
	void Start () 
	{

	}

	public void SetTexture (int textureId)
	{
		m_iTextureId = textureId;
		// Id 0 hides the hair but leaves the tag unchanged, so RateToDecoration still sees the
		// previous id.
		if(textureId==0)
		{
			renderer.material.mainTexture=null;
			renderer.enabled=false;

		}
		else
		{

			// A missing "Hair/<id>" resource leaves tex null, and the scale line then throws.
			tex = (Texture2D)Resources.Load("Hair/"+textureId);
			transform.localScale=new Vector3(tex.width/scaleFacter,tex.height/scaleFacter,1);


			renderer.material.mainTexture = (Texture2D) Resources.Load("Hair/"+textureId);
			renderer.enabled=true;
			// The tag becomes the texture id, which RateToDecoration compares against the
			// reference character.
			tag=textureId.ToString();
		}
		SetPosition ();

	}
	public void setordertexture(int textval)
	{
		
		// Same loading as SetTexture, but with no id-0 case and without enabling the renderer.
		m_iTextureId = textval;

		tex = (Texture2D)Resources.Load("Hair/"+textval);
		transform.localScale=new Vector3(tex.width/scaleFacter,tex.height/scaleFacter,1);



		renderer.material.mainTexture = (Texture2D) Resources.Load("Hair/"+textval);
		tag=textval.ToString();
		SetPosition ();
	}

	void SetPosition()
	{

		// Only ids 1–12 have offsets; any other id keeps the current position. z is always
		// preserved.
		if(m_iTextureId>=1 && m_iTextureId<=2)
		{
			transform.localPosition = new Vector3 (0.072f, 2.638193f, transform.localPosition.z);
		}		
		else if(m_iTextureId>=3 && m_iTextureId<=4)
		{
			transform.localPosition = new Vector3 (-0.24f, 1.67f, transform.localPosition.z);
		}		
		else if(m_iTextureId>=5 && m_iTextureId<=6)
		{
			transform.localPosition = new Vector3 (0.02f, 1.83f, transform.localPosition.z);
		}
		else if(m_iTextureId==7)
		{
			transform.localPosition = new Vector3 (0.06f, 3.195f, transform.localPosition.z);
		}
		else if(m_iTextureId==8)
		{
			transform.localPosition = new Vector3 (-0.035f, 2.52f, transform.localPosition.z);	
		}
		else if(m_iTextureId==9)
		{
			transform.localPosition = new Vector3 (-0.34f, 2.25f, transform.localPosition.z);	
		}
		else if(m_iTextureId==10)
		{
			transform.localPosition = new Vector3 (-0.08f, 2.37f, transform.localPosition.z);	
		}
		else if(m_iTextureId==11)
		{
			transform.localPosition = new Vector3 (-0.01f, 2.945f, transform.localPosition.z);
		}
		else if(m_iTextureId==12)
		{
			transform.localPosition = new Vector3 (-0.03f, 2.9f, transform.localPosition.z);
		}

	}
	
}

/// <summary>
/// Builds the scroller's item list for one category and tracks each item's remaining uses, saved in
/// PlayerPrefs as 12 comma-separated counts.
/// </summary>
public class ItemManagerScript : MonoBehaviour {
	
	public GameObject[] m_arrayCategoryItemObj = new GameObject[5];
	public Texture2D[] m_arrayCategoryItemTexture = new Texture2D[5];

	public GameObject	_DecoratingItemPrefab;
	GameObject[] 		m_arrayDecoratingItem;
	
	/// <summary>
	/// Holds one use count per item at index id-1, replaced by Split on each load.
	/// </summary>
	string[] 	m_arrayRemainUse = new string[12];
	/// <summary>
	/// Key of the last loaded category, reused later by ReSetRemainUseAvailability and
	/// ResetAfterRefill.
	/// </summary>
	string 		m_sPFRefill;
	/// <summary>
	/// Category textures are assigned lazily on the first list build.
	/// </summary>
	bool		m_bTextureAssigned;

	// Use this for initialization
	void Start () 
	{
	}
	

	void AssignTextureToCategoryItems ()
	{
		m_bTextureAssigned = true;
		for(int i=0; i<m_arrayCategoryItemObj.Length; i++)	
		{
			m_arrayCategoryItemObj[i].renderer.material.mainTexture = m_arrayCategoryItemTexture[i];
		}
	}
	
	
	//*** Loading ccategory items on scroller ***
	public float CreateItemsInScrollPopUp_AndReturnLenght(Transform parent, TotalItem totalItem, string categoryName)
	{	
		float fOffsetY=0.31f;
		float fInitialY=0.2f;
		float fScrollerLenght=0.0f;
		if(!m_bTextureAssigned)
			AssignTextureToCategoryItems();
		parent.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
		int totalUnlockedItem = UnlockedItemAtLevel (categoryName);
		// Old items are destroyed and counts reloaded before the new list is built.
		DeletePreviousObject ();
		GetArrayOfRemainUseAvailability (categoryName);
		
		m_arrayDecoratingItem = new GameObject[(int) totalItem];
		for (int i=0; i<(int) totalItem; i++) 
		{
			GameObject obj = (GameObject) Instantiate(_DecoratingItemPrefab);
			obj.name="Item";
			obj.transform.localScale = new Vector3(0.9f,0.9f,1f);
			// Parenting in Unity keeps the world scale, so the local scale read next depends on
			// the parent's scale. With a unit-scale parent the step is 3.5 × 0.9 = 3.15.
			obj.transform.parent = parent;
			fOffsetY = 3.5f*obj.transform.localScale.y;
			obj.transform.localPosition = new Vector3(0.0f, fInitialY-(i*fOffsetY), -0.1f);
			m_arrayDecoratingItem[i] = obj;
			fScrollerLenght+=fOffsetY;
			AssignTextureAndTextInScrollerItems (obj, (i+1), totalUnlockedItem, categoryName);
		}

		// For 12 items: 12 × 3.15 - 2 × 3.15 - 0.2 = 31.3.
		return (fScrollerLenght - 2*fOffsetY - fInitialY);
	}

	void AssignTextureAndTextInScrollerItems(GameObject obj, int id, int totalUnlockedItem, string categoryName)
	{
		GameObject TextureObj = obj.GetComponent<DecoratingItemScript> ().Item;
		GameObject TextObj = obj.GetComponent<DecoratingItemScript> ().Text;

		DecoratingItemScript decoratingScript = obj.GetComponent<DecoratingItemScript> ();
		decoratingScript.LoadTexture (TextureObj, id, totalUnlockedItem, categoryName);
		// Ids are 1-based, so the refill string must hold at least as many entries as there are
		// items.
		decoratingScript.LoadText (TextObj, id, totalUnlockedItem, m_arrayRemainUse [id - 1]);
	}

	
	public int UnlockedItemAtLevel(string categoryName)
	{
		// At level 25 this gives hair 9, apparel 9, eye shadow 6, lip 6 and accessory 6. At level
		// 1 it gives 3, 3, 0, 0 and 0.
		int iLevel = PlayerPrefs.GetInt (PF.Level);
		int iUnlockedItem = 0;

		if (categoryName == Category.Hair)
		{
            if (iLevel < 10)
            {
                iUnlockedItem = 3;  
            }
			else if (iLevel < 23)
            {
				iUnlockedItem = 6;  
            }
			else if (iLevel < 40)
            {
                iUnlockedItem = 9;  
            }
			else if (iLevel >= 40)
            {
                iUnlockedItem = 12;  
            }
		}
		else if (categoryName == Category.Apparel)
		{
			if (iLevel < 10)
            {
                iUnlockedItem = 3;
            }
			else if (iLevel < 23)
            {
                iUnlockedItem = 6;
            }
			else if (iLevel < 45)
            {
                iUnlockedItem = 9;  
            }
			else if (iLevel >= 45)
            {
                iUnlockedItem = 12;
            }
		}
		else if (categoryName == Category.EyeShadow)
		{
			if (iLevel < 2)
            {
                iUnlockedItem = 0;
            }
            else if (iLevel < 13)
            {
                iUnlockedItem = 3;
            }
            else if (iLevel < 27)
            {
                iUnlockedItem = 6;
            }
            else if (iLevel < 50)
            {
                iUnlockedItem = 9;  
            }
            else if (iLevel >= 50)
            {
                iUnlockedItem = 12;
            }
		}
		else if (categoryName == Category.Lip)
		{
			if (iLevel < 4)
            {
                iUnlockedItem = 0;
            }
			else if (iLevel < 16)
			{
				iUnlockedItem = 3;
			}
			else if (iLevel < 31)
			{
				iUnlockedItem = 6;
			}
			else if (iLevel < 55)
            {
                iUnlockedItem = 9;
            }
            else if (iLevel >= 55)
            {
                iUnlockedItem = 12;
            }
		}
		else if (categoryName == Category.Accessory)
		{
			if (iLevel < 6)
            {
                iUnlockedItem = 0;
            }
			else if (iLevel < 19)
			{
				iUnlockedItem = 3;
			}
			else if (iLevel < 35)
			{
				iUnlockedItem = 6;
			}
			else if (iLevel < 60)
            {
                iUnlockedItem = 9;
            }
            else if (iLevel >= 60)
            {
                iUnlockedItem = 12;
            }
		}

		// An unrecognized category name unlocks 0 items.
		return iUnlockedItem;
	}
	
	void DeletePreviousObject()
	{
		if (m_arrayDecoratingItem != null) 
		{
			foreach (GameObject obj in m_arrayDecoratingItem) 
			{
				// Destroyed Unity objects compare false here and are skipped.
				if(obj)
				{
					Destroy(obj);
				}
			}
		}
	}
	
	
	// Update is called once per frame
	void Update () 
	{
	
	}


//*** To check whether using a particular item is available or not
	
	public bool CheckUseAvailabilityOfTexture(int textureId)
	{
		// Reads the count from the item's label, so the label must hold an integer or int.Parse
		// throws. textureId is 1-based.
		string strUses = m_arrayDecoratingItem [textureId - 1].GetComponent<DecoratingItemScript> ().Text.GetComponent<TextMesh> ().text;
		if (int.Parse (strUses) > 0)
			return true;
		return false;
	}
	
	
//*** To get and set remain number of uses available for scroller items ***
	
	void GetArrayOfRemainUseAvailability(string categoryName)
	{
		// "Hair" gives "HairRefill", matching PF.HairRefill.
		m_sPFRefill = categoryName + "Refill";
		string remainUses = PlayerPrefs.GetString (m_sPFRefill);
		m_arrayRemainUse = remainUses.Split(',');
	}
	
	public void ReSetRemainUseAvailability(string categoryName, int textureId)
	{
		// From "5,5,3,…" with textureId 3, index 2 becomes "2", and its label is updated to match.
		m_arrayRemainUse [textureId - 1] = (int.Parse (m_arrayRemainUse [textureId - 1]) - 1).ToString ();
		m_arrayDecoratingItem [textureId - 1].GetComponent<DecoratingItemScript> ().Text.GetComponent<TextMesh> ().text = m_arrayRemainUse [textureId - 1];
		
		string str = m_arrayRemainUse[0];
		// Always rebuilds 12 entries, so the loaded array must have at least 12.
		for (int i=1; i<12; i++) 
		{
			str = str + "," + m_arrayRemainUse [i];
		}
		PlayerPrefs.SetString (m_sPFRefill, str);
		print ("remain values-->" + PlayerPrefs.GetString (m_sPFRefill));
	}
	
	public void ResetAfterRefill()
	{
		m_arrayRemainUse = PlayerPrefs.GetString (m_sPFRefill).Split(',');
		// Recovers the category by stripping "Refill". For "LipRefill" at level 20, the first 6
		// labels are refreshed.
		for (int i=0; i < UnlockedItemAtLevel (m_sPFRefill.Replace ("Refill", string.Empty)); i++) 
		{
			m_arrayDecoratingItem[i].GetComponent<DecoratingItemScript> ().Text.GetComponent<TextMesh> ().text = m_arrayRemainUse[i];
		}
	}

	public GameObject getscrollingobject(int index)
	{
		
		// The index here is 0-based, unlike the 1-based textureId in the other methods.
		return m_arrayDecoratingItem[index];
	}
}
