/*
 * Tests game mode rules, save paths and several UI widgets against the stub engine, building each
 * scene with the Scene helpers and advancing time with Host.Step. The constructor calls Scene.New,
 * and xUnit creates a new instance for each test, so every test starts from that call. The tests
 * run one after another because the engine stub and Globals keep their state in static fields.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CoreTests
{
	public CoreTests()
	{
		Scene.New();
	}

	[Fact]
	public void SavePathsFollowTheGameMode()
	{
		Application.persistentDataPath = "/data";
		Globals.GameType = GameType.Creative;
		// The paths keep their format placeholders, and only the mode folder changes with
		// GameType.
		Assert.Equal("{0}/Saved/Creative/{1}/", Constants.SavePathMap);
		Assert.Equal("{0}/Saved/Creative/{1}/screen.png", Constants.ScreenShotSavePathMap);
		Globals.GameType = GameType.Survival;
		Assert.Equal("{0}/Saved/Survival/{1}/region/", Constants.SavePathRegion);
		Assert.Equal("/r.1.-2.mcr", string.Format(Constants.McrName, 1, -2));
		Assert.Equal("http://worldcraft.studio.example:80/worldcraft-web/upload", Constants.WorldUploadURL);
		Assert.Equal("http://worldcraft.studio.example:80/worldcraft-web/rooms/", Constants.WorldDownloadURL);
		Assert.StartsWith("/data/", Constants.PriceListFilePath);
	}

	[Fact]
	public void GameModeRules()
	{
		Globals.GameType = GameType.Creative;
		Globals.IsMultiplayerMode = true;
		// Digging is slower in creative multiplayer than in creative single player, and survival
		// has a shorter reach than creative.
		Assert.Equal(2.2f, Globals.DigTime);
		Globals.IsMultiplayerMode = false;
		Assert.Equal(0.3f, Globals.DigTime);
		Assert.Equal(10f, Globals.InteractionDistance);
		Assert.False(Globals.IsSurvival);
		Globals.GameType = GameType.Survival;
		Globals.IsMultiplayerMode = true;
		Assert.Equal(0.75f, Globals.DigTime);
		Assert.Equal(6f, Globals.InteractionDistance);
		Assert.True(Globals.IsSurvival);
	}

	[Fact]
	public void OnlyRandomAndFlatMapsAreGenerated()
	{
		Globals.MapType = MapType.Saved;
		Assert.False(Globals.IsGenerated);
		Globals.MapType = MapType.Random;
		Assert.True(Globals.IsGenerated);
		Globals.MapType = MapType.Flat;
		Assert.True(Globals.IsGenerated);
		// A value outside the enum is expected to throw rather than count as generated or not
		// generated.
		Globals.MapType = (MapType)7;
		Assert.Throws<ArgumentOutOfRangeException>(() => Globals.IsGenerated);
	}

	[Fact]
	public void SpinnerTurnsWhileEnabled()
	{
		var hidden = Host.Asset("Loader");
		hidden.SetActive(false);
		var loader = Scene.Load(Scene.Loader(hidden));
		loader.Enabled = true;
		var sprite = loader.GetComponentInChildren<UISprite>().transform;
		Assert.True(loader.gameObject.activeSelf);
		Host.Step(0.1f);
		// One 0.1 s frame turns the sprite by -30 degrees, so eleven more frames make twelve steps
		// of -30 in all, a full turn, and the angle is expected back at 0.
		Assert.Equal(-30f, sprite.localRotation.eulerAngles.z);
		Host.Step(0.1f, 11);
		Assert.Equal(0f, sprite.localRotation.eulerAngles.z);
		loader.Enabled = false;
		Assert.False(loader.gameObject.activeSelf);
		// Once the loader is disabled its object is inactive, so later frames are expected not to
		// turn the sprite.
		Host.Step(0.1f, 3);
		Assert.Equal(0f, sprite.localRotation.eulerAngles.z);
	}

	[Fact]
	public void FirstLoadingLabelIsTheInstance()
	{
		var first = Scene.Load(Host.Asset("Loading").AddComponent<LoadingSPLabel>());
		Scene.Load(Host.Asset("Loading 2").AddComponent<LoadingSPLabel>());
		// Loading a second label doesn't replace the first one as Instance.
		Assert.Same(first, LoadingSPLabel.Instance);
	}

	[Fact]
	public void ListRowShowsItsTextAndValueAndReportsClicks()
	{
		var row = Scene.Load(Scene.Row<ListImageItem>("Row"));
		row.Image = Scene.Add<UISprite>(row.gameObject, "Image");
		ListItem clicked = null;
		row.OnClick += item => clicked = item;
		row.Text = "Row";
		row.TextColor = Color.gray;
		row.Sprite = "diamond";
		row.SetValue(42);
		row.EnableBackground(false);
		Scene.Click(row);
		Assert.Same(row, clicked);
		Assert.Equal("Row", row.Label.text);
		Assert.Equal(Color.gray, row.Label.color);
		Assert.Equal("diamond", row.Image.spriteName);
		Assert.Equal(42, row.GetValue<int>());
		// The untyped GetValue is expected to give null even after SetValue(42).
		Assert.Null(row.GetValue());
		Assert.False(row.Background.enabled);
	}

	[Fact]
	public void PooledRowIsHiddenAndForgetsItsHandlers()
	{
		var row = Scene.Load(Scene.Row<ListItem>("Row"));
		var clicks = 0;
		row.OnClick += item => clicks++;
		row.OnPutToPool();
		Assert.False(row.Enabled);
		row.OnGetFromPool();
		// A handler added before pooling must not fire after the row comes back from the pool.
		Scene.Click(row);
		Assert.True(row.Enabled);
		Assert.Equal(0, clicks);
	}

	[Fact]
	public void AnchoredRowSpansTheAnchor()
	{
		var row = Scene.Load(Scene.Row<ListItem>("Row"));
		var anchor = Scene.Add<UIWidget>(Scene.Root, "Anchor");
		anchor.width = 480;
		anchor.transform.localPosition = new Vector3(40, 0, 0);
		row.SetAnchor(anchor.transform);
		Assert.Equal(480, row.Widget.width);
		Assert.Equal(40f, row.transform.localPosition.x);
	}

	[Fact]
	public void HelpWindowPutsItsLabelsOnTheLabelFont()
	{
		var help = Scene.Load(Scene.HelpWnd());
		// One frame lets Start and Update run before the label fonts are checked.
		Host.Step(0.02f);
		Assert.All(help.GetComponentsInChildren<UILabel>(), label => Assert.Equal("Arial.ttf", label.ambigiousFont.name));
	}
}
