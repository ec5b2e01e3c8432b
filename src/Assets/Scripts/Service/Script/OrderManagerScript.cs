/*
 * Runs the order selection screen: it fills and places six order slots, lets the player tap one to
 * show its details, and routes presses on play, delete, speed-up and close to the matching action.
 * Each tap is tracked through press, hold and release, so a button fires only if the release lands
 * on an object with the name of the one first pressed. Generated orders, coin values, cooldowns
 * and the quit time live in PlayerPrefs, shared with OrderScript and the gameplay screen.
 */
using UnityEngine;
using System.Collections;

public class OrderManagerScript : MonoBehaviour
{
	/// <summary>
	/// Slot i holds the order with id i+1; SetOrdersDetails and PlaceOrder index every slot without
	/// a null check.
	/// </summary>
	public GameObject[] OrderArray = new GameObject[6];
	GameObject _HittedObj;
	GameObject _SelectedOrder;
	GameObject _TutorialCharacter;
	public GameObject _GamePlayScreen;
	public GameObject _MainMenuScreen;
	public GameObject _CoinPopUpPrefab;
	int m_iTotalOrderToShow = 6;
	public TextMesh Title;
	/// <summary>
	/// Object names treated as buttons; OrderObj1 to OrderObj6 map to slots 0 to 5 in
	/// OnButtonClick.
	/// </summary>
	string[] BtnNameArray = new string[]{"SpeedUpBtn", "CloseBtn", "PlayBtn", "DeleteBtn", "OrderObj1", "OrderObj2", "OrderObj3", "OrderObj4", "OrderObj5", "OrderObj6"};
	/// <summary>
	/// Scale of the pressed object, or of its parent for order objects, restored on release.
	/// </summary>
	Vector3 mv3_OriginalScale;
	/// <summary>
	/// True while a press is armed to fire a click on release.
	/// </summary>
	bool m_bBtnAnimEnable;
	float mf_Scalefactor;
	int m_iSelectedOrderId;
	/// <summary>
	/// Keeps the coin popup from opening more than once each time the screen is enabled.
	/// </summary>
	bool m_bPopUpCalled;

	void Start ()
	{
	}

	void OnEnable()
	{
		Title.text = GameString.Instance.GetString("Orders.Title");
		m_bPopUpCalled = false;
	}

	IEnumerator ScaleAnimation()
	{
		// Speed is fixed from the first frame's delta time, and the loop runs until x passes the
		// target by speed: with target 1 and speed 0.05 it grows from 0.1 over 19 frames to 1.05,
		// then snaps back to the target.
		float speed = 3 * Time.deltaTime;
		Vector3 originalScale = new Vector3( 1.0f, 1.0f, 1.0f ) * PlayerPrefs.GetFloat(PF.Scalefacter);
		gameObject.transform.localScale = new Vector3( 0.1f, 0.1f, 1.0f );

		while( gameObject.transform.localScale.x - originalScale.x < speed )
		{
			Vector3 scale = gameObject.transform.localScale;
			gameObject.transform.localScale = new Vector3( scale.x + speed, scale.y + speed, 1 );
			yield return null;
		}

		gameObject.transform.localScale = originalScale;
		if(PlayerPrefs.GetInt("TutorialActive") == 1)
		{
			foreach(GameObject obj in OrderArray)
			{
				Vector3 pos = obj.transform.localPosition;
				obj.transform.localPosition = new Vector3(pos.x, pos.y, -5);
			}

			if(OrderInfoScript.OrderInfoScriptIns)
				OrderInfoScript.OrderInfoScriptIns.CallTutorial();
		}
	}
	
	public void OnOrderCompleted()
	{
		ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);
		// A finished level replaces all six orders; otherwise only orders whose
		// isOrder{n}Completed flag is set are regenerated, and each such flag is cleared.
		if(PlayerPrefs.GetInt(PF.IsLevelCompleted) == 1)
		{
			PlayerPrefs.SetInt (PF.IsLevelCompleted, 0);
			SetOrdersDetails();
		}
		else
		{
			for (int i = 1; i < m_iTotalOrderToShow + 1; i++) 
			{
				if(PlayerPrefs.GetInt("isOrder"+i+"Completed") == 1)
				{
					PlayerPrefs.SetInt("isOrder"+i+"Completed", 0);
					// Flag keys are 1-based, so flag n maps to OrderArray[n-1].
					OrderArray[i-1].GetComponent<OrderScript>().SetOrderDetails(i);
				}
			}
		}

