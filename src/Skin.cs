/// <summary>
/// A player skin; its id is also its sprite's name.
/// </summary>
public class Skin
{
	public string Id;
	public string Name;
	public int Price;

	/// <summary>
	/// A skin is unlocked when it is free or the player has bought it.
	/// </summary>
	public bool IsUnlocked
	{
		get { return Price == 0 || Account.Instance.IsItemAlreadyBought(Id); }
	}
}
