// Stand-in for the INIParser plug-in the game reads its language files with.
// The parsing itself is handed to the NuGet package ini-parser-netstandard.
using IniParser.Model;
using IniParser.Parser;
using UnityEngine;

public class INIParser
{
	IniData m_Data;

	public void Open(TextAsset asset)
	{
		m_Data = new IniDataParser().Parse(asset.text);
	}

	public string ReadValue(string section, string key, string defaultValue)
	{
		string value = m_Data == null || !m_Data.Sections.ContainsSection(section) ? null : m_Data[section][key];
		return value ?? defaultValue;
	}

	public void Close()
	{
		m_Data = null;
	}
}
