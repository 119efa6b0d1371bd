// Stand-in for the ad network the game shows its banners and rewarded videos through, which can't
// be had here: it shows no banner and has no video to show.
using System;
using UnityEngine;

/// <summary>
/// The scene object that holds the places of the top and the bottom banner.
/// </summary>
public class AdsService : MonoBehaviour
{
	public Transform TopBannerField;
	public Transform BottomBannerField;

	/// <summary>
	/// Raised when a banner starts or stops covering the screen; with no banner, never.
	/// </summary>
	public event Action<bool> CoverChanged;
}

public static class AdsManager
{
	public static bool IsBanneCoverShoven
	{
		get { return false; }
	}

	public static void ShowBannerAd(LocationType location)
	{
	}

	/// <summary>
	/// Answers whether a rewarded video was watched to the end: there is none to show.
	/// </summary>
	public static void ShowRewardedVideo(Action<bool> finished)
	{
		finished(false);
	}
}
