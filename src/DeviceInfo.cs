using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// What the game needs to know of the device it runs on.
/// </summary>
public static class DeviceInfo
{
	/// <summary>
	/// The Android API level, from the system's name ("... / API-19"); 0 elsewhere.
	/// </summary>
	public static int ApiLevel
	{
		get
		{
			var match = Regex.Match(SystemInfo.operatingSystem, @"API-(\d+)");
			return match.Success ? int.Parse(match.Groups[1].Value) : 0;
		}
	}

	/// <summary>
	/// Whether the screen's height is at least three quarters of its width.
	/// </summary>
	public static bool Is3To4RatioOrBigger
	{
		get { return Screen.height * 4 >= Screen.width * 3; }
	}
}
