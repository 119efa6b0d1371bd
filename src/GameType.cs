/// <summary>
/// The game's modes; World is a world that was downloaded.
/// </summary>
public enum GameType
{
	Creative,
	Survival,
	World
}
