/*
 * Shows a side panel that slides in from the left edge and lists one category's items in a column
 * that scrolls vertically. Touch input either drags that column or taps an item button. A tap
 * applies the item's texture through GamePlayManagerScript, or opens a refill pop-up when
 * ItemManagerScript reports the item unavailable. Category buttons rebuild the list through
 * ItemManagerScript and reset the scroll offset, and the pop-up button runs the slide coroutine.
 * m_bPopUpActive stops touch handling while a refill pop-up or tutorial instruction is up. The
 * tutorial moves forward through _tutorialsteps and PlayerPrefs keys, with callTutorial and
 * PopUpCallBack calling each other.
 */
using UnityEngine;
using System.Collections;


public class ScrollPopUpManagerScript : MonoBehaviour
{
	public GameObject _GamePlayManager;

	public GameObject _DecoratingItemsParent;
	public GameObject _PopUpBtn;
	public GameObject _RefillPopUpPrefab;
		
	/// <summary>
	/// Holds the object pressed at mouse-down until release, and ChangeTexture parses its tag as
	/// the item id. Null means no press is in progress, so a release with nothing pressed is
	/// ignored.
	/// </summary>
	private GameObject _HittedObj;
	private bool m_bBtnAnimEnable;
	private Vector3 m_v3BtnOriginalScale;
	/// <summary>
	/// Set to the length returned by ItemManagerScript when the list is built.
	/// m_fScrollerCurrentLenght is the offset scrolled so far and is kept between 0 and this value.
	/// </summary>
	private float m_fScrollerTotalLength;
	private float m_fDrag;
	private float m_fScrollerCurrentLenght;
	private Vector3 m_v3MouseDownPos;
	private Vector3 m_v3MouseUpPos;
	private Vector3 m_v3Point1;
	private Vector3 m_v3Point2;
	private float m_fScreenWidth;
	private float m_fPopUpWidth;
	/// <summary>
	/// True while the panel is slid in; it flips at the start of each slide.
	/// </summary>
	private bool m_bScrollPopUp = false;
	/// <summary>
	/// While true, Update skips HandleTouch; it is set by the refill pop-up and by the tutorial.
	/// </summary>
	private bool m_bPopUpActive = false;
	private string m_sCategoryName = Category.Hair;
	private int m_iSelectedTextureId = 0;
	private int m_iCategoryId = 1;
	private GameObject[] ApplyingItemArray = new GameObject[10];
	

	public GameObject[] m_categoryArray;// added for tutorial.

	public int _tutorialsteps ;//added for tutorial.

	
	
	// Use this for initialization
	private void Start ()
	{
		m_fScreenWidth = PlayerPrefs.GetFloat(PF.ScreenWidth);
		// Hides the panel just past the left screen edge, with its centre at -screenWidth/2 -
		// width/2. For example, screen width 10 and x scale 1 give width 5.6 and x = -7.8, and the
		// button goes to -7.8 + 2.8 + 0.8 = -4.2.
		m_fPopUpWidth = this.gameObject.transform.localScale.x * 5.6f;
		Vector3 pos = this.gameObject.transform.localPosition;
		this.gameObject.transform.localPosition = new Vector3(
				(-m_fScreenWidth/2) - m_fPopUpWidth/2,
				pos.y, pos.z);
		pos = _PopUpBtn.transform.localPosition;
		_PopUpBtn.transform.localPosition = new Vector3(
			this.gameObject.transform.localPosition.x + m_fPopUpWidth/2+0.8f, pos.y, pos.z);
	}
	
	
	//--------------
	private void OnEnable()
	{
		// Unity calls OnEnable before Start on first activation, when both widths are still 0, so
		// Start places the panel again with real values.
		this.OnButtonClick("HairBtn");
		m_bPopUpActive = false;
		Vector3 pos = this.gameObject.transform.localPosition;
		this.gameObject.transform.localPosition = new Vector3(
				(-m_fScreenWidth/2) - m_fPopUpWidth/2,
				pos.y, pos.z);
		pos = _PopUpBtn.transform.localPosition;
		_PopUpBtn.transform.localPosition = new Vector3(
			this.gameObject.transform.localPosition.x + m_fPopUpWidth/2+0.8f, pos.y, pos.z);
	}
	
