/*
 * Manages one order slot: it generates a random order, stores it in PlayerPrefs, and shows either
 * the order's character with its coin panel or a cooldown clock timer. The order string is the
 * character number followed by one item number per unlocked category, stored under PF.DataOfOrder
 * plus the id, with its coin value under PF.CoinOfOrder and remaining cooldown seconds under
 * PF.RemainTimeFor. OrderManagerScript calls SetOrderDetails and then PlaceOrder; once a started
 * timer's object disappears, Update generates and places a new order by itself.
 */
using UnityEngine;
using System.Collections;

public class OrderScript : MonoBehaviour
{
	public GameObject _TimerPrefab;
	public GameObject _OrderInfoPrefab;
	public GameObject _GamePlayManager;
	string m_sOrderDetail;
	GameObject m_Character;
	GameObject m_Btn;
	GameObject m_CoinStar;
	GameObject m_TimerObj;
	GameObject _OrderInfoObj;
	int m_iOrderId;
	int m_iTotalItem = 5;
	int m_iTotalOrderToShow = 6;
	int m_iLevel;
	private static float m_fScreenWidth;
	private static float m_fScreenHeight;
	/// <summary>
	/// Cooldown length in seconds, 120 unless a stored remainder above zero exists.
	/// </summary>
	int _RemainingTime = 120;
	/// <summary>
	/// Set when a timer is created, so Update can watch for its object to vanish.
	/// </summary>
	bool m_bTimerStarted;
	/// <summary>
	/// Cleared by PlaceOrder to stop a running wobble early.
	/// </summary>
	bool m_bRotateAnim;

	void Start ()
	{
	}

	void OnEnable()
	{
		m_iLevel = PlayerPrefs.GetInt (PF.Level);
		m_fScreenWidth = PlayerPrefs.GetFloat (PF.ScreenWidth);
		m_fScreenHeight = PlayerPrefs.GetFloat (PF.ScreenHeight);
	}

	void Update ()
	{
		// TimerScript destroys its object at zero, which makes the timer reference false here; the
		// order is then regenerated once and shown or hidden to match the manager's selection,
		// found three parents up.
		if (m_bTimerStarted && !m_TimerObj)
		{
			m_bTimerStarted = false;
			SetOrderDetails (m_iOrderId);
			PlaceOrder (m_iOrderId);
			int selectedOrderId = transform.parent.parent.parent.GetComponent<OrderManagerScript> ().GetSelectedOrderId ();
			if(m_iOrderId == selectedOrderId)
				LoadSelectedObjectInfo (true);
			else
				LoadSelectedObjectInfo (false);
		}
	}

	public void PlaceOrder (int orderVal)
	{
		m_iOrderId = orderVal;
		m_bRotateAnim = false;
		transform.parent.eulerAngles = new Vector3 (0, 0, 0);
		// Any panel left from an earlier placement of this id is removed before a new one is made.
		if (GameObject.Find ("OrderInfo" + m_iOrderId)) 
		{
			Destroy (GameObject.Find ("OrderInfo" + m_iOrderId));
		}
		string remainTimeStr = PF.RemainTimeFor + m_iOrderId;
		// Time since the last quit is deducted first, so a cooldown that ran out while away shows
		// the order directly.
		UpdateRemainTime (remainTimeStr);
		if (PlayerPrefs.GetInt (remainTimeStr) > 0)
		{
			SetTimerForDeletedOrder();
		}
		else
		{
			transform.localScale = new Vector3 (1.75f, 2.25f, 1);
			string strData = PF.DataOfOrder + m_iOrderId;
			string orderDataStr = PlayerPrefs.GetString (strData);
			string[] orderData = orderDataStr.Split (new char[]{ ',' });
			// The first field of the order string picks the Character texture and becomes the tag
			// the manager reads as the character number.
			string textureName = "Character" + orderData [0];
			renderer.material.mainTexture = (Texture2D)Resources.Load (textureName);
			tag = orderData [0];
			_OrderInfoObj = (GameObject)Instantiate (_OrderInfoPrefab);
			_OrderInfoObj.name = "OrderInfo" + m_iOrderId;
			_OrderInfoObj.transform.parent = transform.parent.parent;
			_OrderInfoObj.transform.localScale = _OrderInfoObj.transform.parent.localScale;
			SetCoinAndStarValue ();
			LoadCharacterOnScreen (int.Parse (gameObject.tag) - 1);
		}

	}

