/*
 * Credits the coins of a free-coins offer once its service confirms it, and reports the outcome
 * through CoinsGained or CoinsGainFailed. The web site offer settles at once; the Twitter and
 * video offers settle in callbacks from SocialNetwork or AdsManager. Every success goes through
 * OnCoinsGained.
 */
using System;
using UnityEngine;

/// <summary>
/// Gets the coins of an offer from its service: the web site, the social network or the ad network.
/// </summary>
public class FreeCoinsManager
{
	public enum CoinsGainFailedReason
	{
		NoRewardedAds,
		CheckTweetProblem,
		CheckTwitterFollowProblem,
		ProblemToVisitWebSite
	}

	private static readonly FreeCoinsManager _instance = new FreeCoinsManager();

	public event Action<FreeCoinsItem> CoinsGained;
	public event Action<CoinsGainFailedReason> CoinsGainFailed;

	public static FreeCoinsManager Instance
	{
		get { return _instance; }
	}

	public FreeCoinsItem CurrentItem { get; private set; }

	/// <summary>
	/// The text is the Twitter account that the player typed, for the Twitter offers.
	/// </summary>
	public void GetFreeCoins(FreeCoinsItem item, string text)
	{
		// Set before any check, so it names the latest requested offer even when that one fails or
		// an earlier callback is still pending.
		CurrentItem = item;
		switch (item.Offer)
		{
			case FreeCoinsItem.OfferType.VisitWebSite:
				// A link that is not an absolute URI fails the offer. Otherwise the coins are
				// credited right after OpenURL, with no check that the page was seen.
				if (!Uri.IsWellFormedUriString(item.Link, UriKind.Absolute))
				{
					OnCoinsGainFailed(CoinsGainFailedReason.ProblemToVisitWebSite);
					return;
				}
				Application.OpenURL(item.Link);
				OnCoinsGained(item);
				break;
			case FreeCoinsItem.OfferType.Tweet:
				SocialNetwork.Instance.HasTweeted(text, tweeted =>
				{
					if (tweeted) OnCoinsGained(item);
					else OnCoinsGainFailed(CoinsGainFailedReason.CheckTweetProblem);
				});
				break;
			case FreeCoinsItem.OfferType.TwitterFollow:
				SocialNetwork.Instance.IsFollower(text, follows =>
				{
					if (follows) OnCoinsGained(item);
					else OnCoinsGainFailed(CoinsGainFailedReason.CheckTwitterFollowProblem);
				});
				break;
			case FreeCoinsItem.OfferType.RewardedVideo:
				AdsManager.ShowRewardedVideo(watched =>
				{
					if (watched) OnCoinsGained(item);
					else OnCoinsGainFailed(CoinsGainFailedReason.NoRewardedAds);
				});
				break;
		}
	}

	private void OnCoinsGained(FreeCoinsItem item)
	{
		// The coins are added before CoinsGained is raised, so its handlers see the new balance.
		Account.Instance.Coins += item.Coins;
		if (!item.Consumable)
		{
			Account.Instance.AddBoughtItem(item.Id);
		}
		if (CoinsGained != null)
		{
			CoinsGained(item);
		}
	}

	private void OnCoinsGainFailed(CoinsGainFailedReason reason)
	{
		if (CoinsGainFailed != null)
		{
			CoinsGainFailed(reason);
		}
	}
}
