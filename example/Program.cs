/*
 * Runs the game's screens and rules one section after another and prints what each shows, with
 * Main choosing the data folder first. Each section prints a heading and then what it observes.
 * Most sections start with Scene.New, which wipes PlayerPrefs, then build screens through Scene's
 * factories, advance frames with Host.Step and act as the player through Scene.Click, by typing
 * into input values, or with Host.PressKey. Paths and Rules build no scene; they set the static
 * Globals and read what depends on them, and later sections run with the values Rules leaves
 * there.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays the host's part: sets the data folder, builds each screen's scene, steps the frames,
/// clicks through the screens and prints what they show.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		// Saved worlds written later go under this folder. With no argument a new, uniquely named
		// temp subdirectory is used, so worlds left by an earlier run are not listed.
		Application.persistentDataPath = args.Length > 0 ? args[0] : Directory.CreateTempSubdirectory("game").FullName;
		Console.WriteLine("Data folder: " + Application.persistentDataPath);
		// Order matters for static state: Rules ends with single-player Survival and the unnamed
		// map type (MapType)7 still set in Globals, and every section after it runs with those
		// values.
		Paths();
		Rules();
		Spinner();
		Rows();
		Help();
		InputDialogs();
		Rooms();
		SavedGames();
		FreeCoins();
		ReportAbuse();
		Skins();
		Crafting();
		Mobs();
	}

	private static void Paths()
	{
		Console.WriteLine("== Save paths and web addresses");
		// The Constants values are read right after GameType is set, so each printed path belongs
		// to the mode set just before it.
		Globals.GameType = GameType.Creative;
		Console.WriteLine("Creative map: " + Constants.SavePathMap);
		Console.WriteLine("Creative screenshot: " + Constants.ScreenShotSavePathMap);
		Globals.GameType = GameType.Survival;
		Console.WriteLine("Survival region: " + Constants.SavePathRegion);
		// McrName is a format string with two slots, filled here with 1 and -2; a negative
		// coordinate shows how the sign appears in the file name.
		Console.WriteLine("Region file 1,-2: " + string.Format(Constants.McrName, 1, -2));
		Console.WriteLine("Upload: " + Constants.WorldUploadURL);
		Console.WriteLine("Download: " + Constants.WorldDownloadURL);
		Console.WriteLine("Price list: " + Constants.PriceListFilePath);
	}

	private static void Rules()
	{
		Console.WriteLine("== Game-mode rules");
		// This covers four combinations: multiplayer with Creative, then Survival, then single
		// player with the same two. The last pass leaves single-player Survival in Globals.
		foreach (var multiplayer in new[] { true, false })
		{
			foreach (var gameType in new[] { GameType.Creative, GameType.Survival })
			{
				Globals.IsMultiplayerMode = multiplayer;
				Globals.GameType = gameType;
				Console.WriteLine("{0} {1}: dig time {2}, survival {3}, reach {4}", multiplayer ? "Multiplayer" : "Single", gameType,
					Globals.DigTime, Globals.IsSurvival, Globals.InteractionDistance);
			}
		}
		// (MapType)7 is a cast number with no named member. If reading IsGenerated throws
		// ArgumentOutOfRangeException for it, the catch prints that and the run goes on; any other
		// exception still ends it.
		foreach (var mapType in new[] { MapType.Saved, MapType.Random, MapType.Flat, (MapType)7 })
		{
			Globals.MapType = mapType;
			try
			{
				Console.WriteLine("{0} map generated: {1}", mapType, Globals.IsGenerated);
			}
			catch (ArgumentOutOfRangeException)
			{
				Console.WriteLine("{0} map: ArgumentOutOfRangeException", mapType);
			}
		}
	}

	private static void Spinner()
	{
		Console.WriteLine("== Spinner");
		Scene.New();
		var hidden = Host.Asset("Loader");
		// The loader's object is switched off before its component is added, so the spinner starts
		// hidden until Enabled is set to true below.
		hidden.SetActive(false);
		var loader = Scene.Load(Scene.Loader(hidden));
		var label = Scene.Load(Host.Asset("Loading").AddComponent<LoadingSPLabel>());
		// A second label is loaded only to check that LoadingSPLabel.Instance still refers to the
		// first one, which the next line prints.
		Scene.Load(Host.Asset("Loading 2").AddComponent<LoadingSPLabel>());
		Console.WriteLine("LoadingSPLabel.Instance is the first: " + (LoadingSPLabel.Instance == label));
		loader.Enabled = true;
		var sprite = loader.GetComponentInChildren<UISprite>().transform;
		// This takes 13 samples 0.1 s apart. Each rotation is printed before its step, so the
		// first value shows the sprite before any frame has run and the last one after 1.2 s.
		for (var i = 0; i < 13; i++)
		{
			Console.Write(sprite.localRotation.eulerAngles.z + " ");
			Host.Step(0.1f);
		}
		loader.Enabled = false;
		Console.WriteLine("| hidden: " + !loader.gameObject.activeSelf);
	}

	private static void Rows()
	{
		Console.WriteLine("== List rows");
		Scene.New();
		var row = Scene.Load(Scene.Row<ListImageItem>("Row"));
		// Row builds the label, background and widget but no image, so the image sprite is
		// attached here before any property that draws it is set.
		row.Image = Scene.Add<UISprite>(row.gameObject, "Image");
		row.OnClick += item => Console.WriteLine("Clicked " + item.Text);
		row.Text = "First row";
		row.TextColor = Color.gray;
		row.Sprite = "diamond";
		// The value is read back both typed, as GetValue<int>, and as text, as GetValue, in the
		// printout below.
		row.SetValue(42);
		// The click comes before the printout, so the OnClick handler's "Clicked First row" line
		// appears first.
		Scene.Click(row);
		Console.WriteLine("Label {0} {1}, image {2}, value {3}, as text '{4}'", row.Label.text, row.Label.color, row.Image.spriteName,
			row.GetValue<int>(), row.GetValue());
		var anchor = Scene.Add<UIWidget>(Scene.Root, "Anchor");
		anchor.width = 480;
		// The anchor is 480 wide; the widget width printed next shows what SetAnchor passed on to
		// the row, which was built 60 high.
		row.SetAnchor(anchor.transform);
		Console.WriteLine("Anchored width: " + row.Widget.width);
		row.EnableBackground(false);
		Console.WriteLine("Background shown: " + row.Background.enabled);
		row.OnPutToPool();
		// Scene.Click delivers nothing to an object that is inactive in the hierarchy or whose
		// collider is off. Whether a second "Clicked" line appears therefore shows what
		// OnPutToPool did to the row.
		Scene.Click(row);
		Console.WriteLine("In the pool, shown: " + row.Enabled);
		row.OnGetFromPool();
		Console.WriteLine("From the pool, shown: " + row.Enabled);
	}

	private static void Help()
	{
		Console.WriteLine("== Help window");
		Scene.New();
		var help = Scene.Load(Scene.HelpWnd());
		// One short step runs before the labels are read, so text set during the window's first
		// frame is included.
		Host.Step(0.02f);
		foreach (var label in help.GetComponentsInChildren<UILabel>())
		{
			// ambigiousFont is the label's property name as it stands.
			Console.WriteLine("{0}: '{1}' in {2}", label.name, label.text, label.ambigiousFont);
		}
	}

	private static void InputDialogs()
	{
		Console.WriteLine("== Input dialog");
		Scene.New();
		var input = Scene.Load(Scene.InputWnd<InputCheckboxWnd>("InputWnd"));
		// The checkbox window gets its toggle here; the Scene factory builds only the parts shared
		// by every input window.
		input.Checkbox = Scene.Add<UIToggle>(input.gameObject, "Checkbox");
		input.Closed += (result, text) => Console.WriteLine("Closed: {0} '{1}'", result, text);
		// With focus set to true, the selected state printed after stepping shows whether the
		// input took focus.
		input.Show("Rename", "Enter the world's new name", "World_1", true, "OK", "Cancel", 16, focus: true);
		Host.Step(0.1f, 2);
		Console.WriteLine("Shows '{0}', '{1}', text '{2}', selected {3}", input.Label.text, input.Message.text, input.Input.label.text, input.Input.isSelected);
		input.Input.value = "My castle with a very long name";
		input.Checked = true;
		Console.WriteLine("Typed: '{0}', checked {1}", input.Input.value, input.Checked);
		// OK raises Closed with LeftButton and the typed text, which the handler prints.
		Scene.Click(input.LeftButton);
		// This is a second Show with a null message and the flag false, confirmed straight away,
		// so a second Closed line follows.
		input.Show("Rename", null, "unused", false, "OK", "Cancel");
		Scene.Click(input.LeftButton);
		// The message box is built with only an OK button, so its right button stays null and its
		// Closed event carries only the result.
		var message = Scene.Load(Scene.MessageWnd());
		message.Closed += result => Console.WriteLine("Message box closed: " + result);
		message.Show("Error", "Something went wrong");
		Console.WriteLine("Message box: '{0}' '{1}'", message.Label.text, message.Message.text);
		Scene.Click(message.LeftButton);
	}

	private static void Rooms()
	{
		Console.WriteLine("== Room list");
		Scene.New();
		// This builds 120 rooms. Even ids are named "Castle n" and odd ones "Farm n", every third
		// has a password, every fifth is read-only, and UserCount is id mod 10. For example, id 15
		// gives "Farm 15", locked, read-only, with 5 users.
		var rooms = Enumerable.Range(1, 120).Select(i => new RoomPack { Id = i, Name = i % 2 == 0 ? "Castle " + i : "Farm " + i,
			HasPassword = i % 3 == 0, IsReadOnly = i % 5 == 0, UserCount = i % 10, MaxUserCount = 10, Rating = i }).ToList();
		var list = Scene.Load(Scene.List(RoomType.Rooms));
		Host.Step(0.02f);
		// The handler is subscribed after the first step and before any rows are added, so only
		// ends reached from here on are printed.
		list.EndReached += (type, count) => Console.WriteLine("End reached: {0}, {1} rows; loader shown {2}", type, count, list.BottomItemLoader.Enabled);
		list.AddItems(rooms.Take(50).ToList(), Scene.RoomRow(), row => Console.WriteLine("Clicked room " + row.Text));
		// The first three rooms are added again with no click handler, so the printout shows how
		// the list takes repeated rooms and a null callback.
		list.AddItems(rooms.Take(3).ToList(), Scene.RoomRow(), null);
		PrintRows(list.Table);
		Scene.Click(list.Table.GetChildList()[1].GetComponent<ListItem>());
		// Dragging the panel to its end is what can make the list raise EndReached, printed with
		// the row count and loader state.
		list.Panel.SetDragAmount(0, 1, false);
		list.Clear();
		Console.WriteLine("After Clear: {0} rows", list.Table.transform.childCount);
		Console.WriteLine("== Room search");
		Multiplayer.Instance.Rooms.AddRange(rooms);
		// A lowercase "castle" is put first among the 120 rooms, so the search below has both it
		// and every "Castle n" room whose name contains that text.
		Multiplayer.Instance.Rooms.Insert(0, new RoomPack { Id = 200, Name = "castle", MaxUserCount = 10 });
		var search = Scene.Load(Scene.SearchWnd());
		Scene.SearchRooms(search);
		search.ItemSelected += room => Console.WriteLine("Selected room {0}; window shown {1}", room.Name, search.Enabled);
		search.Show(null, null, null, false, "Search", "Cancel");
		Console.WriteLine("Title '{0}', input '{1}'", search.Label.text, search.Input.label.text);
		search.Input.value = "castle";
		// OK runs the Closed handler wired by SearchRooms: it clears the lists and asks
		// Multiplayer for rooms matching the typed text.
		Scene.Click(search.LeftButton);
		// This is read before any step, so it shows the loader while the answer is still pending.
		Console.WriteLine("Loader shown while the server answers: " + search.BottomItemLoader.Enabled);
		Host.Step(0.02f);
		PrintRows(search.ResultTable);
		// This scrolls to the end, then steps, so the row count printed after it shows whether
		// more results were added on reaching the end.
		search.ResultPanel.SetDragAmount(0, 1, false);
		Host.Step(0.02f);
		Console.WriteLine("After scrolling to the end: {0} rows", search.ResultTable.transform.childCount);
		Scene.Click(search.ResultTable.GetChildList()[0].GetComponent<ListItem>());
		// No room name contains "tower", so this last search shows how the window lists an empty
		// answer.
		search.Show(null, null, null, false, "Search", "Cancel");
		search.Input.value = "tower";
		Scene.Click(search.LeftButton);
		Host.Step(0.02f);
		PrintRows(search.ResultTable);
	}

	private static void PrintRows(UITable table)
	{
		// Only the first four rows are printed, then the full count. GetComponent<RoomListItem> is
		// used on every row, so each child of the table must carry one.
		var rows = table.GetChildList();
		foreach (var row in rows.Take(4))
		{
			var room = row.GetComponent<RoomListItem>();
			Console.WriteLine("{0} {1} | {2} | lock {3}, read-only {4}", room.name, room.Text, room.BottomLabel.text, room.HasPassword, room.IsReadOnly);
		}
		Console.WriteLine("{0} rows", rows.Count);
	}

	private static void SavedGames()
	{
		Console.WriteLine("== Saved games");
		Scene.New();
		// This writes four worlds, two per mode, half of them with a screenshot, each stamped with
		// its own save time for the date label.
		Scene.SaveWorld("Creative", "Castle", new DateTime(2026, 12, 1, 9, 30, 0), true);
		Scene.SaveWorld("Creative", "Island", new DateTime(2026, 11, 2, 18, 5, 0), false);
		Scene.SaveWorld("Survival", "Cave", new DateTime(2026, 12, 5, 14, 0, 0), true);
		Scene.SaveWorld("Survival", "Desert", new DateTime(2026, 10, 3, 21, 45, 0), false);
		var window = Scene.Load(Scene.SinglePlayerWnd());
		window.Closed += result => Console.WriteLine("Closed: {0}, selected {1}, world name {2}", result,
			window.SelectedItem == null ? null : window.SelectedItem.Text, Globals.WorldName);
		// The window was built inactive; enabling it shows it, and three steps let it fill its
		// table before the rows are read.
		window.Enabled = true;
		Host.Step(0.02f, 3);
		var rows = window.GetComponentsInChildren<SavedGameListItem>();
		foreach (var row in rows)
		{
			Console.WriteLine("{0} {1} | {2} | {3} | screenshot {4}", row.name, row.Text, row.DateLabel.text, row.GameTypeLbl.text,
				row.ScreenshotTexture.mainTexture == null ? "none" : Path.GetFileName(row.ScreenshotTexture.mainTexture.name));
		}
		// Clicking a row is expected to close the window, which makes the Closed handler print the
		// selection and Globals.WorldName.
		Scene.Click(rows[1]);
		// The window is shown again before each later action because Scene.Click ignores objects
		// that are not active in the hierarchy.
		window.Enabled = true;
		Host.Step(0.02f);
		Scene.Click(window.GetComponentsInChildren<SavedGameListItem>()[0].UploadOnlineButton);
		window.Enabled = true;
		// Escape is pressed with the window open, so any close this key causes is printed by the
		// same Closed handler.
		Host.PressKey(KeyCode.Escape);
		Host.Step(0.02f);
	}

	private static void FreeCoins()
	{
		Console.WriteLine("== Free coins");
		Scene.New();
		// Only this name is added to the social network, so the later check with "@nobody", which
		// was never added, can be compared against it.
		SocialNetwork.Instance.AddAccount("@builder", true, false);
		var window = Scene.Load(Scene.FreeCoinsWnd());
		window.Closed += () => Console.WriteLine("Free coins closed");
		window.Show();
		// There are three offers worth 50, 100 and 20 coins. The names the views show come from
		// Language, which is why the offer lookup below searches by the localized "Store_" key.
		StoreManager.Instance.SetItems(new FreeCoinsItem("site", FreeCoinsItem.OfferType.VisitWebSite, 50, false, Constants.Links.WebSite),
			new FreeCoinsItem("tweet", FreeCoinsItem.OfferType.Tweet, 100, false, null),
			new FreeCoinsItem("video", FreeCoinsItem.OfferType.RewardedVideo, 20, true, null));
		// Each print first steps ten times at 0.05 s, so tweens and delayed work settle. A fade
		// sprite with alpha above 0 counts as dimmed.
		Action<string> print = step =>
		{
			Host.Step(0.05f, 10);
			Console.WriteLine("{0}: balance {1}, offers [{2}], dimmed {3}, spinner {4}", step, window.CoinsLabel.text,
				string.Join(", ", window.ContentContainer.GetChildList().Select(o => o.GetComponent<FreeCoinsItemView>().NameLabel.text)),
				window.FadeSprite.GetComponent<UISprite>().color.a > 0, window.Loader.Enabled);
		};
		// The offer is found by its localized name label; First throws if no view shows that text.
		Func<string, FreeCoinsItemView> offer = name => window.ContentContainer.GetChildList()
			.Select(o => o.GetComponent<FreeCoinsItemView>()).First(v => v.NameLabel.text == Language.Get("Store_" + name));
		print("Opened");
		Scene.Click(offer("VisitWebSite"));
		print("Web site visited");
		Scene.Click(offer("Tweet"));
		// The tweet offer opens an input window under the root, and this finds it there rather
		// than keeping a reference to it.
		var input = Scene.Root.GetComponentInChildren<InputWnd>();
		print("Tweet offer asks '" + input.Message.text + "'");
		input.Input.value = "@nobody";
		Scene.Click(input.LeftButton);
		// Two more steps run before the printout, so a check that answers later still shows its
		// message and any change to the typed text.
		Host.Step(0.05f, 2);
		print("Checked @nobody: '" + input.Message.text + "', text '" + input.Input.value + "'");
		input.Input.value = "@builder";
		Scene.Click(input.LeftButton);
		// After a single step the spinner is read, to catch the check while it is still running
		// before print steps further.
		Host.Step(0.05f);
		Console.WriteLine("Checking @builder: spinner " + window.Loader.Enabled);
		print("Checked @builder");
		Scene.Click(offer("RewardedVideo"));
		var message = Scene.Root.GetComponentInChildren<MessageWnd>();
		print("Video: '" + message.Label.text + "' '" + message.Message.text + "'");
		Scene.Click(message.LeftButton);
		print("Message closed");
		Scene.Click(window.BackButton);
	}

	private static void ReportAbuse()
	{
		Console.WriteLine("== Report abuse");
		Scene.New();
		// Only "Griefer" gets chat lines, so ChatHistory.Get returns null for every other player
		// listed below.
		ChatHistory.Add("Griefer", "I broke your house");
		ChatHistory.Add("Griefer", "and took your chest");
		var report = Scene.Load(Scene.ReportAbuseWnd());
		// This is the message box the report window's factory put under the root's HUD, hidden;
		// errors from the report window are read from it.
		var message = HUD.Instance.MessageWnd;
		report.Closed += result => Console.WriteLine("Closed: {0}, player {1}, description '{2}'", result, report.SelectedItem.Text, report.Input.value);
		// The second player has no name, which shows how a nameless row is labelled.
		report.Show(new List<PlayerInfo> { new PlayerInfo { Name = "Griefer", SkinId = "knight" }, new PlayerInfo { SkinId = "miner" },
			new PlayerInfo { Name = "Builder", SkinId = "farmer" } });
		Host.Step(0.02f);
		var rows = report.Table.GetChildList().Select(r => r.GetComponent<ListImageItem>()).ToList();
		rows.ForEach(r => Console.WriteLine("{0} {1} skin {2}", r.name, r.Text, r.Sprite));
		// Reporting before any player is selected is expected to bring up the message box, printed
		// next.
		Scene.Click(report.ReportButton);
		Console.WriteLine("Report without a player: '{0}' '{1}'", message.Label.text, message.Message.text);
		// A row is clicked while the message box is still open, to show whether the selection and
		// chat go through behind it.
		Scene.Click(rows[0]);
		Console.WriteLine("Chat shown while the message is open: '{0}'", report.Messages.text);
		Scene.Click(message.LeftButton);
		Scene.Click(rows[1]);
		Console.WriteLine("Chat of Builder: '{0}'", report.Messages.text);
		Scene.Click(rows[0]);
		// The chat lines are joined with line breaks, and they are replaced here so the whole chat
		// fits on one output line.
		Console.WriteLine("Chat of Griefer: '{0}'", report.Messages.text.Replace("\r\n", " / "));
		// A description of only spaces checks whether the window treats blank text as missing.
		report.Input.value = "  ";
		Scene.Click(report.ReportButton);
		Console.WriteLine("Report with a blank description: '{0}'", message.Message.text);
		Scene.Click(message.LeftButton);
		report.Input.value = "He broke my house";
		// A non-blank description with a player selected lets the report go through, and its
		// Closed handler prints the player and the text.
		Scene.Click(report.ReportButton);
	}

	private static void Skins()
	{
		Console.WriteLine("== Skin tiles");
		Scene.New();
		var tiles = new[] { "miner", "knight", "robot" }.Select(id =>
		{
			var tile = Scene.Load(Scene.SkinTile());
			tile.Init(SkinHelper.GetSkin(id), new SkinPack());
			// Each click flips the tile's own IsSelected, so clicking the knight tile once leaves
			// only it selected.
			tile.Clicked += t => t.IsSelected = !t.IsSelected;
			return tile;
		}).ToList();
		Scene.Click(tiles[1]);
		// PlayerPrefs were wiped by Scene.New, so the purchases string becomes ";robot". Splitting
		// it on ';' gives "" and "robot", so IsItemAlreadyBought("robot") is true. The step lets
		// the tiles show that.
		Account.Instance.AddBoughtItem("robot");
		Host.Step(0.02f);
		tiles.ForEach(t => Console.WriteLine("{0}: icon {1}, price {2} shown {3}, selected {4}", t.Name.text, t.SkinIcon.spriteName,
			t.PriceLabel.text, t.PriceField.gameObject.activeSelf, t.Selection.enabled));
	}

	private static void Crafting()
	{
		Console.WriteLine("== Recipe row");
		Scene.New();
		// The atlas lookup passed to Init returns this one atlas for every item, so the icon's
		// atlas name printed is always "Items".
		var atlas = Host.Asset("Items").AddComponent<UIAtlas>();
		var row = Scene.Load(Scene.CraftRow());
		// The result stack uses id 64, which BlockSet.BlockToItemMap maps to 324; the icon name
		// printed shows which id the row drew.
		row.Init(new Recipe { CraftingResult = new ItemStack(64, 1, 0) }, item => atlas, 400, 3, false);
		var collider = row.GetComponent<BoxCollider>();
		Console.WriteLine("'{0}', icon {1} from {2}, count '{3}', label width {4} (row width back: {5}), color {6}", row.Text,
			row.ToolBtn.Icon.spriteName, row.ToolBtn.Icon.atlas.name, row.ToolBtn.CountLabel.text, row.Label.width,
			row.CalculateResultWidth(row.Label.width), row.Label.color);
		Console.WriteLine("Collider size {0}x{1}, center x {2}", collider.size.x, collider.size.y, collider.center.x);
	}

	private static void Mobs()
	{
		Console.WriteLine("== Hostile mob");
		Scene.New();
		// Light is set only for the block at 5,64,5, with sky 12 and block 2. The origin has none,
		// so the two spawn places below differ only in that block's data.
		Entity.Map.SetBlockData(5, 64, 5, new BlockData { SkyLight = 12, BlockLight = 2 });
		SunLightController.CurrentLightLevelOffset = -2;
		foreach (var place in new[] { new Vector3(0, 64, 0), new Vector3(5, 64, 5) })
		{
			var mob = Scene.Zombie(place);
			Host.Step(0.02f, 3);
			// The path weight is printed to three decimals, so small differences from the light
			// values show.
			Console.WriteLine("At {0},{1},{2}: age after 3 updates {3}, path weight {4:F3}", place.x, place.y, place.z, mob.Age,
				mob.GetBlockPathWeight((int)place.x, (int)place.y, (int)place.z));
		}
		var zombie = Scene.Zombie(Vector3.zero);
		var target = Host.Asset("Pig").AddComponent<Entity>();
		// The target is a bare Entity with no model, so only its Health is read after the attack.
		zombie.AttackEntityAsMob(target);
		Console.WriteLine("{0}: attacked health {1}, spawns in light {2} to {3}", zombie.CreatureType, target.Health,
			zombie.GetMinRequiredSpawnLight(), zombie.GetMaxRequiredSpawnLight());
		var jump = new JumpEntityHelper(zombie);
		jump.SetJumping();
		// IsJumping is printed after one DoJump and again after a second, to show how long the
		// jump state lasts.
		jump.DoJump();
		Console.Write("Jumping: " + zombie.IsJumping);
		jump.DoJump();
		Console.WriteLine(", next update: " + zombie.IsJumping);
	}
}