	//------------------
	private void Update()
	{
		if(!m_bPopUpActive)
		{
			this.HandleTouch();
		}
	}
	
	//--------------------
	private void HandleTouch()
	{
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		if(Input.GetMouseButtonDown(0))
		{
			// A layer mask of 1 limits hits to Unity's Default layer.
			if(Physics.Raycast(ray, out hit, Mathf.Infinity, 1))
			{
				if(hit.collider.gameObject.tag == "ScrollPopUpItem"
					|| hit.collider.gameObject.name == "ItemBtn")
				{
					// m_v3Point1 is the drag anchor used by ScrollItems. The world-space down
					// position is compared at release to tell a tap from a drag.
					m_v3Point1 = hit.point;
					m_v3MouseDownPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
					_HittedObj = hit.collider.gameObject;
					if(_HittedObj.name == "ItemBtn")
					{
						m_v3BtnOriginalScale = _HittedObj.transform.localScale;
						// Shrinks the button to 95% as press feedback; the stored scale is
						// restored on release.
						_HittedObj.transform.localScale = m_v3BtnOriginalScale * 0.95f;
					}
				}
			}
		}
		else if(Input.GetMouseButton(0))
		{
			if(Physics.Raycast(ray, out hit, Mathf.Infinity, 1))
			{
				GameObject obj = hit.collider.gameObject;
				// While the button is held, only hits on ScrollPopUpItem objects scroll the list.
				if(obj.tag == "ScrollPopUpItem")
				{
					m_v3Point2 = hit.point;
					this.ScrollItems();
				}
			}
		}
		else if(Input.GetMouseButtonUp(0) && _HittedObj != null)
		{
			m_v3MouseUpPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			if(_HittedObj.name == "ItemBtn")
			{
				_HittedObj.transform.localScale = m_v3BtnOriginalScale;
			}
			// A tap counts only if down and up lie within 0.4 world units; a longer move is a drag
			// and selects nothing. The button's tag must parse as an integer id.
			if(_HittedObj.name == "ItemBtn" && Vector3.Distance(m_v3MouseDownPos, m_v3MouseUpPos)<=0.4f)
			{
				this.ChangeTexture(int.Parse(_HittedObj.tag));
			}
			_HittedObj = null;
		}
	}
	
	//---------------
	private void ChangeTexture(int textureId)
	{
		// The id is parsed from _HittedObj's tag rather than taken from the argument, so
		// _HittedObj must be set first. When the item is unavailable, touches are blocked and a
		// refill pop-up is parented to the button, offset to its right, with OnPopUpCallBack as
		// its callback.
		if(!this.GetComponent<ItemManagerScript>().CheckUseAvailabilityOfTexture(int.Parse(_HittedObj.tag)))
		{
			m_bPopUpActive = true;
			_GamePlayManager.GetComponent<GamePlayManagerScript>().SetTouchStatus(true);
			int unlockedItems = this.GetComponent<ItemManagerScript>().UnlockedItemAtLevel(m_sCategoryName);
			GameObject ObjRef = Instantiate(_RefillPopUpPrefab) as GameObject;
			ObjRef.transform.parent = _HittedObj.transform;
			ObjRef.transform.localPosition = new Vector3(1.25f, 0f, -0.2f);
			ObjRef.GetComponent<ReffilPopUpScript>().SetCastValue(int.Parse(_HittedObj.tag),
				unlockedItems, this.m_sCategoryName, this.OnPopUpCallBack);
		}
		else if(m_iSelectedTextureId != int.Parse(_HittedObj.tag))
		{
			m_iSelectedTextureId = int.Parse(_HittedObj.tag);
			this.GetComponent<ItemManagerScript>().ReSetRemainUseAvailability(
				m_sCategoryName, int.Parse(_HittedObj.tag));
			_GamePlayManager.GetComponent<GamePlayManagerScript>().ChangeTextureOfCharacter(
				m_sCategoryName, m_iSelectedTextureId, m_iCategoryId);
		}
	}
	
