using UnityEngine;

/// <summary>
/// Where the game keeps its options and data.
/// </summary>
public static class OptionsStorage
{
	public static string PersistentDataPath
	{
		get { return Application.persistentDataPath; }
	}
}
