/// <summary>
/// A crafting recipe, by what it makes.
/// </summary>
public class Recipe
{
	public ItemStack CraftingResult;
}