	//------------------
	private void OnPopUpCallBack(bool status)
	{
		// Runs when the refill pop-up closes: it unblocks touch, refreshes coins and resets the
		// item manager. It opens the coin purchase pop-up only when status is true.
		m_bPopUpActive = false;
		_GamePlayManager.GetComponent<GamePlayManagerScript>().SetTouchStatus(status);
		_GamePlayManager.GetComponent<GamePlayManagerScript>().SetCoin();
		this.GetComponent<ItemManagerScript>().ResetAfterRefill();
		if(status)
		{
			_GamePlayManager.GetComponent<GamePlayManagerScript>().CallCoinPurchasePopUp();
		}
	}
	
	//-----------------
	private void ScrollItems()
	{
		// Moves the list by the vertical drag times 10 × deltaTime, clamped to the scroll range.
		// For example, total 3, current 2.9, drag 0.5 and deltaTime 0.05 give x = 0.25, which is
		// clamped to the 0.1 left. The anchor moves only when the list moves, so at a limit the
		// delta keeps growing.
		if(Mathf.Abs(m_v3Point2.y - m_v3Point1.y ) > 0 )
		  {
			  m_fDrag = (m_v3Point2.y - m_v3Point1.y);
			  if(m_fDrag > 0)
			  {
				  if(m_fScrollerCurrentLenght < m_fScrollerTotalLength)
				  {
					  float x = m_fDrag * 10 * Time.deltaTime;
					  Vector3 v3 = _DecoratingItemsParent.transform.localPosition;
					  if(m_fScrollerTotalLength - m_fScrollerCurrentLenght > x)
					  {
					  	_DecoratingItemsParent.transform.localPosition = new Vector3(v3.x, v3.y+x, v3.z);
					  }
					  else
					  {
						x = m_fScrollerTotalLength - m_fScrollerCurrentLenght;
						_DecoratingItemsParent.transform.localPosition = new Vector3(v3.x, v3.y+x, v3.z);
					  }
					  m_fScrollerCurrentLenght += x;
					  m_v3Point1 = m_v3Point2;
				  }
			  }
			  else
			  {
				  // Mirrors the upward case for a negative drag. With current 0.1 and x = -0.3, x
				  // is clamped to -0.1, so the offset stops at 0.
				  if(m_fScrollerCurrentLenght > 0 )
				  {
					  float x = m_fDrag * 10 * Time.deltaTime;
					  Vector3 v3 = _DecoratingItemsParent.transform.localPosition;
					  if(m_fScrollerCurrentLenght > -x)
					  {
						_DecoratingItemsParent.transform.localPosition = new Vector3(v3.x, v3.y+x, v3.z);
					  }
					  else
					  {
						x = -m_fScrollerCurrentLenght;
						_DecoratingItemsParent.transform.localPosition = new Vector3(v3.x, v3.y+x, v3.z);
					  }
					  m_fScrollerCurrentLenght += x;
					  m_v3Point1 = m_v3Point2;
				  }
			  }
		  }
	}
	
