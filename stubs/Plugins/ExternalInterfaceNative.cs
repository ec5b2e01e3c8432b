// Stand-in for the native (iOS) side of ExternalInterfaceHandler: the store, the ads, the native
// popups and ask-friends. Each request is printed as one line. The store answers every purchase
// unpaid ("false") unless a test's own call pays the next one; everything else answers "false".
using System;
using System.Collections.Generic;

public static class ExternalInterfaceNative
{
	public static readonly List<string> Requests = new List<string>();
	static bool s_PayNextPurchase;

	public static void PayNextPurchase()
	{
		s_PayNextPurchase = true;
	}

	public static string SendRequest(string requestType, string requestedData)
	{
		string request = requestType + (requestedData == "" ? "" : " " + requestedData);
		Requests.Add(request);
		Console.WriteLine("native: " + request);
		bool paid = requestType.StartsWith("InApp") && s_PayNextPurchase;
		if (requestType.StartsWith("InApp"))
			s_PayNextPurchase = false;
		return paid ? "true" : "false";
	}
}
