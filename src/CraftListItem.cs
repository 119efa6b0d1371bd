/*
 * Fills one row of a crafting list from a recipe. The row shows the crafting result as an icon, an
 * optional count and the item's display name, and it stores the recipe as the row's value. Init
 * fits the background, label and collider to a given width, and CalculateResultWidth turns a label
 * width back into a total width, so the two must use the same terms.
 */
using System;
using Assets.Scripts.Multiplayer;
using Assets.Scripts.Tools;
using UnityEngine;

public class CraftListItem : ListItem
{
    public ToolBtn ToolBtn;

    public UISprite LBackground;
    
    protected override void Start()
    {    
    }

    public void Init(Recipe recipe, Func<ItemStack, UIAtlas> getAtlasFunc, float size, int count, bool canBeCrafted)
    {
        var item = recipe.CraftingResult;

        // A block result is swapped for its mapped item id, keeping stack size and durability,
        // before the icon and name are taken.
        if (BlockSet.BlockToItemMap.ContainsKey(item.ItemId))
        {
            item = new ItemStack(BlockSet.BlockToItemMap[item.ItemId], item.StackSize, item.ItemDurability);
        }

        ToolBtn.Init(item, getAtlasFunc(item), 0, 1f);

        // A count of zero or less leaves the count label as the prefab has it.
        if (count > 0)
        {
            ToolBtn.SetCountLabelText(count.ToString());
        }

        Text = item.DisplayItemName;

        this.Background.SetVector2Scale(size, Background.height);
        // The label gets what is left of size after 55% of the icon width, two LBackground widths
        // and BigMargin. CalculateResultWidth adds the same terms back.
        this.Label.width = Mathf.FloorToInt(size - this.ToolBtn.Icon.width*0.55f - this.LBackground.width*2 -
                                            Tools.BigMargin);

        SetValue(recipe);

        this.CanBeCrafted = canBeCrafted;

        // The collider matches the background, and its centre is moved to half its width so it
        // spans the row from its left edge. The cast needs a BoxCollider on this object.
        var boxCollider = (BoxCollider)transform.collider;
        boxCollider.size = this.Background.GetVector2Scale();
        boxCollider.center = new Vector3(boxCollider.size.x*0.5f, boxCollider.center.y, boxCollider.center.z);
    }

    public float CalculateResultWidth(float labelWidth)
    {
        return labelWidth + this.ToolBtn.Icon.width*0.55f + this.LBackground.width*2 + Tools.BigMargin;
    }

    public bool Selected
    {
        // Write-only: white marks the selected row, gray the others.
        set { this.Background.color = value ? Color.white : Color.gray; }
    }

    public bool CanBeCrafted
    {
        set { this.Label.color = value ? Color.white : Color.gray; }
    }
}
