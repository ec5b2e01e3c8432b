/*
 * A pop-up showing today's coins, stars and orders and progress toward the next level. CallPopUp
 * stores an optional callback and fills the localized labels. It then resets the daily counters if
 * the date has moved forward, fills the record and level bar, and starts the grow-in animation.
 * Update polls pointer input with the same press, hold and release tracking as the other pop-ups.
 * Every completed click runs the callback and destroys the pop-up.
 */
using UnityEngine;
using System;
using System.Collections;

public class GamePlayedRecordScript : MonoBehaviour {
	
	
	public delegate void PopUpCallBack ();
	
	public PopUpCallBack OnCallBack;
	public GameObject _BarMask;
	public TextMesh	_CoinEarnedText;
	public TextMesh	_StarEarnedText;
	public TextMesh	_OrderServedText;
	public TextMesh	_CurrentStarText;
	public TextMesh	_LevelText;
	public TextMesh _MsgTextCoin;
	public TextMesh _MsgTextStar;
	public TextMesh _MsgTextOrder;
	public TextMesh _MsgTextReward;

	GameObject _HittedObj;
	Vector3 			m_v3BtnOriginalScale;
	bool				m_bBtnAnimEnable;
	/// <summary>
	/// Stars needed for the current level, computed as level times 50.
	/// </summary>
	int		m_iReqStarToLevelUp;
	
	public void CallPopUp (PopUpCallBack Callback = null)
	{
		OnCallBack = Callback;
		
		SetLanguageText();
		SetTodayPlayedRecord();
		StartCoroutine(ScaleAnimation()); 		
		
	}
	
	void SetTodayPlayedRecord()
	{
		// The date parts are compared one by one against the stored ones. For example, stored day
		// 20 of month 3 and today day 5 of month 4 triggers a reset because the month is greater.
		// On first run the stored values read as 0, so the counters start at zero.
		if (DateTime.Now.Day > PlayerPrefs.GetInt(PF.Day) || DateTime.Now.Month > PlayerPrefs.GetInt(PF.Month) || DateTime.Now.Year > PlayerPrefs.GetInt(PF.Year)) {
			
			
			PlayerPrefs.SetInt(PF.Day,DateTime.Now.Day);
			PlayerPrefs.SetInt(PF.Month,DateTime.Now.Month);
			PlayerPrefs.SetInt(PF.Year,DateTime.Now.Year);
			
			PlayerPrefs.SetInt(PF.TodayCoinsEarned,0);
			PlayerPrefs.SetInt(PF.TodayStarsEarned,0);
			PlayerPrefs.SetInt(PF.TodayOrdersServed,0);
		}
		
		_CoinEarnedText.text = PlayerPrefs.GetInt(PF.TodayCoinsEarned).ToString();
		_StarEarnedText.text = PlayerPrefs.GetInt(PF.TodayStarsEarned).ToString();
		_OrderServedText.text = PlayerPrefs.GetInt(PF.TodayOrdersServed).ToString();
		
		SetLevelDetails();
	}
	
	// custom scale animation
	IEnumerator ScaleAnimation()
	{
		// The step stays fixed at the first frame's delta time, and the scale snaps to the exact
		// target after the loop overshoots.
		float speed = 2f * Time.deltaTime;
		Vector3 originalScale = gameObject.transform.localScale*PlayerPrefs.GetFloat(PF.Scalefacter);
		
		gameObject.transform.localScale = new Vector3(0.1f,0.1f,1);
		while(gameObject.transform.localScale.x - originalScale.x < speed)
		{
			Vector3 scale = gameObject.transform.localScale;
			
			gameObject.transform.localScale = new Vector3(scale.x+speed,scale.y+speed,1);
			yield return null;
		}
		gameObject.transform.localScale = originalScale;
	}
	
	void SetLevelDetails()
	{		
		
		m_iReqStarToLevelUp = PlayerPrefs.GetInt(PF.Level)*50;
		Vector3 positionimg = _BarMask.transform.localPosition;		
		Vector3 scaleimg = _BarMask.transform.localScale;
		
		// The mask slides right by the fraction of stars earned times its own width. For example,
		// level 3 needs 150 stars, so 75 stars gives 0.5, and a mask scaled 4 wide moves 2 units.
		// The float cast keeps the fraction from being truncated to 0.
		_BarMask.transform.localPosition = new Vector3( positionimg.x + ((float)PlayerPrefs.GetInt(PF.Star)/m_iReqStarToLevelUp)*scaleimg.x,positionimg.y,positionimg.z);
		
		
		_LevelText.text = PlayerPrefs.GetInt(PF.Level).ToString();
		// Shown as "earned/required", for example "75/150".
		_CurrentStarText.text = PlayerPrefs.GetInt(PF.Star)+"/"+m_iReqStarToLevelUp;
	}
	
	
	
	
	void Update () 
	{  
		
		HandleTouch();
		
		
		
	}
	

	void HandleTouch()
	{
		RaycastHit hitInfo;    
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		//check for touch or mouse the game
		if(Input.GetMouseButtonDown(0)) 
		{ 
			// Only layer-8 objects tagged "PopUpItem" can start a press.
			if(Physics.Raycast(ray ,out hitInfo, Mathf.Infinity, 1 << 8))
			{
				if(hitInfo.collider.gameObject.tag == "PopUpItem")
				{
					_HittedObj = hitInfo.collider.gameObject;
					m_v3BtnOriginalScale = _HittedObj.transform.localScale;
					m_bBtnAnimEnable = true;
					if(hitInfo.collider.gameObject.name != "TransparentBg")
					{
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
					
					// Moving onto an object with a different name disarms the click, and returning
					// re-arms it. Releasing while disarmed does nothing.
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
			
			if(_HittedObj != null )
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

		// The background closes at once, while buttons wait 0.2 seconds so their scale reset
		// shows.
		if(btnName == "TransparentBg"){ delay = 0f;}
		yield return new WaitForSeconds(delay); 
		if(btnName == "CloseBtn")
		{
			
		}
		// Any accepted click, on a button or the background, ends here, so the pop-up always
		// closes.
		if(OnCallBack != null)
			OnCallBack();
		
		Destroy( gameObject);
		
	}
	
	void	SetLanguageText()
	{
		// Each label replaces the "NEWLINE" token with a real line break before display.
		string temp = GameString.Instance.GetString("GameRecord.OrderProcessed");
		temp = temp.Replace("NEWLINE","\n");
		_MsgTextOrder.text = temp;
		
		temp = GameString.Instance.GetString("GameRecord.CoinEarned");
		temp = temp.Replace("NEWLINE","\n");
		_MsgTextCoin.text = temp;
		
		temp = GameString.Instance.GetString("GameRecord.StarEarned");
		temp = temp.Replace("NEWLINE","\n");
		_MsgTextStar.text = temp;
		
		temp = GameString.Instance.GetString("GameRecord.Reward");
		temp = temp.Replace("NEWLINE","\n");
		_MsgTextReward.text = temp;
		
	}
}