	void UpdateRemainTime (string remainTimeStr)
	{
		// PF.QuitTime must hold a parseable date, as DateTime.Parse throws otherwise. Example: 100
		// s left and 30 s since quit leaves 70; 150 s since quit clamps to 0.
		double seconds = (System.DateTime.Now - System.DateTime.Parse (PlayerPrefs.GetString (PF.QuitTime))).TotalSeconds;
		if(seconds > 0)
		{
			PlayerPrefs.SetInt (remainTimeStr, PlayerPrefs.GetInt (remainTimeStr) - (int)seconds);
			if (PlayerPrefs.GetInt (remainTimeStr) < 0)
			{
				PlayerPrefs.SetInt (remainTimeStr, 0);
			}
		}
	}

	void SetTimerForDeletedOrder()
	{
		transform.localScale = new Vector3(1.7f, 1.7f, 1);
		renderer.material.mainTexture = (Texture2D)Resources.Load ("clock");
		string remainTimeStr = PF.RemainTimeFor + m_iOrderId;
		// A stored remainder is resumed; otherwise a fresh 120 s cooldown starts and is saved.
		if (PlayerPrefs.GetInt (remainTimeStr) > 0) 
		{
			_RemainingTime = PlayerPrefs.GetInt (remainTimeStr);
		}
		else
		{
			_RemainingTime = 120;
		}
		PlayerPrefs.SetInt (remainTimeStr, _RemainingTime);
		InstantiateTimer(remainTimeStr, _RemainingTime);
	}

	public void InstantiateTimer(string str, int remainTime)
	{
		// Any earlier timer is destroyed first, so the slot keeps only one.
		if(m_TimerObj)
		{
			Destroy(m_TimerObj);
		}
		m_TimerObj = (GameObject)Instantiate (_TimerPrefab);
		m_TimerObj.transform.parent = transform.parent.parent;
		m_TimerObj.transform.localScale = m_TimerObj.transform.parent.localScale;
		m_TimerObj.transform.position = new Vector3 (3.65f, 1.15f, -2.26f) * PlayerPrefs.GetFloat(PF.Scalefacter);
		// The timer is tagged with the order id, and m_bTimerStarted arms the regeneration in
		// Update; a remainTime of 0 ends the timer on its first update.
		m_TimerObj.tag = m_iOrderId.ToString ();
		m_bTimerStarted = true;
		m_TimerObj.GetComponent<TimerScript> ().SetTimeSpanAndStart (str, remainTime);
	}

	public void CreateOrderAfterTimeOver ()
	{
		SetOrderDetails (m_iOrderId);
	}

