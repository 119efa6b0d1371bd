using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's strings, read from the key=value lines of Resources/Language.
/// </summary>
public static class Language
{
	private static Dictionary<string, string> _strings;

	/// <summary>
	/// The string for the key, or the key itself when there is none.
	/// </summary>
	public static string Get(string key)
	{
		if (_strings == null)
		{
			_strings = new Dictionary<string, string>();
			foreach (var line in Resources.Load<TextAsset>("Language").text.Split('\n'))
			{
				var separator = line.IndexOf('=');
				if (separator > 0) _strings[line.Substring(0, separator)] = line.Substring(separator + 1).TrimEnd('\r');
			}
		}
		string value;
		return _strings.TryGetValue(key, out value) ? value : key;
	}
}
