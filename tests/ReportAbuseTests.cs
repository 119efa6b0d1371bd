/*
 * Tests the report abuse window, shown in the constructor with three players, one of them
 * nameless, and stepped once so its table rows exist. The rows are cached, and each result passed
 * to Closed is collected in order. The tests cover which players get rows, the chat text of the
 * selected player, the checks before a report is sent and the results on report or cancel. A skin
 * tile's price and selection display is also checked.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ReportAbuseTests
{
	private readonly ReportAbuseWnd _report;
	private readonly List<ReportAbuseWnd.Result> _results = new List<ReportAbuseWnd.Result>();
	private readonly ListImageItem[] _rows;

	public ReportAbuseTests()
	{
		Scene.New();
		_report = Scene.Load(Scene.ReportAbuseWnd());
		_report.Closed += result => _results.Add(result);
		_report.Show(new List<PlayerInfo> { new PlayerInfo { Name = "Spammer", SkinId = "pirate" }, new PlayerInfo { Name = "", SkinId = "miner" },
			new PlayerInfo { Name = "Quiet", SkinId = "robot" } });
		// The table is filled during an update, so the rows are read only after this step.
		Host.Step(0.02f);
		_rows = _report.Table.GetChildList().Select(r => r.GetComponent<ListImageItem>()).ToArray();
	}

	[Fact]
	public void ListsThePlayersWithNamesAndShowsTheChatOfTheSelectedOne()
	{
		// The nameless player gets no row, and rows are named by a four-digit index.
		Assert.Equal(new[] { "0000", "0001" }, _rows.Select(r => r.name));
		Assert.Equal(new[] { "Spammer", "Quiet" }, _rows.Select(r => r.Text));
		Assert.Equal(new[] { "pirate", "robot" }, _rows.Select(r => r.Sprite));
		ChatHistory.Add("Spammer", "buy coins");
		ChatHistory.Add("Spammer", "at my site");
		Scene.Click(_rows[0]);
		// The chat lines of the selected player are joined with CRLF, and a player with none gets
		// a placeholder line.
		Assert.Equal("buy coins\r\nat my site", _report.Messages.text);
		Scene.Click(_rows[1]);
		Assert.Equal("No messages from Quiet.", _report.Messages.text);
		Assert.Same(_rows[1], _report.SelectedItem);
	}

	[Fact]
	public void ReportNeedsAPlayerAndADescription()
	{
		var message = HUD.Instance.MessageWnd;
		// Reporting with no player selected shows a message instead of closing.
		Scene.Click(_report.ReportButton);
		Assert.Equal("Choose a player to report.", message.Message.text);
		// While that message box is open, neither Escape nor Cancel closes the report window, so
		// no result is recorded.
		Host.PressKey(KeyCode.Escape);
		Host.Step(0.02f);
		Scene.Click(_report.CancelButton);
		Assert.Empty(_results);
		Scene.Click(message.LeftButton);
		Scene.Click(_rows[0]);
		// A description made only of a space counts as missing.
		_report.Input.value = " ";
		Scene.Click(_report.ReportButton);
		Assert.Equal("Describe what the player did.", message.Message.text);
		Scene.Click(message.LeftButton);
		_report.Input.value = "spam";
		Scene.Click(_report.ReportButton);
		// A valid report closes with Report and keeps the selected row and the typed text.
		Assert.Equal(new[] { ReportAbuseWnd.Result.Report }, _results);
		Assert.Equal("Spammer", _report.SelectedItem.Text);
		Assert.Equal("spam", _report.Input.value);
		Assert.False(ReportAbuseWnd.IsShowing);
		// Once the window is closed, Escape after an unrelated message box adds no second result.
		message.Show("Server", "Restarting");
		Scene.Click(message.LeftButton);
		Host.PressKey(KeyCode.Escape);
		Host.Step(0.02f);
		Assert.Single(_results);
	}

	[Fact]
	public void CancelOrEscapeCloses()
	{
		Scene.Click(_report.CancelButton);
		// Cancel, then Escape on a window reshown with no players, each give one Cancel result and
		// leave the object inactive.
		_report.Show(new List<PlayerInfo>());
		Host.PressKey(KeyCode.Escape);
		Host.Step(0.02f);
		Assert.Equal(new[] { ReportAbuseWnd.Result.Cancel, ReportAbuseWnd.Result.Cancel }, _results);
		Assert.False(_report.gameObject.activeSelf);
	}

	[Fact]
	public void SkinTileShowsTheSkinAndHidesThePriceOnceBought()
	{
		var tile = Scene.Load(Scene.SkinTile());
		tile.Init(SkinHelper.GetSkin("knight"), new SkinPack());
		SkinItemView clicked = null;
		tile.Clicked += t => clicked = t;
		Assert.Equal("Knight", tile.Name.text);
		// The price field shows until the skin is bought; the step after AddBoughtItem hides it.
		Assert.Equal("150", tile.PriceLabel.text);
		Assert.Equal("knight", tile.SkinIcon.spriteName);
		Assert.True(tile.PriceField.gameObject.activeSelf);
		Assert.False(tile.Selection.enabled);
		Account.Instance.AddBoughtItem("knight");
		Host.Step(0.02f);
		Assert.False(tile.PriceField.gameObject.activeSelf);
		tile.IsSelected = true;
		Assert.True(tile.Selection.enabled);
		Scene.Click(tile);
		Assert.Same(tile, clicked);
		var free = Scene.Load(Scene.SkinTile());
		free.Init(SkinHelper.GetSkin("miner"), new SkinPack());
		// The miner tile starts with its price field hidden.
		Assert.False(free.PriceField.gameObject.activeSelf);
	}
}
