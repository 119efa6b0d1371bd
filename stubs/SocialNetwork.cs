// Stand-in for the social network (Twitter) that the free coins offers check, which can't be had
// here: it answers from the accounts the host has given it.
using System.Collections.Generic;

public static class SocialNetwork
{
	private static readonly HashSet<string> Tweeted = new HashSet<string>();
	private static readonly HashSet<string> Followers = new HashSet<string>();

	/// <summary>
	/// The host gives an account that has tweeted about the game, or that follows the studio.
	/// </summary>
	public static void AddAccount(string account, bool tweeted, bool follows)
	{
		if (tweeted) Tweeted.Add(account);
		if (follows) Followers.Add(account);
	}

	public static bool HasTweeted(string account)
	{
		return Tweeted.Contains(account);
	}

	public static bool IsFollower(string account)
	{
		return Followers.Contains(account);
	}
}