	//-----------------
	public void OnButtonClick(string btnName)
	{
		TotalItem totalItem = TotalItem.Hair;
		if(btnName == "PopUpBtn")
		{
			// The pop-up button only toggles the slide and leaves the item list unchanged.
			StartCoroutine(this.SetScrollerPopUpPosition());
		}
		else
		{
			// Clearing the selection lets the first tap in the new category apply its texture.
			m_iSelectedTextureId = 0;
			if(btnName == "HairBtn")
			{
				totalItem = TotalItem.Hair;
				m_sCategoryName = Category.Hair;
				m_iCategoryId = 1;
			}
			else if(btnName == "ApparelBtn")
			{
				totalItem = TotalItem.Apparel;
				m_sCategoryName = Category.Apparel;
				m_iCategoryId = 2;
			}
			else if(btnName == "EyeShadowBtn")
			{
				totalItem = TotalItem.EyeShadow;
				m_sCategoryName = Category.EyeShadow;
				m_iCategoryId = 3;
			}
			else if(btnName == "LipBtn")
			{
				totalItem = TotalItem.Lip;
				m_sCategoryName = Category.Lip;
				m_iCategoryId = 4;
			}
			else if(btnName == "AccessoryBtn")
			{
				totalItem = TotalItem.Accessory;
				m_sCategoryName = Category.Accessory;
				m_iCategoryId = 5;
			}
			// The offset goes back to 0, and ItemManagerScript builds the category's items under
			// the parent and returns the scrollable length.
			m_fScrollerCurrentLenght = 0f;
			m_fScrollerTotalLength = this.GetComponent<ItemManagerScript>().CreateItemsInScrollPopUp_AndReturnLenght(
			_DecoratingItemsParent.transform, totalItem, m_sCategoryName);
		}
		
	}
	
	
	//-------------------
	private IEnumerator SetScrollerPopUpPosition()
	{
		// The step size is fixed from the first frame's deltaTime; deltaTime 0.02 moves 1 unit per
		// frame.
		float speed = Time.deltaTime * 50;
		// y and z are captured before moving and kept when the final x is snapped.
		Vector3 pos = this.gameObject.transform.localPosition;
		if(!m_bScrollPopUp)
		{
			ExternalInterfaceHandler.Instance.SendRequest( eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty );
			m_bScrollPopUp = true;
			// Slides right until within one step of the point where the panel's left edge meets
			// the screen edge, moving the button along with it.
			while((-m_fScreenWidth/2f) + (m_fPopUpWidth/2) - this.gameObject.transform.localPosition.x > speed )
			{
				this.gameObject.transform.Translate(speed, 0f, 0f);
				_PopUpBtn.transform.Translate(speed, 0f, 0f);
				yield return null;
			}
		
			// An aspect ratio of 1.7–1.8 (about 16:9) uses divisor 1.42, and any other uses 1.32.
			// With screen width 10 and width 5.6, the panel lands at about -1.44 or -1.98.
			if(Camera.main.aspect >= 1.7f && Camera.main.aspect <= 1.8f)
			{
				print ("the scroll is Iphone");
				this.gameObject.transform.localPosition
						=new Vector3((-m_fScreenWidth/ 1.42f) + (m_fPopUpWidth), pos.y, pos.z);
			}
			else
			{
				print ("the scroll is IPAD");
				this.gameObject.transform.localPosition
						= new Vector3((-m_fScreenWidth/ 1.32f) + (m_fPopUpWidth), pos.y, pos.z);
			}
			
			pos = _PopUpBtn.transform.localPosition;
			// When open, the button sits 0.8 inside the panel's right edge; when closed, it sits
			// 0.8 outside it.
			_PopUpBtn.transform.localPosition = new Vector3(
				this.gameObject.transform.localPosition.x + m_fPopUpWidth/2-0.8f, pos.y, pos.z);
				
				
		}
		else
		{
			ExternalInterfaceHandler.Instance.SendRequest( eEXTERNAL_REQ_TYPE.Show_Banner_Bottom_Ads, string.Empty );
			m_bScrollPopUp = false;
			// Slides left until within one step of the hidden position, then snaps exactly onto
			// it.
			while(this.gameObject.transform.localPosition.x - ((-m_fScreenWidth/2) - m_fPopUpWidth/2) > speed )
			{
				this.gameObject.transform.Translate(-speed, 0f, 0f);
				_PopUpBtn.transform.Translate(-speed, 0f, 0f);
				yield return null;
			}
			this.gameObject.transform.localPosition = new Vector3(
				(-m_fScreenWidth/2) - m_fPopUpWidth/2, pos.y, pos.z);
			
			pos = _PopUpBtn.transform.localPosition;
			_PopUpBtn.transform.localPosition = new Vector3(
				this.gameObject.transform.localPosition.x + m_fPopUpWidth/2+0.8f, pos.y, pos.z);
		}
	}
	
