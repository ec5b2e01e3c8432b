/*
 * A coin-purchase pop-up. CallPopUp stores an optional callback, sets the localized heading and
 * starts a grow-in animation. Update then polls mouse or touch input every frame. A press on a
 * "PopUpItem" object on layer 8 is tracked through hold and release. A completed click starts
 * OnButtonClick, which sends a consumable purchase request for the CoinBase buttons, runs the
 * callback and destroys the pop-up.
 */
using UnityEngine;
using System.Collections;

public class CoinPurchasePopUpScript : MonoBehaviour {
	
	/// <summary>
	/// True only while the pointer still rests on the object it pressed; a release with it false
	/// does not count as a click.
	/// </summary>
	bool				m_bBtnAnimEnable;
	Vector3 			m_v3BtnOriginalScale;
    
	public delegate void PopUpCallBack ();
	
	public PopUpCallBack OnCallBack;

	string m_sTag;
		
		
	public TextMesh Heading;
	
	/// <summary>
	/// The object under the last accepted press. It is not cleared after release.
	/// </summary>
	GameObject _HittedObj=null;
		void Update () 
	{  
		
		HandleTouch();
		
	}
	
	public void CallPopUp (PopUpCallBack Callback = null)
	{
		OnCallBack = Callback;
		
		SetLanguageText();
		StartCoroutine(ScaleAnimation()); 		
		
	}	
	// custom scale animation
	IEnumerator ScaleAnimation()
	{
		// The step is taken from the first frame's delta time and kept fixed. With 60 frames per
		// second, each frame adds about 0.033 to the scale.
		float speed = 2f * Time.deltaTime;
		// The target is the current scale multiplied by the saved scale factor.
		Vector3 originalScale = gameObject.transform.localScale*PlayerPrefs.GetFloat(PF.Scalefacter);
		
		gameObject.transform.localScale = new Vector3(0.1f,0.1f,1);
		// The loop stops once the x scale passes the target by at least one step. The last line
		// then snaps it back to the exact target, removing the overshoot.
		while(gameObject.transform.localScale.x  - originalScale.x < speed)
		{
			Vector3 scale = gameObject.transform.localScale;
			
			gameObject.transform.localScale = new Vector3(scale.x+speed,scale.y+speed,1);
			yield return null;
		}
		gameObject.transform.localScale = originalScale;
	}
	void HandleTouch()
	{
		RaycastHit hitInfo;    
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		//check for touch or mouse the game
		if(Input.GetMouseButtonDown(0)) 
		{ 
			// The mask 1 << 8 limits the hit test to layer 8.
			if(Physics.Raycast(ray ,out hitInfo, Mathf.Infinity, 1 << 8))
			{
				
				print ("hitted object in coin popup---->"+hitInfo.collider.gameObject.name);
				if(hitInfo.collider.gameObject.tag == "PopUpItem")
				{
					_HittedObj = hitInfo.collider.gameObject;
					m_v3BtnOriginalScale = _HittedObj.transform.localScale;
					m_bBtnAnimEnable = true;
					if(hitInfo.collider.gameObject.name != "TransparentBg")
					{
						// Buttons shrink to 95% while pressed; the background behind them does
						// not.
						_HittedObj.transform.localScale = m_v3BtnOriginalScale*0.95f;				
					}
				}
				
				
			}
			
		}
		///******* On mouse hold *********
		else if(Input.GetMouseButton(0)) 
		{ 
			
			if(Physics.Raycast(ray ,out hitInfo, Mathf.Infinity, 1 << 8))
			{
				GameObject Obj = hitInfo.collider.gameObject;
				
				// Dragging onto another object cancels the click, and dragging back onto the
				// pressed one re-arms it. The check compares names, so two objects with the same
				// name count as one.
				if( _HittedObj !=null && _HittedObj.name != Obj.name)
				{
					m_bBtnAnimEnable = false;
					
				}
				else{
					m_bBtnAnimEnable = true;
				}
				
			}
			else{
				m_bBtnAnimEnable = false;
			}		
			
		}
		
		///******* On mouse up *********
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
			}
		}
	}
	
	IEnumerator OnButtonClick (string btnName)
	{
		float delay = 0.2f;		
		
		
		// The 0.2-second wait lets the pressed-button scale reset be seen, except on the
		// background.
		if(btnName == "TransparentBg"){ delay = 0f;}
		yield return new WaitForSeconds(delay); 
		
		if(btnName == "CoinBase1")
		{
			// The string argument chooses the coin pack, "1" to "3", matching the CoinBase button
			// number.
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, "1", null);
		}
		else if(btnName == "CoinBase2")
		{
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, "2", null);
		}
		else if(btnName == "CoinBase3")
		{
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, "3", null);
		}		
			
		// Every accepted click reaches this point, including a click on the background. So any
		// click closes the pop-up after the callback runs.
		if(OnCallBack !=null)
			OnCallBack();		
		
		Destroy( gameObject);		
		
	}
	
	void SetLanguageText()
	{
		string temp = GameString.Instance.GetString("CoinPurchase.Title");
		// Localized strings mark line breaks with the literal token "NEWLINE".
		temp = temp.Replace("NEWLINE","\n");
		Heading.text = temp;
	}
	
}
