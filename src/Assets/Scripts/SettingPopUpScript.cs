/*
 * Settings popup opened from the main menu. CallPopUp stores the caller's callback, reads the
 * current salon title, localizes the labels, shows the music and sound toggle states and grows the
 * panel in. Taps on layer-8 items tagged PopUpItem are dispatched by name: they toggle PlayerPrefs
 * flags, open the on-screen keyboard to rename the salon, or hand off to the language popup. While
 * the keyboard is open, touch handling stops and OnGUI reads the edit. Closing paths run the
 * callback, directly or through the language popup's relay, and destroy this object.
 */
using UnityEngine;
using System;
using System.Collections;

public class SettingPopUpScript : MonoBehaviour
{
	public GameObject _MusicBtn;
	public GameObject _SoundBtn;
	public GameObject LanguagePopupPrefab;
	/// <summary>
	/// Indices 0 and 1 are the music on and off images; 2 and 3 are the sound on and off images.
	/// </summary>
	public Texture[] textureArray = new Texture[4];
	public Texture[] FbTextureArray = new Texture[3];
	
	public TextMesh Heading;
	public TextMesh ChangeName;
	public TextMesh FB;
	public TextMesh Language;

	
	GameObject _HittedObj = null;
	Vector3 m_v3BtnOriginalScale;
	bool m_bBtnAnimEnable = false;	
	/// <summary>
	/// Invoked when the popup closes; it may be null.
	/// </summary>
	public PopUpCallBack OnCallBack = null;
	private TouchScreenKeyboard keyboard;
	string inputName;
	/// <summary>
	/// Set when the keyboard opens; while it is set, Update ignores taps and OnGUI reads the
	/// keyboard.
	/// </summary>
	bool m_bKeyBoard = false;
	/// <summary>
	/// Set once the keyboard has been seen active, so its done state is checked only after an edit
	/// session has started.
	/// </summary>
	bool m_bDoneActive = false;
	
	public void CallPopUp(PopUpCallBack Callback = null)
	{
		OnCallBack = Callback;
		inputName = PlayerPrefs.GetString(PF.GameTitle);
		SetLanguageText ();
		if(PlayerPrefs.GetInt(PF.MusicStatus) == 0)
		{
			_MusicBtn.renderer.material.mainTexture = textureArray[1];
		}
		else
		{
			_MusicBtn.renderer.material.mainTexture = textureArray[0];
		}
		
		if(PlayerPrefs.GetInt(PF.SoundStatus) == 0)
		{
			_SoundBtn.renderer.material.mainTexture = textureArray[3];
		}
		else
		{
			_SoundBtn.renderer.material.mainTexture = textureArray[2];
		}
		
		StartCoroutine(ScaleAnimation());
	}
	
	IEnumerator ScaleAnimation()
	{
		// The target is the prefab scale times Scalefacter. The panel starts at 0.1 and grows by a
		// fixed step each frame until it passes the target by one step, then snaps to it. With a
		// target of 1.2 and a step of 0.033, this takes about 35 frames.
		float speed = 2 * Time.deltaTime;
		Vector3 originalScale = gameObject.transform.localScale * PlayerPrefs.GetFloat (PF.Scalefacter);
		gameObject.transform.localScale = new Vector3(0.1f,0.1f,1);
		while (gameObject.transform.localScale.x - originalScale.x < speed)
		{
			Vector3 scale = gameObject.transform.localScale;
			gameObject.transform.localScale = new Vector3(scale.x + speed,scale.y + speed, 1);		
			yield return null;
		}
		gameObject.transform.localScale = originalScale;
	}
	
	// Update is called once per frame
	void Update ()
	{	
		if(m_bKeyBoard == false)
		{
			HandleTouch();
		}
	}	
		
