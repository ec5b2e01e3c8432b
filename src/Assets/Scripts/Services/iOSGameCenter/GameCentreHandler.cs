/*
 * Lazily creates one GameObject, kept across scene loads, that holds the handler. SendGCRequest
 * passes the request type's enum name and two integers to GameCentreNative, and hands the returned
 * string to the callback, if there is one, within the same call.
 */
using UnityEngine;

public class GameCentreHandler : MonoBehaviour
{
	public delegate void GameCentreCallBack(eGAMECENTER_REQ_TYPE eRequestType, string result);

	static GameCentreHandler mInstance = null;

	public static GameCentreHandler Instance
	{
		get {
			if(mInstance == null)
			{
				GameObject obj = new GameObject();
				obj.name = "GameCentreHandler";
				DontDestroyOnLoad(obj);
				mInstance = obj.AddComponent<GameCentreHandler>();
			}
			return mInstance;
		}
	}

	public void SendGCRequest(eGAMECENTER_REQ_TYPE eRequestType, int iValue, GameCentreCallBack callBack, int iExtraValue)
	{
		print("SendGCRequest -> " + eRequestType + " " + iValue);
		string result = GameCentreNative.SendRequest(eRequestType.ToString(), iValue, iExtraValue);
		if(callBack != null)
		{
			callBack(eRequestType, result);
		}
	}
}
