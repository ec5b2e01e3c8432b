/*
 * Shows a scrollable credits text in a popup that grows in from a small scale and closes when any
 * tagged popup item is tapped. CallPopUp must run after the popup is created: it stores the
 * callback, works out the scroll limit, adjusts the layout when the Scalefacter value is above 1,
 * fills the text and heading, and starts the grow animation. Each frame HandleTouch raycasts
 * against layer 8, arms an item on press, scrolls the text through ScrollItems while TextBase is
 * dragged, and on release starts OnButtonClick, which calls the callback and destroys the popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class InfoCreditPopUpScript : MonoBehaviour {
	public GameObject _Details;
	public GameObject _Camera;
	public TextMesh Heading;
	
	private GameObject _HittedObj;
	Vector3 m_v3BtnOriginalScale;
	bool m_bBtnAnimEnable;
	/// <summary>
	/// Scroll limit in world units and how far the text has moved up. ScrollItems keeps the second
	/// value between 0 and the first.
	/// </summary>
	float m_fScrollerTotalLength;
	float m_fScrollerCurrentLenght;
	
	/// <summary>
	/// Drag points on TextBase: Point1 is the anchor and Point2 is the latest hit.
	/// </summary>
	Vector3 m_v3Point1;
	Vector3 m_v3Point2;
	
	float dist;
	
	string m_sCredit = "Fashion Salon V.1.0\nTelvator Edutainment Pvt Ltd\n\nCREDITS\n\nAlex Morgan\nJamie Lane\nSam Carter\nRiley Brooks\nTaylor Quinn\nJordan Blake" +
		"\nCasey Reed";
	
	public PopUpCallBack OnCallBack;
	public delegate void PopUpCallBack();
	
	public void CallPopUp(PopUpCallBack Callback = null)
	{
		OnCallBack = Callback;
		
		// The limit is one unit per line break beyond eight. The credit text has 11 breaks, which
		// gives 3 units.
		int count = 0;
		foreach(char c in m_sCredit)
		{
			if(c == '\n')
				count++;
		}
		m_fScrollerTotalLength = (count-8) * 1f;

		// When Scalefacter is above 1, the popup camera's viewport shrinks, the text moves, and
		// the limit grows by 2.5 units (3 becomes 5.5).
		if(PlayerPrefs.GetFloat(PF.Scalefacter) > 1f)
		{
			_Camera.camera.rect = new Rect(0.24f, 0.145f, 0.53f, 0.63f);		
			_Details.transform.localPosition = new Vector3(0f,3.75f,-2.09f);	
			m_fScrollerTotalLength += 2.5f;	
		}
		
		//Intialize message
		_Details.GetComponent<TextMesh>().text = m_sCredit;
		SetLanguageText();
		//Scale Animation
		StartCoroutine(ScaleAnimation());
	}
	
	IEnumerator ScaleAnimation()
	{
		// The step is taken from the first frame's deltaTime and then used every frame. At 0.02 s
		// it adds 0.04 per frame, so a target of 1 is passed after about 24 frames. The text grows
		// at 0.24 of that rate, from 0.024 toward 0.24.
		float speed = 2f * Time.deltaTime;
		
		Vector3 originalScale = this.gameObject.transform.localScale * PlayerPrefs.GetFloat(PF.Scalefacter);
		
		gameObject.transform.localScale = new Vector3(0.1f,0.1f,1f);
		
		_Details.transform.localScale = new Vector3(0.024f,0.024f,1f);
		
		while((gameObject.transform.localScale.x - originalScale.x) < speed)
		{
			Vector3 localScale = gameObject.transform.localScale;
			gameObject.transform.localScale = new Vector3((localScale.x + speed),(localScale.y + speed),1.0f);
		
			localScale = _Details.transform.localScale;
			_Details.transform.localScale = new Vector3((localScale.x + speed * 0.24f),(localScale.y + speed * 0.24f),1.0f);
			yield return 0;
		}	
		this.gameObject.transform.localScale = originalScale;		
		_Details.transform.localScale = new Vector3(0.24f,0.24f,1f);
	}
	
	// Update is called once per frame
	void Update () 
	{
		HandleTouch();
	}
	
	void HandleTouch()
	{
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		
		RaycastHit hit;
		if(Input.GetMouseButtonDown(0))	
		{
			if(Physics.Raycast(ray, out hit, float.PositiveInfinity, 1 << 8))
			{
				if(hit.collider.gameObject.tag == "PopUpItem")
				{					
					m_v3BtnOriginalScale = (_HittedObj = hit.collider.gameObject).transform.localScale;
					
					m_bBtnAnimEnable = true;
					
					// The background is armed like a button but is not shrunk.
					if(hit.collider.gameObject.name != "TransparentBg")
					{
						_HittedObj.transform.localScale = m_v3BtnOriginalScale * 0.95f;	
					}					
				}				
				else if(hit.collider.gameObject.name == "TextBase")
				{					
					_HittedObj = hit.collider.gameObject;
					
					m_v3Point1 = hit.point;
				}
			}
		}		
		else if(Input.GetMouseButton(0))
		{
					
			// Because the branches are chained with else, this runs only on frames after the
			// press. Dragging over TextBase scrolls; moving onto an object with another name, or
			// off layer 8, disarms the item.
			if(Physics.Raycast(ray, out hit, float.PositiveInfinity, 1 << 8))
			{
				GameObject _Obj = hit.collider.gameObject;
				
				if(_Obj.name == "TextBase" && _HittedObj && _HittedObj.name == "TextBase")
				{
					m_v3Point2 = hit.point;
					ScrollItems();
				}
				else if(_HittedObj != null && _HittedObj.name != _Obj.name)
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
				if(_HittedObj.name == "CloseBtn")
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
		// Every armed item closes the popup: after 0.2 s, or at once for TransparentBg, the
		// callback runs and the popup is destroyed.
		float delay = 0.2f;
		if(btnName == "TransparentBg")
			delay = 0f;		
		
		yield return new WaitForSeconds(delay);	
			
		if(btnName == "CloseBtn")
		{
			
		}
		if(OnCallBack != null)
		{
			OnCallBack();	
		}
		Destroy(this.gameObject);
	}
	
	void ScrollItems()
	{
		// Moves the text by the drag delta times 50 times deltaTime, clamped to the limit. For
		// example, a delta of 0.1 at 0.02 s moves 0.1 units, but if only 0.05 is left it moves
		// 0.05. The anchor advances only when the text moves, so at a limit the drag keeps being
		// measured from the last point where scrolling happened.
		if(Mathf.Abs(m_v3Point2.y - m_v3Point1.y) > 0f)
		{
			dist = m_v3Point2.y - m_v3Point1.y;
			
			if(dist > 0f)
			{
				if(m_fScrollerCurrentLenght < m_fScrollerTotalLength)
				{					
					float distanceToMove = 0f;
					
					if((m_fScrollerTotalLength - m_fScrollerCurrentLenght) > dist * 50f * Time.deltaTime)
					{
						_Details.transform.Translate(0f, dist * 50f * Time.deltaTime, 0f);
						distanceToMove = dist * 50f * Time.deltaTime;
					}
					else
					{
						_Details.transform.Translate(0f, m_fScrollerTotalLength - m_fScrollerCurrentLenght, 0f);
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
					
					if(m_fScrollerCurrentLenght > -dist * 50f * Time.deltaTime)
					{
						_Details.transform.Translate(0f, dist * 50f * Time.deltaTime, 0f);
						distanceToMove = dist * 50f * Time.deltaTime;
					}
					else
					{
						_Details.transform.Translate(0f, -m_fScrollerCurrentLenght, 0f);
						distanceToMove = -m_fScrollerCurrentLenght;
					}
						
					m_fScrollerCurrentLenght += distanceToMove;
					m_v3Point1 = m_v3Point2;
				}
			}
		}
	}
	/// <summary>
	/// GameString must already have loaded its strings, or GetString throws.
	/// </summary>
	void SetLanguageText()
	{
		Heading.text = (GameString.Instance.GetString("Informations.Title"));
	}
}
