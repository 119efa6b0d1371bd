/*
 * Shows a window listing other players, lets the user pick one and type a complaint, and reports
 * the outcome through Closed as Cancel or Report. Show stores the player list, subscribes Escape
 * and starts a coroutine that rebuilds the table rows and places the message label beside the
 * table. Selecting a row fills the message label with that player's chat history. _enabled gates
 * every click handler. It is cleared while a validation message box is open and restored, together
 * with Escape, when that box closes. SelectedItem and Input still hold the user's choice when
 * Closed fires with Report.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Enums;
using UnityEngine;

public class ReportAbuseWnd : MonoBehaviour
{
	public event Action<Result> Closed;
	public UIButtonAdv         CancelButton;
	public UIButtonAdv         ReportButton;
	public ListImageItem       ListItem;
	public UITable             Table;
	public UIInput             Input;
	public UILabel             Messages;
	public UIScrollView        Panel;

	public enum Result
	{
		Cancel,
		Report
	}

	/// <summary>
	/// Checked by every click handler. It is false while the window is closed or a validation
	/// message box is up, so clicks and Escape do nothing then.
	/// </summary>
	private bool _enabled;

	public static bool IsShowing { get; private set; }

	private void OnClosed(Result result)
	{
		Visible     = false;
		_enabled    = false;
		IsShowing   = false;
		PlayerInput.Instance.EscapePressed -= CancelButtonOnClick;
		if (Closed != null)
			Closed(result);
	}

	public void Close(Result result)
	{
		OnClosed(result);
	}

	public ListImageItem SelectedItem { get; set; }

	/// <summary>
	/// Setting true clears the previous selection and message text. Setting false only deactivates
	/// the object, so SelectedItem survives a close for the Closed handler.
	/// </summary>
	private bool Visible
	{
		set
		{
			gameObject.SetActive(value);
			if (value)
				AdsManager.ShowBannerAd(LocationType.ReportAbuse);
			if (!value)
				return;
			SelectedItem  = null;
			Messages.text = null;
		}
	}

	private void Start ()
	{
		transform.ChangeLabelFont();
	}

	private void Awake()
	{
		CancelButton.Clicked                  += CancelButtonOnClick;
		ReportButton.Clicked                  += ReportButtonOnClick;
		CancelButton.GetComponentInChildren<UILabel> ().text = Language.Get("Common_CANCEL");
		ReportButton.GetComponentInChildren<UILabel>().text = Language.Get("ReportAbuseWnd_SEND");
		transform.Find("0.Lbl").GetComponentInChildren<UILabel>().text = Language.Get("HUD_REPORT_ABUSE");
		transform.Find("1.Input").GetComponentInChildren<UILabel>().text = Language.Get("ReportAbuseWnd_ENTER_ABUSE");
		transform.Find("2.SelectUser").GetComponentInChildren<UILabel>().text = Language.Get("ReportAbuseWnd_SELECT_USER");
	}

	private System.Collections.IEnumerator ShowCoroutine()
	{
		// Destroy takes effect at frame end, which is why a second wait comes before
		// Table.Reposition, so the removed rows are out of the layout.
		yield return new WaitForEndOfFrame();
		foreach(var listItem in Table.GetChildList())
		{
			Destroy(listItem.gameObject);
		}

		int index = 0;
		foreach(var enemy in _enemies)
		{
			// Nameless players are skipped and use no index, so row names stay consecutive.
			if(string.IsNullOrEmpty(enemy.Name))
			{
				continue;
			}
			var listItem = NGUITools.AddChild (transform.parent.gameObject, ListItem.gameObject).GetComponent<ListImageItem>();

			var skin = SkinHelper.GetSkin(enemy.SkinId);
			listItem.Sprite = skin.Id;

			listItem.Text = enemy.Name;
			// Zero-padded names such as 0000 and 0001 keep the rows in list order when children
			// are ordered by name.
			listItem.name = (index++).ToString("0000");
			listItem.SetValue(enemy);
			// The row is created under the window's parent, then moved under the table. Its scale
			// and position are reset so the prefab's transform does not carry over.
			listItem.transform.parent = Table.transform;
			listItem.transform.localScale = Vector3.one;
			listItem.transform.localPosition = Vector3.zero;
			listItem.OnClick += ListItemOnOnClick;
		}

		yield return new WaitForEndOfFrame();

		Table.Reposition ();

		float screenWidth = Assets.Scripts.Tools.Tools.NGUIScreenResolution.x;
		var bounds = NGUIMath.CalculateRelativeWidgetBounds(Table.transform);
		float sizeX = bounds.size.x;



		// Places the message label to the right of the table at x = panel parent x + table width +
		// 3% of screen width, and 2% lower. For example, screen 1000, table 300 and parent x 0
		// give x = 330, and the next line gives width 1000 − 300 − 50 = 650.
		Messages.transform.localPosition = new Vector3 (Panel.transform.parent.localPosition.x + sizeX + screenWidth * 0.03f, Panel.transform.parent.localPosition.y - screenWidth * 0.02f, Messages.transform.localPosition.z);
		Messages.width = (int)(screenWidth - sizeX - screenWidth * 0.05f);
		Input.label.width = (int)(screenWidth * 0.99f);
		// Removing the anchor keeps it from repositioning the label after this layout.
		Destroy (Input.label.GetComponent<UIAnchor> ());


	}

	private void CancelButtonOnClick()
	{
		if (!_enabled)
			return;
		Audio.PlayButtonClick();
		OnClosed(Result.Cancel);
	}

	private void ReportButtonOnClick()
	{
		if (!_enabled)
			return;
		Audio.PlayButtonClick();
		// Both failed checks hide the list and messages, drop Escape and disable the window until
		// MessageWndOnClosed restores them. The window itself stays open.
		if (SelectedItem == null)
		{
			HUD.Instance.MessageWnd.Show(LangResources.Errors.Error, LangResources.Messages.ChoosePlayer);
			HUD.Instance.MessageWnd.Closed += MessageWndOnClosed;
			Messages.gameObject.SetActive(false);
			Panel.gameObject.SetActive(false);
			PlayerInput.Instance.EscapePressed -= CancelButtonOnClick;
			_enabled = false;
		}
		else if (string.IsNullOrEmpty(Input.value.Trim()))
		{
			HUD.Instance.MessageWnd.Show(LangResources.Errors.Error, LangResources.Messages.EnterReportDescr);
			HUD.Instance.MessageWnd.Closed += MessageWndOnClosed;
			Messages.gameObject.SetActive(false);
			Panel.gameObject.SetActive(false);
			PlayerInput.Instance.EscapePressed -= CancelButtonOnClick;
			_enabled = false;
		}
		else
			OnClosed(Result.Report);
	}

	private void MessageWndOnClosed(DefaultWnd.Result result)
	{
		// Unsubscribes first so later message boxes do not call back here, then undoes exactly
		// what the failed check in ReportButtonOnClick turned off.
		HUD.Instance.MessageWnd.Closed -= MessageWndOnClosed;
		PlayerInput.Instance.EscapePressed += CancelButtonOnClick;
		Messages.gameObject.SetActive(true);
		Panel.gameObject.SetActive(true);
		_enabled = true;
	}

	private void ListItemOnOnClick(ListItem item)
	{
		if (!_enabled)
			return;
		SelectedItem   = (ListImageItem)item;
		var playerName = item.GetValue<PlayerInfo>().Name;
		var chatHistory = ChatHistory.Get(playerName);
		// The player's chat lines are joined with CRLF. A null or empty history shows the
		// formatted no-messages text instead.
		Messages.text = chatHistory != null && chatHistory.Any() ? string.Join("\r\n", chatHistory.ToArray()) : string.Format(LangResources.Messages.NoMessagesFromPlayer, playerName);
	}

	private List<PlayerInfo> _enemies;

	public void Show(List<PlayerInfo> enemies)
	{
		// Escape is added on every Show and removed in OnClosed, so each Show needs a matching
		// close.
		PlayerInput.Instance.EscapePressed += CancelButtonOnClick;
		_enabled    = true;
		_enemies    = enemies;
		Input.value = string.Empty;
		SelectedItem = null;
		Visible     = true;
		StartCoroutine (ShowCoroutine ());
		IsShowing = true;
	}
}
