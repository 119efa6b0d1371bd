using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The world's blocks, with the light of each.
/// </summary>
public class Map
{
	private readonly Dictionary<Vector3, BlockData> _blocks = new Dictionary<Vector3, BlockData>();

	public BlockData GetBlockData(int x, int y, int z)
	{
		BlockData data;
		return _blocks.TryGetValue(new Vector3(x, y, z), out data) ? data : new BlockData();
	}

	public void SetBlockData(int x, int y, int z, BlockData data)
	{
		_blocks[new Vector3(x, y, z)] = data;
	}
}
