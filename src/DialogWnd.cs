using UnityEngine;

/// <summary>
/// Window with a title, a message and a left and a right button; either button closes it.
/// </summary>
public class DialogWnd : DefaultWnd
{
	public UILabel Label;
	public UILabel Message;
	public UISprite Background;
	public UIButtonAdv LeftButton;
	public UIButtonAdv RightButton;
	public bool HideOnClose = true;

	public Vector3 Position
	{
		get { return transform.localPosition; }
		set { transform.localPosition = value; }
	}

	public virtual bool Enabled
	{
		get { return gameObject.activeSelf; }
		set { gameObject.SetActive(value); }
	}

	protected virtual void Awake()
	{
		LeftButton.Clicked += () => OnClosed(Result.LeftButton);
		if (RightButton != null)
		{
			RightButton.Clicked += () => OnClosed(Result.RightButton);
		}
	}

	/// <summary>
	/// Shows the window with the message; the title and the captions stay as they are.
	/// </summary>
	public void Show(string message)
	{
		Show(null, message, null, null);
	}

	/// <summary>
	/// Shows the window; a null title or caption leaves the one the window has.
	/// </summary>
	public void Show(string wndName, string message, string leftBtn, string rightBtn)
	{
		if (wndName != null) Label.text = wndName;
		if (Message != null) Message.text = message;
		if (leftBtn != null) LeftButton.Label.text = leftBtn;
		if (rightBtn != null) RightButton.Label.text = rightBtn;
		Enabled = true;
	}

	protected virtual void OnClosed(Result result)
	{
		if (HideOnClose)
		{
			Hide();
		}
	}

	public virtual void Hide()
	{
		Enabled = false;
	}

	protected void PlayerInputOnReturnBtnPressed()
	{
		OnClosed(Result.LeftButton);
	}
}
