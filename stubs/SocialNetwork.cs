// Stand-in for the social network (Twitter) that the free coins offers check, which can't be had
// here: it answers on a later frame, as the network would, from the accounts the host gives it.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SocialNetwork : MonoBehaviour
{
	private static SocialNetwork _instance;
	private readonly HashSet<string> _tweeted = new HashSet<string>();
	private readonly HashSet<string> _followers = new HashSet<string>();

	public static SocialNetwork Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new GameObject("SocialNetwork").AddComponent<SocialNetwork>();
			}
			return _instance;
		}
	}

	/// <summary>
	/// The host gives an account that has tweeted about the game, or that follows the studio.
	/// </summary>
	public void AddAccount(string account, bool tweeted, bool follows)
	{
		if (tweeted) _tweeted.Add(account);
		if (follows) _followers.Add(account);
	}

	public void HasTweeted(string account, Action<bool> answer)
	{
		StartCoroutine(Answer(answer, _tweeted.Contains(account)));
	}

	public void IsFollower(string account, Action<bool> answer)
	{
		StartCoroutine(Answer(answer, _followers.Contains(account)));
	}

	private IEnumerator Answer(Action<bool> answer, bool value)
	{
		yield return null;
		answer(value);
	}
}
