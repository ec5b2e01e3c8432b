using System;
using System.Globalization;
using UnityEngine;

// The example host: `dotnet run --project player`, then one command a line:
// tap NAME [TAG] | drag NAME [TAG] DY | type TEXT | key Escape | wait SECONDS | prefs | quit
public static class Program
{
	// The salon is kept here between runs, as Unity keeps PlayerPrefs on the device.
	const string PrefsFile = "FashionSalon.prefs";

	public static void Main(string[] args)
	{
		if (Array.IndexOf(args, "--log") >= 0)
			Debug.log = Console.WriteLine;
		SalonPlayer.RealTime = true;
		SalonPlayer.Start(Environment.TickCount, PrefsFile);
		Console.Write(SalonPlayer.Screen());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			if (words[0] == "quit")
				break;
			string answer = Run(words, line.Trim());
			if (answer != null)
				Console.WriteLine(answer);
			if (words[0] != "prefs")
				Console.Write(SalonPlayer.Screen());
		}
		SalonPlayer.Quit(PrefsFile);
	}

	static string Run(string[] words, string line)
	{
		switch (words[0])
		{
			case "tap":
				return words.Length < 2 ? "tap NAME [TAG]" : SalonPlayer.Tap(words[1], words.Length > 2 ? words[2] : null);
			case "drag":
				if (words.Length < 3 || !float.TryParse(words[words.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out float dy))
					return "drag NAME [TAG] DY";
				return SalonPlayer.Drag(words[1], words.Length > 3 ? words[2] : null, dy);
			case "type":
				return SalonPlayer.Type(line.Length > 5 ? line.Substring(5) : "");
			case "key":
				return words.Length > 1 && Enum.TryParse(words[1], out KeyCode key) ? RunKey(key) : "key Escape";
			case "wait":
				if (words.Length < 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
					return "wait SECONDS";
				SalonPlayer.Wait(seconds);
				return null;
			case "prefs":
				return SalonPlayer.Prefs();
			default:
				return "commands: tap NAME [TAG], drag NAME [TAG] DY, type TEXT, key Escape, wait SECONDS, prefs, quit";
		}
	}

	static string RunKey(KeyCode key)
	{
		SalonPlayer.Key(key);
		return null;
	}
}
