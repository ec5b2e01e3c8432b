// Stand-in for the native Game Center side of GameCentreHandler: prints each request as one line
// and answers that nobody is signed in ("false").
using System;
using System.Collections.Generic;

public static class GameCentreNative
{
	public static readonly List<string> Requests = new List<string>();

	public static string SendRequest(string requestType, int value, int extra)
	{
		string request = requestType + " " + value + " " + extra;
		Requests.Add(request);
		Console.WriteLine("game center: " + request);
		return "false";
	}
}
