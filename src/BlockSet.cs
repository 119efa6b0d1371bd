using System.Collections.Generic;

/// <summary>
/// The blocks of the game.
/// </summary>
public static class BlockSet
{
	/// <summary>
	/// The blocks whose item form has another id: block id, item id.
	/// </summary>
	public static Dictionary<int, int> BlockToItemMap = new Dictionary<int, int>
	{
		{ 26, 355 },
		{ 63, 323 },
		{ 64, 324 },
		{ 83, 338 },
		{ 92, 354 }
	};
}