	//-------------------
	public bool IsPopUpActive()
	{
		// Reports the slide state, not m_bPopUpActive.
		return m_bScrollPopUp;
	}
	
	
	
	//-------------- added for tutorial
	public void PlayTutorial()
	{
		StartCoroutine(callTutorial());
	}

	//------------- added for tutorial
	IEnumerator callTutorial()
	{
		// Each run waits 0.5 s and shows one instruction for the current step. The instruction's
		// callback, PopUpCallBack, then decides whether to run the next step. TutorialLoop 0 and 1
		// select two passes that differ only in which list item they point at.
		yield return new WaitForSeconds(0.5f);
		if(PlayerPrefs.GetInt("TutorialActive") == 1 && PlayerPrefs.GetInt("TutorialLoop") == 0)
		{
			print("tutorial stap from beg is----->"+_tutorialsteps);
			// Stops HandleTouch from reacting while the instruction is shown.
			m_bPopUpActive = true;
			if(_tutorialsteps == 0)
			{
				string msg = GameString.Instance.GetString("Tutorial.Msg5");
				msg = msg.Replace("NEWLINE","\n");
				GameObject btnobj = this.GetComponent<ItemManagerScript>().getscrollingobject(_tutorialsteps);
				GameObject btnTexture = btnobj.transform.FindChild("ItemBtn").gameObject;
				// Sets _HittedObj so that ChangeTexture, called later from PopUpCallBack, can read
				// this button's tag.
				this._HittedObj = btnTexture;
				HelpManager.sharedManager.showInstructionWithArrow(msg, instructionDirection.Right, btnTexture, null, this.PopUpCallBack);
			}
			else if(_tutorialsteps == 1)
			{
			   
				
				string msg = GameString.Instance.GetString("Tutorial.Msg6");
				msg = msg.Replace("NEWLINE","\n");
				// Indexes m_categoryArray by the step, so element 1 is the button pointed at.
				GameObject btnobj = m_categoryArray[_tutorialsteps];
				GameObject btnTexture = btnobj.transform.FindChild("BtnTexture").gameObject;
				HelpManager.sharedManager.showInstructionWithArrow(msg, instructionDirection.Right, btnobj, btnTexture, this.PopUpCallBack);
				this.OnButtonClick("ApparelBtn");
			}

			else if(_tutorialsteps == 2)
			{
			   
				string msg = GameString.Instance.GetString("Tutorial.Msg5");
				msg = msg.Replace("NEWLINE","\n");
				GameObject btnobj = this.GetComponent<ItemManagerScript>().getscrollingobject(0);
				print("btnobject name is----->"+btnobj.name);
				GameObject btnTexture = btnobj.transform.FindChild("ItemBtn").gameObject;
				this._HittedObj = btnTexture;
				HelpManager.sharedManager.showInstructionWithArrow(msg, instructionDirection.Right, btnTexture, null, this.PopUpCallBack);
			}
			
			else if(_tutorialsteps == 3)
			{
				string msg = GameString.Instance.GetString("Tutorial.Msg7");
				msg = msg.Replace("NEWLINE","\n");
				GameObject donebtn = _GamePlayManager.transform.FindChild("DoneBtn").gameObject;
				HelpManager.sharedManager.showInstructionWithArrow(msg, instructionDirection.Left, donebtn, null, this.PopUpCallBack);
			}
			// The step is incremented after the instruction is shown, so PopUpCallBack sees the
			// next number. For example, after step 0 it sees 1 and applies the pointed item.
			_tutorialsteps ++;
		}
		else if(PlayerPrefs.GetInt("TutorialActive") == 1 && PlayerPrefs.GetInt("TutorialLoop") == 1)
		{
			m_bPopUpActive = true;
			if(_tutorialsteps == 0)
			{
			   
				string msg = GameString.Instance.GetString("Tutorial.Msg5");
				msg = msg.Replace("NEWLINE","\n");
				GameObject btnobj = this.GetComponent<ItemManagerScript>().getscrollingobject(1);
				GameObject btnTexture = btnobj.transform.FindChild("ItemBtn").gameObject;
				this._HittedObj = btnTexture;
				HelpManager.sharedManager.showInstructionWithArrow(msg, instructionDirection.Right, btnTexture, null, this.PopUpCallBack);
			}
			else if(_tutorialsteps == 1)
			{
			   
				string msg = GameString.Instance.GetString("Tutorial.Msg6");
				msg = msg.Replace("NEWLINE","\n");
				GameObject btnobj = m_categoryArray[_tutorialsteps];
				print("btnobject name is----->"+btnobj.name);
				GameObject btnTexture = btnobj.transform.FindChild("BtnTexture").gameObject;
				HelpManager.sharedManager.showInstructionWithArrow(msg, instructionDirection.Right, btnobj, btnTexture, this.PopUpCallBack);
				this.OnButtonClick("ApparelBtn");
			}
			
			else if(_tutorialsteps == 2)
			{
			   
				string msg = GameString.Instance.GetString("Tutorial.Msg5");
				msg = msg.Replace("NEWLINE","\n");
				GameObject btnobj = this.GetComponent<ItemManagerScript>().getscrollingobject(1);
				print("btnobject name is----->"+btnobj.name);
				GameObject btnTexture = btnobj.transform.FindChild("ItemBtn").gameObject;
				this._HittedObj = btnTexture;
				HelpManager.sharedManager.showInstructionWithArrow(msg, instructionDirection.Right, btnTexture, null, this.PopUpCallBack);
			}
			
			else if(_tutorialsteps == 3)
			{
				string msg = GameString.Instance.GetString("Tutorial.Msg7");
				msg = msg.Replace("NEWLINE","\n");
				GameObject donebtn = _GamePlayManager.transform.FindChild("DoneBtn").gameObject;
				HelpManager.sharedManager.showInstructionWithArrow(msg, instructionDirection.Left, donebtn, null, this.PopUpCallBack);
			}
			_tutorialsteps ++;
		}
	}
	