		// Details must be stored before PlaceOrder, which reads them back from PlayerPrefs; the
		// first slot becomes the selection.
		_SelectedOrder = OrderArray [0];
		m_iSelectedOrderId = 1;
		PlaceOrder ();
		LoadSelectedObjectInfo ();

		StartCoroutine(ScaleAnimation());
	}

	void SetOrdersDetails ()
	{
		for (int i = 0; i < m_iTotalOrderToShow; i++) 
		{
			OrderArray [i].GetComponent<OrderScript> ().SetOrderDetails (i + 1);
		}
	}

	void PlaceOrder ()
	{
		for (int i = 0; i < OrderArray.Length; i++) 
		{
			OrderArray [i].GetComponent<OrderScript> ().PlaceOrder (i + 1);
		}
	}

	void LoadSelectedObjectInfo ()
	{
		// Only the selected slot shows its info panel and timer details; empty slots are skipped.
		for (int i = 0; i < OrderArray.Length; i++) 
		{
			if(OrderArray[i])
			{
				if(_SelectedOrder == OrderArray[i])
				{
					_SelectedOrder.GetComponent<OrderScript>().LoadSelectedObjectInfo(true);
				}
				else
				{
					OrderArray [i].GetComponent<OrderScript>().LoadSelectedObjectInfo(false);
				}
			}
		}
	}

	void Update ()
	{
		HandleTouch ();
	}

	void HandleTouch ()
	{
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		RaycastHit hit;

		// On press the hit object is remembered; the background and named buttons arm a click, and
		// buttons shrink to 95%, order objects tagged 1 to 6 through their parent.
		if (Input.GetMouseButtonDown (0) && Physics.Raycast (ray, out hit, float.PositiveInfinity) && hit.collider.gameObject)
		{
			_HittedObj = hit.collider.gameObject;
			if(_HittedObj.name == "OrderTransparentBg")
			{
				mv3_OriginalScale = _HittedObj.transform.localScale;
				m_bBtnAnimEnable = true;
			}
			foreach (string btnName in BtnNameArray)
			{
				if(btnName == _HittedObj.name)
				{
					mv3_OriginalScale = _HittedObj.transform.localScale;
					m_bBtnAnimEnable = true;
					if(_HittedObj.tag == "1" || _HittedObj.tag == "2" || _HittedObj.tag == "3" || _HittedObj.tag == "4" || _HittedObj.tag == "5" || _HittedObj.tag == "6")
					{
						mv3_OriginalScale = _HittedObj.transform.parent.localScale;
						_HittedObj.transform.parent.localScale = mv3_OriginalScale * 0.95f;
					}
					else
						_HittedObj.transform.localScale = mv3_OriginalScale * 0.95f;
				}
			}
		}

		// GetMouseButton is also true on the press frame, so this runs right after the press
		// check; the click stays armed only while the ray hits an object with the pressed object's
		// name.
		if (Input.GetMouseButton (0))
		{
			if(Physics.Raycast(ray, out hit, float.PositiveInfinity))
			{
				GameObject objHit = hit.collider.gameObject;
				if(_HittedObj != null && _HittedObj.name != objHit.name)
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
		else if (Input.GetMouseButtonUp (0) && _HittedObj != null && _HittedObj.name != "OrderPopupBg")
		{
			// On release, named buttons get their saved scale back and an armed click is then
			// dispatched; a release on OrderPopupBg does neither.
			if(_HittedObj.tag == "1" || _HittedObj.tag == "2" || _HittedObj.tag == "3" || _HittedObj.tag == "4" || _HittedObj.tag == "5" || _HittedObj.tag == "6")
			{
				foreach (string btnName in BtnNameArray)
				{
					if(btnName == _HittedObj.name)
					{
						_HittedObj.transform.parent.localScale = mv3_OriginalScale;
					}
				}
			}
			else
			{
				foreach (string btnName in BtnNameArray)
				{
					if(btnName == _HittedObj.name)
					{
						_HittedObj.transform.localScale = mv3_OriginalScale;
					}
				}
			}
			if(m_bBtnAnimEnable)
			{
				if(_HittedObj.name != "OrderTransparentBg")
				{
					SoundManagerCs.Instance.PlayButtonSound (1);
				}
				m_bBtnAnimEnable = false;
				StartCoroutine(OnButtonClick(_HittedObj.name));
			}
		}
	}

	public void TutorialCallBack()
	{
		StartCoroutine(OnButtonClick("PlayBtn"));
	}
	
	IEnumerator OnButtonClick(string btnName)
	{
		// Clicks wait 0.2 s; a background tap acts as the close button with no wait, and the
		// tutorial also skips the wait.
		float delay = 0.2f;

		if(btnName == "OrderTransparentBg")
		{
			btnName = "CloseBtn";
			delay = 0;
		}

		if(PlayerPrefs.GetInt("TutorialActive") == 1)
		{
			delay = 0;
		}

		yield return new WaitForSeconds (delay);
		
		if (btnName == "PlayBtn")
		{
			// The saved quit time is what OrderScript.UpdateRemainTime later subtracts from order
			// cooldowns.
			PlayerPrefs.SetString(PF.QuitTime, System.DateTime.Now.ToString());
			gameObject.SetActive (false);
			_MainMenuScreen.SetActive (false);
			_GamePlayScreen.SetActive (true);
			// The order object's tag holds its character number, so tag minus one is the character
			// index; the game receives a fresh copy of the reference character.
			GameObject referenceCharacter = _SelectedOrder.GetComponent<OrderScript> ().GetReferenceCharacter (int.Parse (_SelectedOrder.tag) - 1);
			_GamePlayScreen.GetComponent<GamePlayManagerScript> ().PlayGameWithCharacter (int.Parse (_SelectedOrder.tag) - 1, referenceCharacter);
		}
		else if (btnName == "DeleteBtn")
		{
			PlayerPrefs.SetInt ("DeletedOrderCount", PlayerPrefs.GetInt ("DeletedOrderCount") + 1);
			// Deleting puts the selected order on a cooldown shown as a clock timer.
			_SelectedOrder.GetComponent<OrderScript> ().DeleteOrderInfo ();
		}
		else if (btnName == "SpeedUpBtn")
		{
			string timeStr = PF.RemainTimeFor + m_iSelectedOrderId;
			// Speed-up costs 100 coins and restarts the timer at zero, so TimerScript destroys it
			// on its next update and OrderScript.Update then generates a new order.
			if(PlayerPrefs.GetInt (PF.Coin) >= 100)
			{
				_SelectedOrder.GetComponent<OrderScript> ().InstantiateTimer (timeStr, 0);
				PlayerPrefs.SetInt (PF.Coin, PlayerPrefs.GetInt (PF.Coin) - 100);
				PlayerPrefs.SetInt (timeStr, 0);
				if (_MainMenuScreen.activeSelf) 
				{
					_MainMenuScreen.GetComponent<MainMenuScript> ().SetCoin ();
				} 
				else if (_GamePlayScreen.activeSelf) 
				{
					_GamePlayScreen.GetComponent<GamePlayManagerScript> ().SetCoin ();
				}
			}
			else if(!m_bPopUpCalled)
			{
				// Without enough coins the popup opens once, until the screen is next enabled.
				m_bPopUpCalled = true;
				Instantiate(_CoinPopUpPrefab);
			}
		}
		else if (btnName == "CloseBtn")
		{
			Debug.Log("Full Screen Ads");
			ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads, string.Empty, null);
			PlayerPrefs.SetString(PF.QuitTime, System.DateTime.Now.ToString());
			gameObject.SetActive (false);
			if (_GamePlayScreen.activeSelf) 
			{
				// A selected order showing the clock texture is on cooldown, so the game restarts
				// only for a live order.
				if (_SelectedOrder.renderer.material.mainTexture.name != "clock") {
					GameObject referenceCharacter = _SelectedOrder.GetComponent<OrderScript> ().GetReferenceCharacter (int.Parse (_SelectedOrder.tag) - 1);
					_GamePlayScreen.GetComponent<GamePlayManagerScript> ().PlayGameWithCharacter (int.Parse (_SelectedOrder.tag) - 1, referenceCharacter);
				}
			}
			else if (_MainMenuScreen.activeSelf)
			{
				_MainMenuScreen.GetComponent<MainMenuScript> ().SetTouchActive ();
			}
		}
		else
		{
			for (int i = 0; i < OrderArray.Length; i++)
			{
				if(btnName == "OrderObj"+(i+1))
				{
					_SelectedOrder = OrderArray[i];
					m_iSelectedOrderId = i+1;
					LoadSelectedObjectInfo();
				// The wobble starts only if it is not already running on that order.
				if(!_SelectedOrder.GetComponent<OrderScript>().getAnimStatus())
						_SelectedOrder.GetComponent<OrderScript>().StartCoroutine("AnimateOrderObject", _SelectedOrder.transform.parent.gameObject);
				}
			}
		}
	}

	public int GetSelectedOrderId()
	{
		return m_iSelectedOrderId;
	}
}
