/*
 * Builds in code the scene objects and prefabs the screens need, and plays the player's clicks.
 * New resets the host, clears PlayerPrefs, sets a 1280x720 screen and creates the UI root.
 * Factories build objects with Host.Asset, fill public fields directly and non-public ones through
 * reflection with Set, and return the component. Load parents an object under Root, so New must
 * run before any factory result is loaded. The small helpers build on each other: Child, then Add,
 * Label and Button, then Row and the windows. Button and Row add colliders, and Click relies on
 * them.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The host's part: the scene objects and prefabs the screens need, built in code as a Unity scene
/// holds them (with the fields its editor would set), and the player's clicks.
/// </summary>
public static class Scene
{
	/// <summary>
	/// Root is set only by New, so it is null until the first New; Load and any Add under Root need
	/// New first.
	/// </summary>
	public static GameObject Root { get; private set; }

	/// <summary>
	/// A new scene holding the UI root and, unless told otherwise, the ad service.
	/// </summary>
	public static void New(bool withAds = true)
	{
		Host.Reset();
		// Clearing prefs resets what Account keeps there: Coins reads back 0 and no item counts as
		// bought until AddBoughtItem runs.
		PlayerPrefs.DeleteAll();
		// At 1280x720, DeviceInfo.Is3To4RatioOrBigger compares 720*4 = 2880 with 1280*3 = 3840 and
		// gives false.
		Screen.SetResolution(1280, 720, true);
		Root = Host.Asset("UI Root");
		Root.AddComponent<UIRoot>();
		if (withAds)
		{
			var ads = Add<AdsService>(Root, "Ads");
			ads.TopBannerField = Child(Root, "TopBanner").transform;
			ads.BottomBannerField = Child(Root, "BottomBanner").transform;
		}
		Host.Load(Root);
	}

	/// <summary>
	/// Puts an object built outside the scene into it, under the UI root.
	/// </summary>
	public static T Load<T>(T component) where T : Component
	{
		// Only the parent changes. Unlike New and Zombie, this does not call Host.Load, and it
		// returns the same component so calls can be chained.
		component.transform.parent = Root.transform;
		return component;
	}

	/// <summary>
	/// A click as NGUI delivers it: only on an active object whose collider, if any, is on.
	/// </summary>
	public static void Click(Component target)
	{
		// An object with no collider still takes the click. SendMessage calls OnClick on every
		// component of the object, not only the one passed in.
		var collider = target.GetComponent<Collider>();
		if (target.gameObject.activeInHierarchy && (collider == null || collider.enabled))
		{
			target.gameObject.SendMessage("OnClick");
		}
	}

	public static void Set(object target, string field, object value)
	{
		Field(target, field).SetValue(target, value);
	}

	public static T Get<T>(object target, string field)
	{
		return (T)Field(target, field).GetValue(target);
	}

	private static FieldInfo Field(object target, string name)
	{
		var type = target.GetType();
		while (type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic) == null) type = type.BaseType;
		return type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
	}

	public static GameObject Child(GameObject parent, string name)
	{
		var child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	public static T Add<T>(GameObject parent, string name) where T : Component, new()
	{
		return Child(parent, name).AddComponent<T>();
	}

	public static UILabel Label(GameObject parent, string name, string text = "")
	{
		var label = Add<UILabel>(parent, name);
		label.text = text;
		return label;
	}

	public static UIButtonAdv Button(GameObject parent, string name, string caption)
	{
		var button = Add<UIButtonAdv>(parent, name);
		// The collider is what lets Scene.Click reach the button; the caption goes into a child
		// named "Label".
		button.gameObject.AddComponent<BoxCollider>();
		button.Label = Label(button.gameObject, "Label", caption);
		return button;
	}

	/// <summary>
	/// A list row: its label, background and widget, and a collider for clicks.
	/// </summary>
	public static T Row<T>(string name) where T : ListItem, new()
	{
		// Every row gets a collider, a 60-high widget, a background sprite and a label; subtypes
		// add their own parts after this.
		var row = Host.Asset(name);
		row.AddComponent<BoxCollider>();
		var item = row.AddComponent<T>();
		item.Widget = row.AddComponent<UIWidget>();
		item.Widget.height = 60;
		item.Background = Add<UISprite>(row, "Background");
		item.Label = Label(row, "Label");
		return item;
	}

	public static UITablePositioned Table(GameObject parent, out UIScrollViewAdv scrollView)
	{
		scrollView = Add<UIScrollViewAdv>(parent, "ScrollView");
		// The scroll view's panel clips to 600x400, and the table sits inside it, so drag amounts
		// on the panel scroll the table.
		scrollView.gameObject.AddComponent<UIPanel>().baseClipRegion = new Vector4(0, 0, 600, 400);
		return Add<UITablePositioned>(scrollView.gameObject, "Table");
	}

	public static Loader Loader(GameObject gameObject)
	{
		// The spinner sprite is added as a child before the Loader component, so
		// GetComponentInChildren<UISprite> finds it.
		Add<UISprite>(gameObject, "Spinner");
		return gameObject.AddComponent<Loader>();
	}

	public static HelpWnd HelpWnd()
	{
		var window = Host.Asset("HelpWnd");
		var help = window.AddComponent<HelpWnd>();
		// These are non-public fields, so they are filled through reflection with the same objects
		// the editor would assign.
		Set(help, "_doneBtn", Button(window, "Done", "Done"));
		Set(help, "_table", Add<UITablePositioned>(window, "Table"));
		Set(help, "_panel", window.AddComponent<UIPanel>());
		help.Background = Add<UISprite>(window, "Background");
		Label(window, "Text", "How to play");
		return help;
	}

	public static T InputWnd<T>(string name) where T : InputWnd, new()
	{
		var window = Host.Asset(name);
		window.AddComponent<UIPanel>().depth = 5;
		var input = window.AddComponent<T>();
		// Input windows get both buttons. The fonts are set on non-public fields after the input
		// is built.
		Dialog(input, true);
		input.Input = Add<UIInput>(window, "Input");
		input.Input.label = Label(input.Input.gameObject, "Label");
		Set(input, "_nguiFont", Host.Asset("NGUI font").AddComponent<UIFont>());
		Set(input, "_ttfFont", new Font { name = "TTF font" });
		return input;
	}

	public static RoomListItem RoomRow()
	{
		var row = Row<RoomListItem>("RoomListItem");
		row.BottomLabel = Label(row.gameObject, "Rating");
		row.LockSprite = Add<UISprite>(row.gameObject, "Lock");
		row.ReadOnlySprite = Add<UISprite>(row.gameObject, "ReadOnly");
		return row;
	}

	public static List List(RoomType roomType)
	{
		var list = Host.Asset("List").AddComponent<List>();
		list.RoomType = roomType;
		list.Table = Table(list.gameObject, out list.Panel);
		list.Label = Label(list.gameObject, "Title", "Rooms");
		list.BottomItemLoader = Add<BottomItemLoader>(list.Panel.gameObject, "Loading");
		return list;
	}

	public static SearchWnd SearchWnd()
	{
		var search = InputWnd<SearchWnd>("SearchWnd");
		// DialogWnd hides on close only when HideOnClose is true. Turning it off keeps the window
		// open after OK to list results, and SearchRooms hides it itself on Cancel.
		search.HideOnClose = false;
		search.ResultTable = Table(search.gameObject, out search.ResultPanel);
		search.BottomItemLoader = Add<BottomItemLoader>(search.ResultPanel.gameObject, "Loading");
		search.ListItem = RoomRow();
		search.BottomAnchor = Add<UIAnchor>(search.gameObject, "Bottom");
		return search;
	}

	/// <summary>
	/// The menu's part: OK searches the server for the typed name and lists its answer; Cancel
	/// hides the window.
	/// </summary>
	public static void SearchRooms(SearchWnd search)
	{
		search.Closed += (result, text) =>
		{
			// Cancel only hides the window; every other result starts a search with the typed
			// text.
			if (result == DefaultWnd.Result.RightButton)
			{
				search.Hide();
				return;
			}
			// The delegate is declared null first so the lambda can refer to itself and
			// unsubscribe after the first answer. Without that, each later search would also feed
			// results into this window again.
			Action<System.Collections.Generic.List<RoomPack>> listed = null;
			listed = rooms =>
			{
				Multiplayer.Instance.SearchRoomListed -= listed;
				search.AddItems(rooms);
			};
			// The handler is subscribed and the lists cleared before RoomSearch, so an answer
			// raised during the call is still caught and lands in empty lists.
			Multiplayer.Instance.SearchRoomListed += listed;
			search.ClearLists();
			Multiplayer.Instance.RoomSearch(text, 0);
		};
	}

	public static SinglePlayerWnd SinglePlayerWnd()
	{
		var window = Host.Asset("SinglePlayerWnd");
		// The window is created inactive, so it stays hidden until Enabled is set.
		window.SetActive(false);
		var singlePlayer = window.AddComponent<SinglePlayerWnd>();
		var row = Row<SavedGameListItem>("SavedGameListItem");
		row.gameObject.AddComponent<UIDragScrollView>();
		row.DeleteButton = Button(row.gameObject, "Delete", "");
		row.UploadOnlineButton = Button(row.gameObject, "Upload", "");
		row.ScreenshotTexture = Add<UITexture>(row.gameObject, "Screenshot");
		row.DateLabel = Label(row.gameObject, "Date");
		row.GameTypeLbl = Label(row.gameObject, "GameType");
		Set(singlePlayer, "_listItem", row);
		UIScrollViewAdv scrollView;
		Set(singlePlayer, "_savedGamesUITable", Table(window, out scrollView));
		Set(singlePlayer, "_savedGamesScrollView", scrollView);
		// The buttons are named after their field names, and each is set through reflection.
		foreach (var button in new[] { "_backButton", "_newGameButton", "_moveLeftButton", "_moveRightButton" })
		{
			Set(singlePlayer, button, Button(window, button, ""));
		}
		Set(singlePlayer, "_title", Label(window, "Title"));
		Set(singlePlayer, "_bottomPoint", Add<UIAnchor>(window, "Bottom"));
		return singlePlayer;
	}

	/// <summary>
	/// Writes a saved world into the data folder: its level.dat, saved at the given time, and a
	/// screenshot if asked.
	/// </summary>
	public static void SaveWorld(string mode, string name, DateTime saved, bool screenshot)
	{
		// Worlds live under Saved/<mode>/<name> in the data folder. CreateDirectory also succeeds
		// when the folder already exists.
		var folder = Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "Saved", mode, name)).FullName;
		File.WriteAllText(Path.Combine(folder, "level.dat"), name);
		// The time is set after writing, since writing the file stamps it with the current time.
		File.SetLastWriteTime(Path.Combine(folder, "level.dat"), saved);
		// A screen.png file is written only when a screenshot is asked for, so the list can show
		// rows both with and without one.
		if (screenshot) File.WriteAllBytes(Path.Combine(folder, "screen.png"), new byte[] { 137, 80, 78, 71 });
	}

	public static FreeCoinsWnd FreeCoinsWnd()
	{
		var window = Host.Asset("FreeCoinsWnd");
		window.SetActive(false);
		var freeCoins = window.AddComponent<FreeCoinsWnd>();
		freeCoins.BackButton = Button(window, "Back", "");
		freeCoins.ScrollView = Add<UIScrollView>(window, "ScrollView");
		freeCoins.ContentContainer = Add<UITable>(freeCoins.ScrollView.gameObject, "Offers");
		freeCoins.CoinsLabel = Label(window, "Coins");
		freeCoins.TitleLabel = Label(window, "Title");
		freeCoins.FreeCoinsItemView = Host.Asset("Offer").AddComponent<FreeCoinsItemView>();
		freeCoins.FreeCoinsItemView.gameObject.AddComponent<BoxCollider>();
		freeCoins.FreeCoinsItemView.NameLabel = Label(freeCoins.FreeCoinsItemView.gameObject, "Name");
		freeCoins.FreeCoinsItemView.CoinsLabel = Label(freeCoins.FreeCoinsItemView.gameObject, "Coins");
		// The fade tweens from transparent to opaque black over 0.2 s, and Program reads an alpha
		// above 0 as dimmed.
		freeCoins.FadeSprite = Add<UISprite>(window, "Fade").gameObject.AddComponent<TweenColor>();
		freeCoins.FadeSprite.from = new Color(0, 0, 0, 0);
		freeCoins.FadeSprite.to = new Color(0, 0, 0, 1);
		freeCoins.FadeSprite.duration = 0.2f;
		freeCoins.Widget = Add<UIWidget>(window, "Blocker");
		freeCoins.Widget.gameObject.AddComponent<BoxCollider>();
		// These prefabs are kept unloaded; the offers window creates its message, input and
		// spinner from them when needed.
		freeCoins.MessageWndPrefab = MessageWnd();
		freeCoins.InputWndPrefab = InputWnd<InputWnd>("InputWnd");
		freeCoins.LoaderPrefab = Loader(Host.Asset("Loader"));
		freeCoins.ClippingPanel = freeCoins.ScrollView.gameObject.AddComponent<UIPanel>();
		freeCoins.TopAnchor = Add<UISprite>(window, "Top");
		freeCoins.BottomAnchor = Add<UIAnchor>(window, "Bottom");
		return freeCoins;
	}

	public static ReportAbuseWnd ReportAbuseWnd()
	{
		var window = Host.Asset("ReportAbuseWnd");
		window.SetActive(false);
		var report = window.AddComponent<ReportAbuseWnd>();
		report.CancelButton = Button(window, "Cancel", "");
		report.ReportButton = Button(window, "Report", "");
		// Each name gets a child object holding its own "Label".
		foreach (var name in new[] { "0.Lbl", "1.Input", "2.SelectUser" })
		{
			Label(Child(window, name), "Label");
		}
		report.ListItem = Row<ListImageItem>("PlayerRow");
		report.ListItem.Image = Add<UISprite>(report.ListItem.gameObject, "Skin");
		report.Panel = Add<UIScrollView>(Child(window, "Players"), "Panel");
		report.Table = Add<UITable>(report.Panel.gameObject, "Table");
		report.Input = Add<UIInput>(window, "Description");
		report.Input.label = Label(report.Input.gameObject, "Label");
		report.Input.label.gameObject.AddComponent<UIAnchor>();
		report.Messages = Label(window, "Messages");
		// The HUD is created under Root with its message box loaded and hidden, which is why this
		// factory needs New to have run first.
		var hud = Add<HUD>(Root, "HUD");
		hud.MessageWnd = Load(MessageWnd());
		hud.MessageWnd.Enabled = false;
		return report;
	}

	public static SkinItemView SkinTile()
	{
		var tile = Host.Asset("SkinTile").AddComponent<SkinItemView>();
		tile.gameObject.AddComponent<BoxCollider>();
		tile.Name = Label(tile.gameObject, "Name");
		tile.PriceField = Child(tile.gameObject, "Price").transform;
		tile.PriceLabel = Label(tile.PriceField.gameObject, "Label");
		tile.Selection = Add<UISprite>(tile.gameObject, "Selection");
		tile.SkinIcon = Add<UISprite>(tile.gameObject, "Icon");
		return tile;
	}

	public static CraftListItem CraftRow()
	{
		var row = Row<CraftListItem>("CraftListItem");
		row.ToolBtn = Add<ToolBtn>(row.gameObject, "Tool");
		row.ToolBtn.Icon = Add<UISprite>(row.ToolBtn.gameObject, "Icon");
		row.ToolBtn.CountLabel = Label(row.ToolBtn.gameObject, "Count");
		row.LBackground = Add<UISprite>(row.gameObject, "Side");
		// The side sprite is 10 wide, which enters the widths the craft row computes.
		row.LBackground.width = 10;
		return row;
	}

	/// <summary>
	/// The game's hostile mob, standing at the position, with its model.
	/// </summary>
	public static EntityZombie Zombie(Vector3 position)
	{
		var mob = Host.Asset("Zombie").AddComponent<EntityZombie>();
		mob.Model = mob.gameObject.AddComponent<EntityModel>();
		mob.transform.localPosition = position;
		// Unlike the other factories, this loads the mob into the host itself, so Program does not
		// pass it to Load.
		Host.Load(mob.gameObject);
		return mob;
	}

	public static MessageWnd MessageWnd()
	{
		var message = Host.Asset("MessageWnd").AddComponent<MessageWnd>();
		Dialog(message, false);
		return message;
	}

	private static void Dialog(DialogWnd dialog, bool rightButton)
	{
		// DialogWnd.Awake subscribes to LeftButton without a null check, so every dialog gets one.
		// Only input windows get a right button, so the four-argument Show must pass a null right
		// caption for a message box.
		dialog.Label = Label(dialog.gameObject, "Title");
		dialog.Message = Label(dialog.gameObject, "Message");
		dialog.Background = Add<UISprite>(dialog.gameObject, "Background");
		dialog.Background.height = 300;
		dialog.LeftButton = Button(dialog.gameObject, "OK", "OK");
		if (rightButton) dialog.RightButton = Button(dialog.gameObject, "Cancel", "Cancel");
	}
}
