using UnityEngine;

/// <summary>
/// The game's log, each line marked with the part of the game it comes from.
/// </summary>
public static class Logger
{
	public enum LogComponents
	{
		EntityMob,
		GuiComponent,
		GameplayLoggerComponent
	}

	public static void Log(LogComponents component, string message)
	{
		Debug.Log(component + ": " + message);
	}

	public static void LogWarning(LogComponents component, string message)
	{
		Debug.LogWarning(component + ": " + message);
	}
}
