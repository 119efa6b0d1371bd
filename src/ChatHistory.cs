using System.Collections.Generic;

/// <summary>
/// The lines each player has said in the chat.
/// </summary>
public static class ChatHistory
{
	private static readonly Dictionary<string, List<string>> Lines = new Dictionary<string, List<string>>();

	public static void Add(string playerName, string line)
	{
		if (!Lines.ContainsKey(playerName))
		{
			Lines[playerName] = new List<string>();
		}
		Lines[playerName].Add(line);
	}

	/// <summary>
	/// The player's lines, or null when the player has said nothing.
	/// </summary>
	public static List<string> Get(string playerName)
	{
		List<string> lines;
		return Lines.TryGetValue(playerName, out lines) ? lines : null;
	}
}
