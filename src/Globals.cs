using Assets.Scripts.Tools.FileProcessing;
using System;

using UnityEngine;

/// <summary>
/// Container of the global static variables of the game.
/// </summary>
public class Globals
{
	/// <summary>
	/// IsMultiplayerMode
	/// </summary>
	public static bool IsMultiplayerMode { get; set; }


	private static MapType _mapType;
	private static GameType _gameType;

    /// <summary>
	/// DigTime
	/// </summary>
	public static float DigTime
	{
		// Multiplayer Creative gives 2.2, single-player Creative gives 0.3, and Survival gives
		// 0.75 whether or not multiplayer is on.
		get { return IsMultiplayerMode && _gameType == GameType.Creative ? 2.2f : _gameType == GameType.Creative ? 0.3f : 0.75f; }
	}

	/// <summary>
	/// Gets/sets the map type.
	/// </summary>
	public static MapType MapType
	{
		get { return _mapType; }
		set { _mapType = value; }
	}

	/// <summary>
	/// Gets/sets the game type.
	/// </summary>
	public static GameType GameType
	{
		get { return _gameType; }
		set { _gameType = value; }
	}

	/// <summary>
	/// Determines the game is survival or not 
	/// </summary>
	public static bool IsSurvival
	{
		// This reads the GameType property, which is equivalent to reading _gameType directly.
		get { return GameType == GameType.Survival; }
	}

	/// <summary>
	/// Determines the game is generated or not
	/// </summary>
	public static bool IsGenerated
	{
		get
		{
			switch (MapType)
			{
				case MapType.Saved:
					return false;
				case MapType.Random:
				case MapType.Flat:
					return true;
				default:
					// Any MapType value other than Saved, Random or Flat throws, including a value
					// cast from an out-of-range integer.
					throw new ArgumentOutOfRangeException();
			}
		}
	}

	/// <summary>
	/// The InteractionDistance property is used to access 
	/// the constant value of the interaction radius of the player.
	/// </summary>
	public static float InteractionDistance
	{
		get
		{
			// Creative reach is 10 units and Survival reach is 6. The value is read live, so
			// changing GameType changes reach at once.
			return _gameType == GameType.Creative ? 10.0f : 6.0f;
		}
	}

	/// <summary>
	/// Save game data
	/// </summary>
	public static SavedGame SavedGame { get; set; }

	/// <summary>
	/// World name
	/// </summary>
	public static string WorldName { get; set; }

	public static bool IsGameMode { get; set; }
}
