/*
 * A room search window built on InputWnd. Closing it records the typed text as the query. Results
 * arrive through AddItems and become RoomListItem rows, skipping rooms already listed. After a
 * full page, reaching the bottom asks Multiplayer for more rooms, starting at the table's child
 * count, and AppendItems handles that one reply. Picking a row hides the window and raises
 * ItemSelected with the row's RoomPack.
 */
using System;
using System.Linq;
using UnityEngine;

public class SearchWnd : InputWnd
{

	public BottomItemLoader BottomItemLoader;
	public RoomListItem  ListItem;
	public UIScrollViewAdv  ResultPanel;
	public UITablePositioned ResultTable;
	public UIAnchor BottomAnchor;

	public event Action<RoomPack> ItemSelected;

	/// <summary>
	/// Captured in OnClosed and used both to sort results and to request further pages.
	/// </summary>
	private string _lastSearchText;
	private AdsService _adsService;

	private void ListItemOnClick(ListItem item)
	{
		Audio.PlayButtonClick();
		Hide();
		OnItemSelected(item.GetValue<RoomPack>());
	}

	private void Start ()
	{
		transform.ChangeLabelFont();
	}

	protected override void Awake()
	{
		base.Awake();
		BottomItemLoader.Enabled = false;
		Label.text      = Language.Get("SearchWnd_SEARCH_RESULTS");
		Input.label.text= Language.Get ("MainMenu_ROOMNAME");
		Hide();
		_adsService = FindObjectOfType<AdsService>();
		if(_adsService)
		{
			BottomAnchor.container = _adsService.BottomBannerField.gameObject;
		}
	}

	private void OnEnable()
	{
		if(BottomItemLoader.gameObject.activeSelf)
			BottomItemLoader.Enabled = true;
		Input.label.text= Language.Get ("MainMenu_ROOMNAME");
	}

	public override void Show (string wndName, string message, string inputText, bool showText, string leftBtn, string rightBtn, int maxChars = 0, UIInput.KeyboardType type = UIInput.KeyboardType.Default, bool isPassword = false, bool focus = false, bool multiLine = true, bool changePanelDepth = false, bool trueTypeFont = true)
	{
		// Forces changePanelDepth to false and trueTypeFont to true whatever the caller passes,
		// and keeps the input single-line and empty.
		base.Show (wndName, message, inputText, showText, leftBtn, rightBtn, maxChars, type, isPassword, focus, multiLine, false, true);
		Input.label.multiLine = false;
		Input.value = string.Empty;
	}

	public void  AddItems(System.Collections.Generic.List<RoomPack> roomPack)
	{
		// Sorting happens before duplicates are removed, so the new rows keep the comparator's
		// order among themselves.
		roomPack.Sort(new RoomPack.RoomComparatorByName(_lastSearchText));
		BottomItemLoader.Enabled = false;
		// Ids of rooms already shown as rows. Any incoming room with one of these ids is dropped.
		var alreadyPersistingItems = ResultTable.transform.GetComponentsInChildren<RoomListItem>().Select(i => i.GetValue<RoomPack>().Id).ToList();
		var removedCount = roomPack.RemoveAll(rp => alreadyPersistingItems.Contains(rp.Id));

		// When nothing new remains, a no-results row is added with no value and no click handler.
		if(roomPack.Count == 0)
		{
			var noResultItem = Instantiate(ListItem) as RoomListItem;
			noResultItem.Text = Language.Get("SearchWnd_NORESULTS");
			noResultItem.BottomLabel.text = null;
			noResultItem.HasPassword = false;
			noResultItem.IsReadOnly = false;
			noResultItem.transform.parent= ResultTable.transform;
			noResultItem.transform.localPosition = Vector3.zero;
			noResultItem.transform.localScale    = Vector3.one;
		}
		else
		{
			// Numbering continues from the existing rows. For example, after 50 rows the next row
			// is 00050, so appended pages follow earlier ones.
			var i = alreadyPersistingItems.Count;
			foreach (var item in roomPack)
			{
				var listItem = Instantiate(ListItem) as RoomListItem;
				listItem.name = (i++).ToString("00000");
				listItem.Text = item.Name;
				listItem.HasPassword = item.HasPassword;
				listItem.IsReadOnly  = item.IsReadOnly;
				listItem.SetBottomText(item);
				listItem.SetValue(item);
				listItem.transform.parent = ResultTable.transform;
				listItem.transform.localPosition = Vector3.zero;
				listItem.transform.localScale    = Vector3.one;
				listItem.OnClick += ListItemOnClick;
			}
			// Only a full page of exactly 50, counted before de-duplication, suggests more results
			// exist, so only then is the next bottom hit subscribed.
			if (roomPack.Count + removedCount==50)
				ResultPanel.BottomReached += ResultPanelOnBottomReached;
		}
		ResultTable.Reposition();
		ResultPanel.UpdateScrollbars();
	}