	private void PopUpCallBack()
	{
		print("tutorial stap is----->"+_tutorialsteps);
		// Steps 1 and 3 apply the item stored in _HittedObj by the instruction before, then
		// continue. Step 2 only continues.
		if(_tutorialsteps == 1)
		{
			this.ChangeTexture(_tutorialsteps);
			StartCoroutine(callTutorial());
		}
		else if(_tutorialsteps == 2)
		{
			StartCoroutine(callTutorial());
		}
		else if(_tutorialsteps == 3)
		{
			this.ChangeTexture(_tutorialsteps);
			StartCoroutine(callTutorial());
		}
		else if(_tutorialsteps == 4)
		{
			// After the Done instruction, the step resets and TutorialLoop advances. The next pass
			// starts only through another PlayTutorial call.
			_tutorialsteps = 0;
			PlayerPrefs.SetInt("TutorialLoop", PlayerPrefs.GetInt("TutorialLoop")+1);
			// The tutorial switches off and touch is restored only when the second pass ends.
			if(PlayerPrefs.GetInt("TutorialActive") == 1 && PlayerPrefs.GetInt("TutorialLoop") == 2)
			{
				PlayerPrefs.SetInt("TutorialActive", 0);
				m_bPopUpActive = false;
			}
			
		}
		
	}
	
}
