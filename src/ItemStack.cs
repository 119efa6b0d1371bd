/// <summary>
/// A number of one item.
/// </summary>
public class ItemStack
{
	public int ItemId;
	public int StackSize;
	public int ItemDurability;

	public ItemStack(int itemId, int stackSize, int itemDurability)
	{
		ItemId = itemId;
		StackSize = stackSize;
		ItemDurability = itemDurability;
	}

	public string DisplayItemName
	{
		// Built anew on each read; when the strings hold no Item_ key for the id, Language.Get
		// returns the key itself, such as Item_355.
		get { return Language.Get("Item_" + ItemId); }
	}
}