	/// <summary>
	/// Same press, drag and release tracking as the main menu, but on layer 8. The full-screen
	/// TransparentBg is never shrunk, and the pressed object is cleared after every release.
	/// </summary>
	void HandleTouch()
	{		
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		
		if(Input.GetMouseButtonDown(0))
		{		
			if(Physics.Raycast(ray, out hit, Mathf.Infinity, 1 << 8))
			{			
				if(hit.collider.gameObject.tag == "PopUpItem")
				{
					_HittedObj = hit.collider.gameObject;
					m_v3BtnOriginalScale = _HittedObj.transform.localScale;
					m_bBtnAnimEnable = true;
					if(_HittedObj.name != "TransparentBg")
					{
						_HittedObj.transform.localScale = m_v3BtnOriginalScale * 0.95f;
					}
				}
			}					
		}
		else if(Input.GetMouseButton(0))
		{			
			if(Physics.Raycast(ray, out hit, Mathf.Infinity, 1 << 8))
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
				if(_HittedObj.name != "TransparentBg")
				{
					_HittedObj.transform.localScale = m_v3BtnOriginalScale;	
				}
				if(m_bBtnAnimEnable)
				{				
					m_bBtnAnimEnable = false;
					StartCoroutine(OnButtonClick(_HittedObj.name));
				}
				_HittedObj = null;
			}					
		}		
	}
	
	IEnumerator OnButtonClick(string btnName)
	{
		float delay = 0.2f;
		// A tap on the background closes the popup at once; other buttons wait 0.2 s first.
		if(btnName == "TransparentBg")
		{
			delay = 0f;
			btnName = "CloseBtn";
		}
		
		yield return new WaitForSeconds(delay);		
		if(btnName == "CloseBtn")
		{			
			if(OnCallBack!=null)
			{
				OnCallBack();
			}
			GameObject.Destroy(gameObject);
		}
		
		else if(btnName == "MusicBtn")
		{
			if(PlayerPrefs.GetInt(PF.MusicStatus) == 1)
			{
				PlayerPrefs.SetInt(PF.MusicStatus,0);
				_MusicBtn.renderer.material.mainTexture = textureArray[1];
			}
			else
			{
				PlayerPrefs.SetInt(PF.MusicStatus,1);
				_MusicBtn.renderer.material.mainTexture = textureArray[0];
			}
			// Music changes take effect immediately. The sound branch below only updates the pref,
			// which SoundManagerCs checks each time it plays an effect.
			SoundManagerCs.Instance.SetMusicStatus(PlayerPrefs.GetInt(PF.MusicStatus));
		}
		
		else if(btnName == "SoundEffectBtn")
		{
			if(PlayerPrefs.GetInt(PF.SoundStatus) == 1)
			{
				PlayerPrefs.SetInt(PF.SoundStatus,0);
				_SoundBtn.renderer.material.mainTexture = textureArray[3];
			}
			else
			{
				PlayerPrefs.SetInt(PF.SoundStatus,1);
				_SoundBtn.renderer.material.mainTexture = textureArray[2];
			}
		}
		
		else if(btnName == "SalonBtn")
		{
			m_bKeyBoard = true;
			// Prefilled with the current title; OnGUI picks up the result.
			keyboard = TouchScreenKeyboard.Open(inputName, TouchScreenKeyboardType.NamePhonePad);
		}
		
		else if(btnName == "LanguageBtn")
		{
			GameObject LanguagePopUp = Instantiate(LanguagePopupPrefab) as GameObject ;
			// The language popup gets a relay to this popup's callback, so the caller still hears
			// about the close even though this object is destroyed right after.
			LanguagePopUp.GetComponent<LanguageSelectPopupScript>().CallPopUp(CallBackFromLanguagePopUp);
			GameObject.Destroy(gameObject);
			
		}

	}
	
	void CallBackFromLanguagePopUp(  )
	{
		if(OnCallBack!=null)
			{
				OnCallBack();
			}
	}
	/// <summary>
	/// Copies the keyboard text while the keyboard is open. When done, the name is trimmed, cut to
	/// 32 characters or replaced by "Fashion Salon" if empty, and saved as the game title; then the
	/// callback runs and the popup closes. For example, "  Glam Spot  " is saved as "Glam Spot".
	/// </summary>
	void OnGUI()
	{
		if(m_bKeyBoard == true)
		{
			if(keyboard.active)
			{
				m_bDoneActive = true;
				inputName = keyboard.text;
			}
		}
		
		if(m_bDoneActive == true)
		{
			if(keyboard.done)
			{
				m_bDoneActive = false;
				inputName = inputName.Trim();
				if(inputName.Length > 32)
				{
					inputName = inputName.Remove(32);
				}
				else if(inputName.Length == 0)
				{
					inputName = "Fashion Salon";
				}
				
				
				PlayerPrefs.SetString(PF.GameTitle,inputName);
				
				if(OnCallBack!=null)
				{
					OnCallBack();
				}
				GameObject.Destroy(gameObject);		
			}
		}
	}
	
	void SetLanguageText ()
	{
		Heading.text = GameString.Instance.GetString ("Settings.Title");
		ChangeName.text = GameString.Instance.GetString ("Settings.ChangeName");
		Language.text = GameString.Instance.GetString ("Settings.Language");
	}
	
	public delegate void PopUpCallBack();	
}
