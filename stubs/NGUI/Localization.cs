// Stand-in for NGUI: the localized strings, read from the text resource named by language (lines "KEY = value").
using System.Collections.Generic;
using UnityEngine;

public static class Localization
{
	const string kDefaultLanguage = "Strings/English_US";

	static string _language = kDefaultLanguage;
	static Dictionary<string, string> _strings;

	public static string language
	{
		get { return _language; }
		set
		{
			if (value == _language)
				return;
			_language = value;
			_strings = null;
		}
	}

	// The value of the key, or the key itself when the strings file lacks it.
	public static string Get(string key)
	{
		if (_strings == null)
			_strings = Load(_language);
		string value;
		return key != null && _strings.TryGetValue(key, out value) ? value : key;
	}

	static Dictionary<string, string> Load(string path)
	{
		Dictionary<string, string> strings = new Dictionary<string, string>();
		TextAsset asset = Resources.Load<TextAsset>(path);
		if (asset == null)
		{
			Debug.LogWarning("Localization: no strings file at Resources/" + path);
			return strings;
		}
		foreach (string line in asset.text.Split('\n'))
		{
			int eq = line.IndexOf('=');
			if (eq <= 0 || line.TrimStart().StartsWith("//"))
				continue;
			string key = line.Substring(0, eq).Trim();
			if (key.Length > 0)
				strings[key] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
		}
		return strings;
	}
}
