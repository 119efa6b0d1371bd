using System;
using UnityEngine;

/// <summary>
/// Button with a caption that raises Clicked when clicked.
/// </summary>
public class UIButtonAdv : MonoBehaviour
{
	public UILabel Label;

	public event Action Clicked;

	private void OnClick()
	{
		if (Clicked != null)
		{
			Clicked();
		}
	}
}
