/*
 * Shows a level-up popup. CallPopUp fills in the level number from PlayerPrefs and the localized
 * texts, then grows the popup in from a small scale. Each frame, Update raycasts mouse input
 * against layer 8 and presses down objects tagged PopUpItem. A release over the same object waits
 * briefly, invokes the stored callback and destroys the popup.
 */
using UnityEngine;
using System.Collections;

public class LeveLUpPopUpScript : MonoBehaviour
{
	public TextMesh _LevelText;

	public TextMesh _Title;
	public TextMesh _CongratsText;
	public TextMesh _levelReachMsg;
	public TextMesh AchievementText;

	/// <summary>
	/// Object pressed on mouse down. While dragging it is compared by name, and it is used again on
	/// release.
	/// </summary>
	GameObject _HittedObj = null;

	/// <summary>
	/// True while the press is still over the pressed object; a release counts as a click only
	/// then.
	/// </summary>
	bool m_bBtnAnimEnable = false;
	Vector3 m_v3BtnOriginalScale = Vector3.zero;

	public PopUpCallBack OnCallBack;

	public delegate void PopUpCallBack();

	/// <summary>
	/// The callback, which may be null, runs once just before the popup destroys itself.
	/// </summary>
	public void CallPopUp(PopUpCallBack Callback = null)
	{
		OnCallBack = Callback;

		_LevelText.text = PlayerPrefs.GetInt(PF.Level).ToString();

		SetLanguageText();

		StartCoroutine(ScaleAnimation());


	}
	IEnumerator ScaleAnimation()
	{
		// The step is fixed from the first frame's delta time, so growth per frame does not follow
		// later frame times.
		float increaseSpeed = 2 * Time.deltaTime;

		Vector3 originalScale = this.gameObject.transform.localScale;
		this.gameObject.transform.localScale = (new Vector3(0.1f, 0.1f, 1f) * PlayerPrefs.GetFloat(PF.Scalefacter));

		// Loops until the x scale exceeds the original by at least one step, then snaps back to
		// the exact original scale.
		while (this.gameObject.transform.localScale.x - originalScale.x < increaseSpeed)
		{
			Vector3 scale = this.gameObject.transform.localScale;
			this.gameObject.transform.localScale = new Vector3(scale.x + increaseSpeed, scale.y + increaseSpeed, 1f);
			yield return null;
		}
		this.gameObject.transform.localScale = originalScale;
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
			if (Physics.Raycast(mouseRay, out hit, float.PositiveInfinity, 1 << 8))
			{
				print("hitted object in coin popup---->" + hit.collider.gameObject.name);
				if (hit.collider.gameObject.tag == "PopUpItem")
				{
					_HittedObj = hit.collider.gameObject;
					m_v3BtnOriginalScale = _HittedObj.transform.localScale;
					m_bBtnAnimEnable = true;
					// The background counts as a pressable item but is not shrunk as visual
					// feedback.
					if (hit.collider.gameObject.name != "TransparentBg")
					{
						_HittedObj.transform.localScale = m_v3BtnOriginalScale * 0.95f;
					}
				}
			}
		}
		else if (Input.GetMouseButton(0))
		{
			//Check for hit on button
			if (Physics.Raycast(mouseRay, out hit, float.PositiveInfinity, 1 << 8))
			{
				GameObject b = hit.collider.gameObject;

				// Dragging onto a differently named object cancels the click, and moving back onto
				// it re-enables the click.
				if (_HittedObj != null && _HittedObj.name != b.name)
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
		else if (Input.GetMouseButtonUp(0))
		{
			if (_HittedObj != null)
			{
				if (_HittedObj.name != "TransparentBg")
				{
					_HittedObj.transform.localScale = m_v3BtnOriginalScale;
				}
				if (m_bBtnAnimEnable)
				{
					m_bBtnAnimEnable = false;
					StartCoroutine(OnButtonClick(_HittedObj.name));
				}
			}
		}
	}
	IEnumerator OnButtonClick(string btnName)
	{
		float delay = 0.2f;
		// OrderTransparentBg closes without the 0.2 second delay that the other items use.
		if (btnName == "OrderTransparentBg")
		{
			delay = 0;
		}
		yield return new WaitForSeconds(delay);

		if (OnCallBack != null)
		{
			OnCallBack();
		}

		Destroy(this.gameObject);
	}
	private void SetLanguageText()
	{
		_Title.text = GameString.Instance.GetString("LevelUp.Title");
		_CongratsText.text = GameString.Instance.GetString("LevelUp.CongText");
		_levelReachMsg.text = GameString.Instance.GetString("LevelUp.LevelReachMsg");
		AchievementText.text = GameString.Instance.GetString("LevelUp.AchievementText");
	}
}