	/// <summary>
	/// Unsubscribes itself before adding, so each page request has only one reply handled here.
	/// </summary>
	private void AppendItems(System.Collections.Generic.List<RoomPack> roomPack)
	{
		Multiplayer.Instance.SearchRoomListed-=AppendItems;
		AddItems(roomPack);
	}

	public void ClearLists()
	{
		this.ResultPanel.ResetPosition();
		foreach(var item in ResultTable.GetComponentsInChildren<ListItem>())
		{
			Destroy(item.gameObject);
		}
		ResultTable.Reposition ();
		ResultPanel.transform .localPosition = Vector3.zero;
		// Moves the clip region back to the origin while keeping its size, and clears momentum, so
		// new results start at the top.
		ResultPanel.panel.baseClipRegion=new Vector4(0, 0, ResultPanel.panel.baseClipRegion.z, ResultPanel.panel.baseClipRegion.w);
		ResultPanel.currentMomentum = Vector3.zero;
	}

	public override bool Enabled
	{
		get
		{
			return base.Enabled;
		}
		set
		{
			base.Enabled = value;
			if (value)
				AdsManager.ShowBannerAd(LocationType.SearchWorld);
		}
	}

	protected override void OnClosed(DefaultWnd.Result result)
	{
		// The text is saved before base.OnClosed and written back after it, so the field shows the
		// query whatever the base did to it.
		this._lastSearchText = Input.value;
		base.OnClosed(result);
		Input.value = _lastSearchText;
		// The left button with empty text returns before paging or the loader is touched.
		if (result == DefaultWnd.Result.LeftButton && string.IsNullOrEmpty(Input.value))
        return;
		// Any pending page subscription is dropped. The left button then turns the loader on, the
		// right button does nothing more, and any other result throws.
		ResultPanel.BottomReached -= ResultPanelOnBottomReached;
		switch (result)
		{
			case DefaultWnd.Result.LeftButton:
				BottomItemLoader.Enabled = true;
				break;
			case DefaultWnd.Result.RightButton:
				break;
			default:
				throw new ArgumentOutOfRangeException("result");
		}
	}

	private void OnItemSelected(RoomPack roomPack)
	{
		if (ItemSelected != null)
			ItemSelected(roomPack);
	}

	private void ResultPanelOnBottomReached()
	{
		BottomItemLoader.Enabled = true;
		ResultTable.Reposition();
		ResultPanel.BottomReached -= ResultPanelOnBottomReached;
		Multiplayer.Instance.SearchRoomListed+=AppendItems;
		// The offset is the table's child count. For example, 50 children ask for rooms from
		// position 50 onward.
		Multiplayer.Instance.RoomSearch(_lastSearchText, ResultTable.transform.childCount);
	}

	public override void Hide ()
	{
		BottomItemLoader.Enabled = false;
		base.Hide ();
	}
}
