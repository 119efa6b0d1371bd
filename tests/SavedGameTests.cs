/*
 * Tests the single player window, which lists the saved worlds found under a temporary persistent
 * data path. The constructor writes two saves in different modes plus an empty world folder. Open
 * enables the window and steps twice so the rows are built before they are read. The results
 * passed to Closed are collected in order so one test can check the result of each button.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Scripts.Tools.FileProcessing;
using UnityEngine;
using Xunit;

public class SavedGameTests
{
	private readonly SinglePlayerWnd _window;
	private readonly List<SinglePlayerWnd.Result> _results = new List<SinglePlayerWnd.Result>();

	public SavedGameTests()
	{
		Scene.New();
		// Each test gets its own temporary folder, so saves never carry over between tests.
		Application.persistentDataPath = Directory.CreateTempSubdirectory("saves").FullName;
		Scene.SaveWorld("Creative", "Castle", new DateTime(2026, 12, 1, 9, 30, 0), true);
		Scene.SaveWorld("Survival", "Cave", new DateTime(2026, 12, 5, 14, 0, 0), false);
		// An empty world folder gives no row; only the two saved worlds are listed.
		Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "Saved", "Creative", "Empty"));
		_window = Scene.SinglePlayerWnd();
		_window.Closed += result => _results.Add(result);
	}

	private SavedGameListItem[] Open()
	{
		_window.Enabled = true;
		Host.Step(0.02f, 2);
		return _window.GetComponentsInChildren<SavedGameListItem>();
	}

	[Fact]
	public void ListsTheSavedWorldsOfBothModes()
	{
		Scene.Load(_window);
		var rows = Open();
		// The later save, Cave, is listed first.
		Assert.Equal(new[] { "Cave", "Castle" }, rows.Select(r => r.Text));
		Assert.Equal(new[] { "Survival", "Creative" }, rows.Select(r => r.GameTypeLbl.text));
		// The date label shows day, month and year, then a 12-hour time.
		Assert.Equal("01/12/2026 09:30 AM", rows[1].DateLabel.text);
		// Only the world saved with true has a screenshot texture.
		Assert.Null(rows[0].ScreenshotTexture.mainTexture);
		var screenshot = rows[1].ScreenshotTexture.mainTexture;
		Assert.EndsWith("Castle/screen.png", screenshot.name);
		Assert.All(rows, r => Assert.Same(Scene.Get<UIScrollViewAdv>(_window, "_savedGamesScrollView"), r.DragScrollView.scrollView));
		_window.Enabled = false;
		// Reopening the window reuses the same texture object for the screenshot.
		Assert.Same(screenshot, Open()[1].ScreenshotTexture.mainTexture);
	}

	[Fact]
	public void EveryActionClosesTheWindowWithItsResult()
	{
		Scene.Load(_window);
		Scene.Click(Open()[1]);
		Assert.Equal("Castle", Globals.WorldName);
		Assert.Equal("Castle", _window.SelectedItem.Text);
		var row = Open()[0];
		// Delete also selects its row.
		Scene.Click(row.DeleteButton);
		Assert.Same(row, _window.SelectedItem);
		Scene.Click(Open()[0].UploadOnlineButton);
		Open();
		Scene.Click(Scene.Get<UIButtonAdv>(_window, "_newGameButton"));
		Open();
		Scene.Click(Scene.Get<UIButtonAdv>(_window, "_backButton"));
		// Open re-enables the window between actions, because each action closes it.
		Open();
		Host.PressKey(KeyCode.Escape);
		Host.Step(0.02f);
		Assert.Equal(new[] { SinglePlayerWnd.Result.LoadLevel, SinglePlayerWnd.Result.DeleteGame, SinglePlayerWnd.Result.UploadOnline,
			SinglePlayerWnd.Result.NewGame, SinglePlayerWnd.Result.Cancel, SinglePlayerWnd.Result.Cancel }, _results);
		Assert.False(_window.Enabled);
	}

	[Fact]
	public void DownloadedWorldHasNoUploadButton()
	{
		var row = Scene.Load((SavedGameListItem)UnityEngine.Object.Instantiate(Scene.Get<ListItem>(_window, "_listItem")));
		row.Init(new SavedGame { GameName = "Downloaded", GameType = GameType.World, Screenshot = new FileInfo("none.png") }, new Dictionary<string, Texture2D>());
		// Unity's overloaded == is used so that a destroyed button also counts as null.
		Assert.True(row.UploadOnlineButton == null);
	}

	[Fact]
	public void ClosesWithItsResultWithoutAdService()
	{
		// Back still closes with Cancel in a scene created with false.
		Scene.New(false);
		var window = Scene.Load(Scene.SinglePlayerWnd());
		window.Closed += result => _results.Add(result);
		window.Enabled = true;
		Scene.Click(Scene.Get<UIButtonAdv>(window, "_backButton"));
		Assert.Equal(new[] { SinglePlayerWnd.Result.Cancel }, _results);
	}
}