	public void SetOrderDetails (int orderVal)
	{
		m_iOrderId = orderVal;
		m_sOrderDetail = null;
		// Random.Range with ints excludes the upper bound, so the character is 1 to 2 up to level
		// 5, 1 to 3 above 5, 1 to 4 above 15 and 1 to 5 above 25.
		int randMax = GetMaxRangeForCharacter();
		int charVal = Random.Range (1, randMax);
		m_sOrderDetail = charVal.ToString ();
		string cat = Category.Hair;

		for (int i = 1; i <= m_iTotalItem; i++) 
		{
			if (i == 1) 
			{
				cat = Category.Hair;
			} 
			else if (i == 2) 
			{
				cat = Category.Apparel;
			}
			else if (i == 3) 
			{
				cat = Category.EyeShadow;
			}
			else if (i == 4) 
			{
				cat = Category.Lip;
			}
			else if (i == 5) 
			{
				cat = Category.Accessory;
			}
			// Categories with no unlocked items add no field, so the string length varies, for
			// example "2,3,1,4,2,1" with all five unlocked.
			int maxItemLimit = _GamePlayManager.GetComponent<GamePlayManagerScript>()._ScrollerManager.GetComponent<ItemManagerScript>().UnlockedItemAtLevel(cat);
			if (maxItemLimit != 0) 
			{
				StoreData(maxItemLimit);
			}
		}

		// A string equal to any of the six stored orders, this slot's old one included, is thrown
		// away and regenerated by recursion; otherwise it is saved on the last pass.
		for (int i = 1; i < m_iTotalOrderToShow + 1; i++) 
		{
			if (m_sOrderDetail == PlayerPrefs.GetString(PF.DataOfOrder + i))
			{
				SetOrderDetails (orderVal);
				break;
			}
			else if(i == m_iTotalOrderToShow)
			{
				string strOrder = PF.DataOfOrder + orderVal;
				PlayerPrefs.SetString(strOrder, m_sOrderDetail);
			}
		}
		GetCoinAndStarValue (m_iLevel);
	}

	int GetMaxRangeForCharacter()
	{
		int max = 3;
		if(m_iLevel > 35)
		{
			max = 6;
		}
		else if(m_iLevel > 25)
		{
			max = 6;
		}
		else if(m_iLevel > 15)
		{
			max = 5;
		}
		else if(m_iLevel > 5)
		{
			max = 4;
		}
		return max;
	}

	void GetCoinAndStarValue (int level) 
	{
		int baseCoin = GetBaseValueOfCoinAtLevel (level);
		// Integer maths: at level 1 the base is 20 and the coin is drawn from 12 to 20 inclusive.
		int minCoinOffset = baseCoin * 3 / 5;
		if(m_iLevel > 40)
		{
			minCoinOffset = baseCoin * 3 / 5;
		}
		int coinVal = Random.Range (minCoinOffset, baseCoin+1);

		// A value already used by any order, this slot's included, is redrawn, so coin values stay
		// distinct.
		for (int i = 1; i < m_iTotalOrderToShow+1; i++) 
		{
			if (coinVal == PlayerPrefs.GetInt(PF.CoinOfOrder + i)) 
			{
				GetCoinAndStarValue (level);
				break;
			} 
			else if (i == m_iTotalOrderToShow) 
			{
				string strCoin = PF.CoinOfOrder + m_iOrderId;
				PlayerPrefs.SetInt(strCoin, coinVal);
			}
		}
	}

	int GetBaseValueOfCoinAtLevel(int level)
	{
		// The base grows by 2 every 20 levels: 20 for levels 1 to 20, 22 for 21 to 40, 30 for 101
		// to 120, then 33 for 121 to 140 and 36 from 141.
		int coinValue = ((level - 1) / 20)*2 + 20;

		if(120 < level && level <= 140)
		{
			coinValue += 1;
		}
		else if(140 < level)
		{
			coinValue += 2;
		}

		return coinValue;
	}
	
	void StoreData(int maxLimit)
	{
		// Appends a random item number from 1 to maxLimit inclusive.
		int val = Random.Range (1, maxLimit + 1);
		m_sOrderDetail = m_sOrderDetail + "," + val.ToString ();
	}

	void SetCoinAndStarValue ()
	{
		string k = PF.CoinOfOrder + m_iOrderId;
		string orderDetail = PlayerPrefs.GetString (PF.DataOfOrder + m_iOrderId);
		string[] orderData = orderDetail.Split (new char[]{ ',' });
		// The panel shows the stored coin value times the number of item fields: 15 coins with
		// five items shows 75.
		int coin = PlayerPrefs.GetInt (k) * (orderData.Length-1);
		_OrderInfoObj.GetComponent<OrderInfoScript> ().SetValuesForCoinStar (coin);
	}

