using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Extension methods shared by the game's scripts.
/// </summary>
public static class Extensions
{
	/// <summary>
	/// Puts every label below the transform on the game's label font.
	/// </summary>
	public static void ChangeLabelFont(this Transform transform)
	{
		var font = Resources.GetBuiltinResource<Font>("Arial.ttf");
		foreach (var label in transform.GetComponentsInChildren<UILabel>())
		{
			label.ambigiousFont = font;
		}
	}

	/// <summary>
	/// Runs the action after the delay, in game time.
	/// </summary>
	public static void DelayedStart(this MonoBehaviour behaviour, Action action, float delay)
	{
		behaviour.StartCoroutine(Delayed(action, delay));
	}

	/// <summary>
	/// Runs the action after the delay in real time, so it also runs while the game is paused.
	/// </summary>
	public static void DelayedStartPause(this MonoBehaviour behaviour, Action action, float delay)
	{
		behaviour.StartCoroutine(DelayedRealtime(action, Time.realtimeSinceStartup + delay));
	}

	private static IEnumerator Delayed(Action action, float delay)
	{
		yield return new WaitForSeconds(delay);
		action();
	}

	private static IEnumerator DelayedRealtime(Action action, float time)
	{
		while (Time.realtimeSinceStartup < time)
		{
			yield return null;
		}
		action();
	}

	/// <summary>
	/// Sets the widget's size, which older NGUI kept in its scale.
	/// </summary>
	public static void SetVector2Scale(this UIWidget widget, float x, float y)
	{
		widget.width = Mathf.FloorToInt(x);
		widget.height = Mathf.FloorToInt(y);
	}

	/// <summary>
	/// Scales the widget's size by the factor.
	/// </summary>
	public static void SetVector2Scale(this UIWidget widget, float scale)
	{
		widget.SetVector2Scale(widget.width * scale, widget.height * scale);
	}

	public static Vector2 GetVector2Scale(this UIWidget widget)
	{
		return new Vector2(widget.width, widget.height);
	}
}
