/// <summary>
/// What the map holds for one block: its sky and block light.
/// </summary>
public struct BlockData
{
	public int SkyLight;
	public int BlockLight;
}
