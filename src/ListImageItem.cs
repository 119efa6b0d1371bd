/*
 * List row with an image; setting Sprite toggles the image object off and on after the name
 * change.
 */
using UnityEngine;

public class ListImageItem : ListItem
{
    public UISprite Image;

    public string Sprite
    {
        get { return Image.spriteName; }
        set { Image.spriteName = value ; Image.gameObject.SetActive(false); Image.gameObject.SetActive(true); }
    }
}
