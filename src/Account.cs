using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The player's account: the coins and the ids of what was bought, kept in PlayerPrefs.
/// </summary>
public class Account
{
	private static readonly Account _instance = new Account();

	public event Action<int> CoinsValueChanged;

	public static Account Instance
	{
		get { return _instance; }
	}

	public int Coins
	{
		get { return PlayerPrefs.GetInt(Constants.Prefs.CoinsPref); }
		set
		{
			PlayerPrefs.SetInt(Constants.Prefs.CoinsPref, value);
			if (CoinsValueChanged != null)
			{
				CoinsValueChanged(value);
			}
		}
	}

	public bool IsItemAlreadyBought(string id)
	{
		return PlayerPrefs.GetString(Constants.Prefs.PurchasesIdPref).Split(';').Contains(id);
	}

	public void AddBoughtItem(string id)
	{
		PlayerPrefs.SetString(Constants.Prefs.PurchasesIdPref, PlayerPrefs.GetString(Constants.Prefs.PurchasesIdPref) + ";" + id);
	}
}
