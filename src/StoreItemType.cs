/// <summary>
/// The kinds of item the store holds.
/// </summary>
public enum StoreItemType
{
	FreeCoinsItem
}
