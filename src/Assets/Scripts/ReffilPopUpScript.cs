/*
 * Lets the player pay coins to set entries of a category's comma-separated refill list in
 * PlayerPrefs to "10". SetCastValue reads that list and shows two prices, one for a single item
 * and one for all items. A press and release on either button checks the coin balance, then either
 * deducts coins and rewrites the list or reports a shortfall through the callback. A release that
 * did not start on a button closes the popup with a false callback.
 */
using UnityEngine;
using System.Collections;
using System;

public class ReffilPopUpScript : MonoBehaviour
{
	//to handle zoom animation
	Vector3 mv3_OriginalScale;

	//To handle touch for button
	GameObject _HittedObj = null;

	GameObject _ScrollManager;

	bool mbanimationEnable = false;


	public TextMesh _Cast;
	public TextMesh _CastAll;

	public GameObject _CoinPopUpPrefab;

	string m_sPFRefill;
	int m_iTextureId;
	int m_iUnlockedItems;

	public PopUpCallBack OnCallBack;

	public delegate void PopUpCallBack(bool status);

	void Start()
	{

	}
	public void SetCastValue(int textureId, int unlockedItems, string categoryName, PopUpCallBack Callback = null)
	{
		OnCallBack = Callback;

		m_iTextureId = textureId;
		m_iUnlockedItems = unlockedItems;

		// The price rises by 100 for each group of three ids: ids 1 to 3 cost 100, ids 4 to 6 cost
		// 200, and id 7 costs 300.
		int x = (textureId - 1) / 3;
		m_sPFRefill = categoryName + "Refill";

		string refill = PlayerPrefs.GetString(m_sPFRefill);
		string[] st = refill.Split(',');

		int cast = (x * 100) + 100;
		int castAll = 0;

		// Only complete groups of three unlocked items count, and "10" marks an entry that needs
		// no charge. For example, 7 unlocked items with entries 0 and 4 not at "10" cost 100 + 200
		// = 300. The list must hold that many entries.
		for (int i = 0; i < unlockedItems / 3; i++)
		{
			for (int k = 0; k < 3; k++)
			{
				if (st[(i * 3) + k] != "10")
				{
					castAll += 100 + (i * 100);
				}
			}


		}




		_ScrollManager = GameObject.Find("ScrollerPopUp");

		_Cast.text = cast.ToString();
		_CastAll.text = castAll.ToString();
	}
	void Update()
	{
		HandleTouch();
	}
	void HandleTouch()
	{
		Ray mouseRay = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;

		//Mouse button click detected
		if (Input.GetMouseButtonDown(0))
		{
			//Check for hit on button
			if (Physics.Raycast(mouseRay, out hit, float.PositiveInfinity, 1 << 8))
			{
				if (hit.collider.gameObject)
				{
					if (hit.collider.gameObject.name == "ReffilBtn" || hit.collider.gameObject.name == "ReffilAllBtn")
					{
						_HittedObj = hit.collider.gameObject;
						mv3_OriginalScale = _HittedObj.transform.localScale;

						mbanimationEnable = true;
						_HittedObj.transform.localScale = mv3_OriginalScale * 0.95f;

					}
				}
			}
		}
		// This check is not chained to the press check, so it also runs on the press frame and
		// sets the flag from that same hit.
		if (Input.GetMouseButton(0))
		{
			//Check for hit on button
			if (Physics.Raycast(mouseRay, out hit, float.PositiveInfinity, 1 << 8))
			{
				GameObject b = hit.collider.gameObject;
				if (_HittedObj != null && b != null && _HittedObj.name != b.name)
				{
					mbanimationEnable = false;
				}
				else
				{
					mbanimationEnable = true;
				}
			}

		}
		else if (Input.GetMouseButtonUp(0))
		{
			if (_HittedObj != null)
			{
				_HittedObj.transform.localScale = mv3_OriginalScale;

				if (mbanimationEnable)
				{
					SoundManagerCs.Instance.PlayButtonSound(1);
					mbanimationEnable = false;
					StartCoroutine(OnButtonClick(_HittedObj.name));
				}
				_HittedObj = null;
			}
			else
			{
				// Releasing without having pressed a refill button closes the popup and reports
				// false.
				if (OnCallBack != null)
				{
					OnCallBack(false);
				}
				Destroy(this.gameObject);
			}
		}
	}
	
	IEnumerator OnButtonClick(string btnName)
	{

		SoundManagerCs.Instance.PlayButtonSound(1);
		float delay = 0.2f;

		yield return new WaitForSeconds(delay);

		if (btnName == "ReffilBtn")
		{
			CheckCoinConditionForReffil(btnName);
		}
		else if (btnName == "ReffilAllBtn")
		{
			CheckCoinConditionForReffil(btnName);
		}
	}
	void CheckCoinConditionForReffil(string btnName)
	{
		int req = 0;
		int curCoin = PlayerPrefs.GetInt(PF.Coin);

		if (btnName == "ReffilBtn")
		{
			// The price is read back from the text that SetCastValue displayed.
			req = int.Parse(_Cast.text);
			if (req <= curCoin)
			{
				RefillUseOfItems(btnName,req);
			}
			else if (OnCallBack != null)
			{
				// Too few coins means the callback gets true and no coins or entries change.
				OnCallBack(true);
			}
		}
		else if (btnName == "ReffilAllBtn")
		{
		 	req = int.Parse(_CastAll.text);

			if (req <= curCoin)
			{
				RefillUseOfItems(btnName,req);
			}
			else if (OnCallBack != null)
			{

				OnCallBack(true);
			}
		}
		// Runs whatever the outcome, so the popup closes after every button click.
		Destroy(this.gameObject);

	}
	void RefillUseOfItems(string btnName,int ReqCoin)
	{

		PlayerPrefs.SetInt(PF.Coin, PlayerPrefs.GetInt(PF.Coin) - ReqCoin);

		string s = PlayerPrefs.GetString(m_sPFRefill);


		string[] st = s.Split(',');


		if (btnName == "ReffilBtn")
		{
			st[m_iTextureId - 1] = "10";
		}
		else if (btnName == "ReffilAllBtn")
		{
			for (int j = 0; j < m_iUnlockedItems / 3; j++)
			{
				for (int k = 0; k < 3; k++)
				{
					if (st[(j * 3) + k] != "10")
					{
						st[(j * 3) + k] = "10";
					}
				}
			}
		}

		// The list is rebuilt from its first 12 entries only, so it must hold at least 12.
		s = st[0];

		for (int i = 1; i < 12; i++)
		{
			s = s + "," + st[i];
		}

		PlayerPrefs.SetString(m_sPFRefill, s);
		print("refill value-->" + PlayerPrefs.GetString(m_sPFRefill));

		if (OnCallBack != null)
		{
			OnCallBack(false);
		}

	}
}
