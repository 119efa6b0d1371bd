/*
 * A tile for one skin. It shows the name, price and icon, toggles a selection sprite and raises
 * Clicked with itself when NGUI reports a click on its object.
 */
using System;
using UnityEngine;

public class SkinItemView : MonoBehaviour
{
	public event Action<SkinItemView> Clicked;
	public bool                       IsSelected
	{
		get { return _isSelected; }
		set
		{
			_isSelected          = value;
			Selection.enabled    = value;
		}
	}
	public Skin                       Skin { get; private set; }

	private bool                      _isSelected;
	public UILabel                    Name;
	public Transform                  PriceField;
	public UILabel                    PriceLabel;
	public UISprite                   Selection;
	public UISprite                   SkinIcon;

	public void Init(Skin skin, SkinPack skinPack)
	{
		Skin = skin;
		Name.text       = skin.Name;
		PriceLabel.text = skin.Price.ToString();
		// The price is shown only for locked skins.
		PriceField.gameObject.SetActive(!skin.IsUnlocked);
		IsSelected      = false;
		SkinIcon.spriteName = skin.Id;
	}

	public void Update()
	{
		// Runs every frame so the price hides once the skin is unlocked. Skin must be set by Init
		// before the first frame.
		PriceField.gameObject.SetActive(!Skin.IsUnlocked);
	}

	protected void Awake()
	{
		// The lambda passes this tile, so Clicked listeners get the tile that was clicked.
		UIEventListener.Get(this.gameObject).onClick += (go) => OnItemClicked(this);
	}

	private void OnItemClicked(SkinItemView skinItemView)
	{
		if (Clicked != null)
			Clicked(skinItemView);
	}
}