	void LoadCharacterOnScreen(int characterIndex)
	{
		if(m_Character)
		{
			Destroy(m_Character);
		}
		// Any earlier character is destroyed first; the new one is dressed from the stored order
		// string, and its panel stays hidden until the slot is selected.
		m_Character = CharacterManager.Instance.CreateCharacter(characterIndex);
		m_Character.name = "ReferenceObject";
		m_Character.tag = m_iOrderId.ToString ();
		m_Character.transform.parent = _OrderInfoObj.transform;
		m_Character.transform.localPosition = new Vector3 (3.65f, 0.5f, -0.3f);
		m_Character.transform.localScale = new Vector3(0.5f, 0.5f, 1);
		m_Character.GetComponent<CharacterScript>().DressUpCharacter(PlayerPrefs.GetString(PF.DataOfOrder + m_iOrderId));
		_OrderInfoObj.SetActive (false);
	}
	
	public GameObject GetReferenceCharacter(int characterIndex)
	{
		// Returns a new clone of the reference character, leaving this slot's own copy in place.
		return (GameObject)Instantiate (m_Character);
	}

	public void LoadSelectedObjectInfo(bool status)
	{
		if (_OrderInfoObj) 
		{
			_OrderInfoObj.SetActive (status);
		}
		if (m_TimerObj) 
		{
			m_TimerObj.transform.FindChild ("Message").renderer.enabled = status;
			m_TimerObj.transform.FindChild ("TimerBase").renderer.enabled = status;
			m_TimerObj.transform.FindChild ("TimerText").renderer.enabled = status;
			m_TimerObj.transform.FindChild ("SpeedUp").gameObject.SetActive (status);
		}
	}

	public void DeleteOrderInfo ()
	{
		if (_OrderInfoObj) 
		{
			Destroy(_OrderInfoObj);
		}
		// Deleting removes the panel and starts the cooldown, resuming a stored remainder if one
		// exists.
		SetTimerForDeletedOrder ();
	}

	public GameObject GetCharacterReference()
	{
		return m_Character;
	}

	public IEnumerator AnimateOrderObject(GameObject obj)
	{
		m_bRotateAnim = true;
		// The angle is tracked in zRotation because eulerAngles reads back in the 0 to 360 range.
		// The object tilts to -5, swings to 3, then settles at 0, with speed fixed from the first
		// frame's delta time; each stage snaps to its end angle even when stopped early.
		float zRotation = obj.transform.eulerAngles.z;
		float rotationSpeed = 10 * Time.deltaTime;
		while (zRotation > -5 && m_bRotateAnim)
		{
			zRotation -= rotationSpeed;
			obj.transform.eulerAngles = new Vector3(0, 0, obj.transform.eulerAngles.z - rotationSpeed);
			yield return null;
		}
		obj.transform.eulerAngles = new Vector3(0, 0, -5);
		while (zRotation < 3 && m_bRotateAnim)
		{
			zRotation += rotationSpeed;
			obj.transform.eulerAngles = new Vector3(0, 0, obj.transform.eulerAngles.z + rotationSpeed);
			yield return null;
		}
		obj.transform.eulerAngles = new Vector3(0, 0, 3);
		rotationSpeed = 5 * Time.deltaTime;
		while (zRotation > 0 && m_bRotateAnim)
		{
			zRotation -= rotationSpeed;
			obj.transform.eulerAngles = new Vector3(0, 0, obj.transform.eulerAngles.z - rotationSpeed);
			yield return null;
		}
		obj.transform.eulerAngles = new Vector3(0, 0, 0);
		m_bRotateAnim = false;
	}

	public bool getAnimStatus()
	{
		return m_bRotateAnim;
	}
}
