// Stand-in for the app store the game reads its items from, which can't be had here: the host hands
// it the items the market would answer with. Nothing is bought through it.
using System;
using System.Collections.Generic;
using UnityEngine;

public class StoreManager : MonoBehaviour
{
	private static StoreManager _instance;
	private readonly Dictionary<string, object> _items = new Dictionary<string, object>();

	public event Action MarketUpdated;

	public static StoreManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new GameObject("StoreManager").AddComponent<StoreManager>();
			}
			return _instance;
		}
	}

	public bool IsInitialized { get; private set; }

	public Dictionary<string, object> AllItems()
	{
		return _items;
	}

	/// <summary>
	/// The market's answer: the store is initialized with these items and raises MarketUpdated.
	/// </summary>
	public void SetItems(params FreeCoinsItem[] items)
	{
		_items.Clear();
		foreach (var item in items)
		{
			_items[item.Id] = item;
		}
		IsInitialized = true;
		if (MarketUpdated != null)
		{
			MarketUpdated();
		}
	}
}
