using System;

/// <summary>
/// Message box with one button; closing it raises Closed.
/// </summary>
public class MessageWnd : DialogWnd
{
	public event Action<DefaultWnd.Result> Closed;

	public void Show(string title, string message)
	{
		Show(title, message, null, null);
	}

	protected override void OnClosed(Result result)
	{
		Audio.PlayButtonClick();
		base.OnClosed(result);
		if (Closed != null)
		{
			Closed(result);
		}
	}
}
