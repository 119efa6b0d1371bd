using UnityEngine;

/// <summary>
/// Button that shows an item's icon and a count.
/// </summary>
public class ToolBtn : MonoBehaviour
{
	public UISprite Icon;
	public UILabel CountLabel;

	/// <summary>
	/// Shows the item's icon, the sprite named after its id in the atlas, at the given scale; the
	/// count is cleared.
	/// </summary>
	public void Init(ItemStack item, UIAtlas atlas, int slot, float scale)
	{
		Icon.atlas = atlas;
		Icon.spriteName = item.ItemId.ToString();
		Icon.transform.localScale = Vector3.one * scale;
		CountLabel.text = string.Empty;
	}

	public void SetCountLabelText(string text)
	{
		CountLabel.text = text;
	}
}
