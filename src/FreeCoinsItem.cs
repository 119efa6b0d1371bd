/// <summary>
/// One offer of free coins: a web site to visit, a tweet or a follow of the studio on Twitter, or a
/// rewarded video.
/// </summary>
public class FreeCoinsItem
{
	public enum OfferType
	{
		VisitWebSite,
		Tweet,
		TwitterFollow,
		RewardedVideo
	}

	public FreeCoinsItem(string id, OfferType offer, int coins, bool consumable, string link)
	{
		Id = id;
		Offer = offer;
		Coins = coins;
		Consumable = consumable;
		Link = link;
	}

	public string Id { get; private set; }

	public OfferType Offer { get; private set; }

	public int Coins { get; private set; }

	public bool Consumable { get; private set; }

	/// <summary>
	/// The web site to visit.
	/// </summary>
	public string Link { get; private set; }

	public string Name { get; private set; }

	public StoreItemType Type
	{
		get { return StoreItemType.FreeCoinsItem; }
	}

	/// <summary>
	/// Twitter offers ask the player for the account to check first.
	/// </summary>
	public bool ShowInputWnd
	{
		get { return Offer == OfferType.Tweet || Offer == OfferType.TwitterFollow; }
	}

	/// <summary>
	/// An offer that gives no coins is not shown.
	/// </summary>
	public bool CanBeShowen()
	{
		return Coins > 0;
	}

	public void UpdateInfo()
	{
		Name = Language.Get("Store_" + Offer);
	}

	public string GetInputWndMessage()
	{
		return Language.Get("Store_" + Offer + "_PROMPT");
	}

	public void GetFreeCoins(string text)
	{
		FreeCoinsManager.Instance.GetFreeCoins(this, text);
	}
}
