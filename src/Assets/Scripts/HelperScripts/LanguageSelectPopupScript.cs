/*
 * Shows a popup that lists 17 languages as a scrollable two-column grid, saves the tapped choice
 * and reloads the first scene. CallPopUp builds the buttons, puts a tick on the saved language and
 * starts the grow animation; the lower rows appear when the animation ends. Two handlers run each
 * frame: TouchForLanguageBtns raycasts from the popup camera at layer 9 for language buttons, and
 * HandleTouch raycasts from the main camera for CloseBtn, TransparentBg and drags on TextBase that
 * scroll the grid. The two name arrays line up by index: LanguageName holds the shown label and
 * FileName the value stored in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LanguageSelectPopupScript : MonoBehaviour {
	//Local
	GameObject _HittedObj;
	GameObject _LanguageBtn;
	GameObject _MainMenuScreen;
	
	//OriginalObject
	public GameObject _LanguageBtns;
	public GameObject LanguagePrefab;	
	public GameObject _SettingPopUpPrefab;
	public GameObject _Camera;
	
	/// <summary>
	/// Holds the buttons by grid index, so slot k matches LanguageName[k] and FileName[k].
	/// </summary>
	private GameObject[] LanguageObjArray = new GameObject[17];
	
	public TextMesh Title;	
	
	private Vector3 mv3_OriginalScale;
	private Vector3 mv3_OriginalScaleLanguageBtn;
	
	private bool mbanimationEnable;
	private bool m_bLangBtnPressed;

	private string[] LanguageName = new string[17]
	{
		"English", "中國", "Deutsche", "Italiano", "Español", "Suomen", "Français", "Norsk", "Indonesia", "Dansk", "日本", "한국", "Língua Portuguesa", "Российская", "Nederlands", "Svenska", "Türk"
	};
	
	private string[] FileName = new string[17]
	{
		"English", "Chinese", "German", "Italian", "Spanish", "Finnish", "French", "Norwegian", "Indonesian", "Danish", "Japanese", "Korean", "Portuguese", "Russian", "Dutch", "Swedish", "Turkish"
	};
	
	/// <summary>
	/// Fixed scroll range of the grid in world units.
	/// </summary>
	float m_fScrollerTotalLength = 8.85f;
	float m_fScrollerCurrentLenght;
	
	Vector3 m_v3Point1;
	Vector3 m_v3Point2;

	/// <summary>
	/// World points of press and release, used to tell a tap from a drag.
	/// </summary>
	Vector3 mv3MouseDownPos;
	Vector3 mv3MouseUpPos;

	float dist;
	
	public PopUpCallBack OnCallBack;
	
	public delegate void PopUpCallBack();
	
	// Use this for initialization
	public void CallPopUp(PopUpCallBack Callback = null)
	{
		OnCallBack = Callback;
		
		CreateLanguageObj();
		
		StartCoroutine(ScaleAnimation());
	}

	void Start()
	{
		// The main menu object may be missing; every later use checks for it first.
		_MainMenuScreen = GameObject.Find("MainMenuScreen");
		Title.text = GameString.Instance.GetString("Language.Title");
	}
	
	IEnumerator ScaleAnimation()
	{
		float speed = 2f * Time.deltaTime;
		
		gameObject.transform.localScale = new Vector3(0.1f,0.1f,1f);
		
		
		// Grows by a step fixed from the first frame's deltaTime until the scale is at least 1
		// plus that step, then snaps to one. At 0.02 s the step is 0.04, which takes 24 frames
		// from 0.1.
		while((gameObject.transform.localScale.x - 1f) <  speed)
		{
			Vector3 localScale = gameObject.transform.localScale;
		
			gameObject.transform.localScale = new Vector3((localScale.x + speed),(localScale.y + speed),1.0f);

			yield return 0;
		}	
		gameObject.transform.localScale = Vector3.one;		
		
		SetVisibilityOfBtns(true);
	}
	
	void SetVisibilityOfBtns(bool status)
	{
		// Starts at index 10, the first button of row 5 (y = -6.5), so the seven buttons 10 to 16
		// are toggled.
		for(int k = 10; k < LanguageObjArray.Length; k++)
		{
			LanguageObjArray[k].SetActive(status);
		}
	}

	void CreateLanguageObj()
	{
		int languageIndex = 0;
		// Nine rows of two columns, stopping at row 8 column 1, give indices 0 to 16. For example,
		// index 5 is row 2, column 1, at x 3.5 and y -0.5.
		for(int j = 0; j < 9; j++)
		{
			for(int i = 0; i < 2; i++)
			{
				int btnIndex = j * 2 + i;
				
				if(j == 8 && i == 1)
					break;
				
				GameObject obj = (GameObject)Instantiate(LanguagePrefab);
				obj.transform.parent = _LanguageBtns.transform;
				obj.transform.localPosition = new Vector3(-3.5f + i * 7f, 3.5f - (j * 2f),-0.5f);	
				obj.transform.FindChild("Name").gameObject.GetComponent<TextMesh>().text = LanguageName[btnIndex];
				
				// If no FileName matches the saved language, the tick stays on index 0.
				if(PlayerPrefs.GetString(PF.Language) == FileName[btnIndex])
					languageIndex = btnIndex;
							
				// All buttons share the name Btn, and the tag carries the 1-based index. Unity
				// accepts only defined tags, so "1" to "17" must exist in the project's tag list.
				obj.name = "Btn";
				obj.tag = (btnIndex + 1).ToString();		
				LanguageObjArray[btnIndex] = obj;
			}
		}
		
		// The quad takes the first button's LanguageBtn material and then the TickMark texture.
		// Layer 9 puts it in reach of the language raycast.
		GameObject tick = GameObject.CreatePrimitive(PrimitiveType.Quad);
		tick.name = "TickMark";
		tick.transform.parent = LanguageObjArray[languageIndex].transform;
		tick.transform.localPosition = new Vector3(1.5f,0.2f, -0.5f);
		tick.renderer.material = LanguageObjArray[0].transform.FindChild("LanguageBtn").renderer.material;
		tick.renderer.material.mainTexture = Resources.Load("TickMark") as Texture2D;
		tick.layer = 9;
		
		SetVisibilityOfBtns(false);
	}
	
	// Update is called once per frame
	void Update () 
	{		
		HandleTouch();
		
		TouchForLanguageBtns();
	}
	
	void TouchForLanguageBtns()
	{
		Ray ray = _Camera.camera.ScreenPointToRay(Input.mousePosition);

		RaycastHit hit;
		if(Input.GetMouseButtonDown(0))
		{
			if(Physics.Raycast(ray, out hit, float.PositiveInfinity,1 << 9))
			{
				if(hit.collider.gameObject)
				{
					string objName = hit.collider.gameObject.name;
				
					if(objName == "Btn")
					{
						m_bLangBtnPressed = true;
						_LanguageBtn = hit.collider.gameObject;
						mv3_OriginalScaleLanguageBtn = _LanguageBtn.transform.localScale;
						_LanguageBtn.transform.localScale = mv3_OriginalScaleLanguageBtn * 0.95f;
						mv3MouseDownPos = _Camera.camera.ScreenToWorldPoint(Input.mousePosition);
					}
				}
			}
		}

		// This is a separate if, so it also runs on the press frame. All buttons are named Btn, so
		// sliding onto another language button keeps the press armed, and the release still acts
		// on the button pressed first.
		if(Input.GetMouseButton(0))
		{
			if(Physics.Raycast(ray, out hit, float.PositiveInfinity,1 << 9))
			{
				GameObject _Obj = hit.collider.gameObject;
				
				
				if(_LanguageBtn != null && _Obj != null && _LanguageBtn.name != _Obj.name)
				{
					m_bLangBtnPressed = false;
				}
				else
				{
					m_bLangBtnPressed = true;					
				}	
			}
		}
		else if(Input.GetMouseButtonUp(0))
		{
			if(_LanguageBtn != null)
			{
				mv3MouseUpPos = _Camera.camera.ScreenToWorldPoint(Input.mousePosition);
				if(_LanguageBtn.name == "Btn")
					_LanguageBtn.transform.localScale = mv3_OriginalScaleLanguageBtn;
				
				// A release counts as a tap only if the press is still armed and the release is
				// within 0.4 world units of the press point, so a drag used to scroll selects
				// nothing.
				if(m_bLangBtnPressed && Vector3.Distance(mv3MouseDownPos, mv3MouseUpPos) <= 0.4f)
				{
					SoundManagerCs.Instance.PlayButtonSound(1);
					
					// Stores the tag as the 1-based index and FileName at tag minus 1; for
					// example, tag "3" stores 3 and the third file name. Scene 0 is then reloaded.
					PlayerPrefs.SetInt(PF.LanguageIndex, int.Parse(_LanguageBtn.tag));
					
					int index = int.Parse(_LanguageBtn.tag)-1;
					
					PlayerPrefs.SetString(PF.Language, FileName[index]);
					
					Application.LoadLevel(0);
					
				}
				_LanguageBtn = null;
			}
		}
	}
	
	void HandleTouch()
	{
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		
		RaycastHit hit;
		if(Input.GetMouseButtonDown(0))	
		{
			if(Physics.Raycast(ray, out hit, float.PositiveInfinity))
			{
				if(hit.collider.gameObject)
				{
					string objName = hit.collider.gameObject.name;
				
					if(objName == "CloseBtn" || objName == "TransparentBg")
					{
						mv3_OriginalScale = (_HittedObj = hit.collider.gameObject).transform.localScale;
						
						mbanimationEnable = true;
						
						if(hit.collider.gameObject.name != "TransparentBg")
						{
							_HittedObj.transform.localScale = mv3_OriginalScale * 0.9f;	
						}
							
						
					}
					else if(objName == "TextBase")
					{					
						_HittedObj = hit.collider.gameObject;
						
						m_v3Point1 = hit.point;
					}
				}
			}
		}
		
		// This is a separate if, so a press on TextBase also runs here in the same frame. The drag
		// point is unchanged then, so nothing scrolls.
		if(Input.GetMouseButton(0))
		{					
			if(Physics.Raycast(ray, out hit, float.PositiveInfinity))
			{
				GameObject _Obj = hit.collider.gameObject;
				
				if(_Obj.name == "TextBase" && _HittedObj && _HittedObj.name == "TextBase")
				{
					m_v3Point2 = hit.point;
					ScrollItems();
				}
				
				if(_HittedObj != null && _Obj != null && _HittedObj.name != _Obj.name)
				{
					mbanimationEnable = false;
				}
				else
				{
					mbanimationEnable = true;					
				}
			}
		}
		else if(Input.GetMouseButtonUp(0))
		{
			if(_HittedObj != null)
			{
				if(_HittedObj.name == "CloseBtn" || _HittedObj.name == "TransparentBg")
				{
					if(_HittedObj.name != "OrderTransparentBg")
					{
						_HittedObj.transform.localScale = mv3_OriginalScale;
					}
				}
				// A tap on TextBase also reaches OnButtonClick, but it matches no branch there, so
				// only the delay runs.
				if(mbanimationEnable)
				{	
					if(_HittedObj.name != "TransparentBg" && _HittedObj.name != "TextBase")
					{
						SoundManagerCs.Instance.PlayButtonSound(1);
					}
					
					mbanimationEnable = false;	
					StartCoroutine(OnButtonClick(_HittedObj.name));
				}
			}
		}
	}
	
	IEnumerator OnButtonClick(string btnName)
	{		
		float delay = 0.2f;
		// TransparentBg acts at once. It resumes the tutorial coroutine on the main menu when
		// TutorialActive is 1, or re-enables the menu's touch otherwise, and then destroys the
		// popup.
		if(btnName == "TransparentBg")
		{
			delay = 0f;
			if(_MainMenuScreen && PlayerPrefs.GetInt("TutorialActive") == 1)
			{
				_MainMenuScreen.GetComponent<MainMenuScript>().StartCoroutine("CallTutorial");
			}
			else if(_MainMenuScreen)
			{
				_MainMenuScreen.GetComponent<MainMenuScript>().SetTouchActive();
			}
			Destroy(this.gameObject);
		}
		yield return new WaitForSeconds(delay);	
			
		// CloseBtn acts after 0.2 s. When no tutorial is active it opens the settings popup and
		// passes the stored callback on as that popup's delegate type; the callback is never
		// called here.
		if(btnName == "CloseBtn")
		{
			if(PlayerPrefs.GetInt("TutorialActive") == 0)
			{
				(Instantiate(_SettingPopUpPrefab) as GameObject).GetComponent<SettingPopUpScript>().CallPopUp(OnCallBack == null ? null : new SettingPopUpScript.PopUpCallBack(OnCallBack));
			}
			else if(_MainMenuScreen)
			{
				_MainMenuScreen.GetComponent<MainMenuScript>().StartCoroutine("CallTutorial");
			}
			Destroy(this.gameObject);
		}
	}
	
	void ScrollItems()
	{
		// Same clamped scroll as in the credits popup: the grid moves by the delta times 50 times
		// deltaTime and the scrolled amount stays within 0 to 8.85. For example, with 8.8 already
		// scrolled, a step of 0.1 moves only 0.05.
		if(Mathf.Abs(m_v3Point2.y - m_v3Point1.y) > 0f)
		{
			dist = m_v3Point2.y - m_v3Point1.y;
			
			if(dist > 0f)
			{
				if(m_fScrollerCurrentLenght < m_fScrollerTotalLength )
				{					
					float distanceToMove = 0f;
					
					if((m_fScrollerTotalLength - m_fScrollerCurrentLenght) > dist * 50 * Time.deltaTime)
					{
						_LanguageBtns.transform.Translate(0,dist * 50f * Time.deltaTime,0);
						distanceToMove = dist * 50f * Time.deltaTime;
					}
					else
					{
						_LanguageBtns.transform.Translate(0,m_fScrollerTotalLength - m_fScrollerCurrentLenght, 0f);
						distanceToMove = m_fScrollerTotalLength - m_fScrollerCurrentLenght;
					}
					
					m_fScrollerCurrentLenght += distanceToMove;
					m_v3Point1 = m_v3Point2;
				}
			}
			else
			{
				if(m_fScrollerCurrentLenght > 0f)
				{
					float distanceToMove = 0f;
					
					if(m_fScrollerCurrentLenght > -dist * 50 * Time.deltaTime)
					{
						_LanguageBtns.transform.Translate(0,dist * 50 * Time.deltaTime,0f);
						distanceToMove = dist * 50f * Time.deltaTime;
					}
					else
					{
						_LanguageBtns.transform.Translate(0,-m_fScrollerCurrentLenght,0f);
						distanceToMove = -m_fScrollerCurrentLenght;
					}
						
					m_fScrollerCurrentLenght += distanceToMove;
					m_v3Point1 = m_v3Point2;
				}
			}
		}
	}
}
