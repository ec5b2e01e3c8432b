/*
 * Fills one order's info panel with its coin value, and in the tutorial points an instruction
 * arrow at the play button, passing the arrow's callback on to the order screen's manager.
 */
using UnityEngine;

public class OrderInfoScript : MonoBehaviour
{
	public GameObject _Coin;
	public GameObject _PlayBtn;
	GameObject _OrderManager;
	public static OrderInfoScript OrderInfoScriptIns;

	void Start ()
	{
		// The instance that started most recently becomes the static one the order screen calls
		// for the tutorial.
		OrderInfoScriptIns = this;
		_OrderManager = GameObject.Find("OrderScreen");
	}

	void OnEnable()
	{
		if(PlayerPrefs.GetInt("TutorialActive") == 1)
		{
		}
	}

	public void CallTutorial()
	{
		string str = GameString.Instance.GetString("Tutorial.Msg3");
		// The localized text marks line breaks with the literal token NEWLINE.
		str = str.Replace("NEWLINE", "\n");
		HelpManager.sharedManager.showInstructionWithArrow(str, instructionDirection.Left, _PlayBtn, null, new HelpManager.HelpManagerCallBack(HelpCallBack));
	}

	public void HelpCallBack()
	{
		_OrderManager.GetComponent<OrderManagerScript> ().TutorialCallBack ();
	}

	void Update ()
	{
	}

	public void SetValuesForCoinStar (int coin)
	{
		_Coin.GetComponent<TextMesh> ().text = coin.ToString ();
	}
}
