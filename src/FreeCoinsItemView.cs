using System;
using UnityEngine;

/// <summary>
/// One offer in the free coins list; a click raises Clicked with the offer.
/// </summary>
public class FreeCoinsItemView : MonoBehaviour
{
	public UILabel NameLabel;
	public UILabel CoinsLabel;

	private FreeCoinsItem _item;

	public event Action<FreeCoinsItem> Clicked;

	public void Init(FreeCoinsItem item)
	{
		_item = item;
		NameLabel.text = item.Name;
		CoinsLabel.text = item.Coins.ToString();
	}

	private void OnClick()
	{
		if (Clicked != null)
		{
			Clicked(_item);
		}
	}
}
