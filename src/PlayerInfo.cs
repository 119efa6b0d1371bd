/// <summary>
/// A player in the game: name and skin.
/// </summary>
public class PlayerInfo
{
	public string Name;
	public string SkinId;
}
