/*
 * Lazily creates one GameObject, kept across scene loads, that holds the handler. SendRequest
 * passes the request type's enum name and the data string to ExternalInterfaceNative, then hands
 * the returned string to the optional callback together with the original request, all within the
 * same call.
 */
using UnityEngine;

public class ExternalInterfaceHandler : MonoBehaviour
{
	public delegate void ExternalInterfaceCallBack(eEXTERNAL_REQ_TYPE eRequestType, string strRequestedData, string result);

	static ExternalInterfaceHandler mInstance = null;

	public static ExternalInterfaceHandler Instance
	{
		get {
			if(mInstance == null)
			{
				GameObject obj = new GameObject();
				obj.name = "ExternalInterfaceHandler";
				DontDestroyOnLoad(obj);
				mInstance = obj.AddComponent<ExternalInterfaceHandler>();
			}
			return mInstance;
		}
	}

	public void SendRequest(eEXTERNAL_REQ_TYPE eRequestType, string strRequestedData, ExternalInterfaceCallBack callBack = null)
	{
		print("SendRequest -> " + eRequestType + " " + strRequestedData);
		string result = ExternalInterfaceNative.SendRequest(eRequestType.ToString(), strRequestedData);
		if(callBack != null)
		{
			callBack(eRequestType, strRequestedData, result);
		}
	}
}
