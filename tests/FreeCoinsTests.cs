/*
 * Drives the free coins window through its offer list and the dialogs its offers open. Offers
 * appear only once the store manager has items, and offers already bought or worth no coins are
 * left out. Clicking an offer either grants its coins, opens an input or message dialog, or fails
 * with a message. While such a dialog is open the window is dimmed and its collider disabled, and
 * closing the dialog restores both. The helpers advance the host before reading rows so that
 * deferred updates have run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FreeCoinsTests
{
	private readonly FreeCoinsWnd _window;

	public FreeCoinsTests()
	{
		Scene.New();
		// This account is the one the follow offer later accepts; any other handle fails the
		// check.
		SocialNetwork.Instance.AddAccount("@fan", true, true);
		_window = Scene.Load(Scene.FreeCoinsWnd());
	}

	private string[] Offers()
	{
		// Ten steps of 0.05 seconds, half a second in all, run before the rows are read.
		Host.Step(0.05f, 10);
		return _window.ContentContainer.GetChildList().Select(o => o.GetComponent<FreeCoinsItemView>().NameLabel.text).ToArray();
	}

	private void Click(FreeCoinsItem.OfferType offer)
	{
		// The row is found by its localized name, "Store_" plus the offer type; First throws if
		// that offer is not listed.
		Scene.Click(_window.ContentContainer.GetChildList().Select(o => o.GetComponent<FreeCoinsItemView>())
			.First(v => v.NameLabel.text == Language.Get("Store_" + offer)));
	}

	private bool Dimmed
	{
		// The window counts as dimmed while the fade sprite alpha is above 0.01.
		get { return _window.FadeSprite.GetComponent<UISprite>().color.a > 0.01f; }
	}

	[Fact]
	public void ListsTheOffersOnceTheStoreIsReady()
	{
		Account.Instance.Coins = 30;
		Account.Instance.AddBoughtItem("bought");
		Account.Instance.AddBoughtItem("video");
		_window.Show();
		Assert.Equal("30", _window.CoinsLabel.text);
		// Showing the window before the store has items gives an empty list.
		Assert.Empty(Offers());
		StoreManager.Instance.SetItems(new FreeCoinsItem("bought", FreeCoinsItem.OfferType.VisitWebSite, 50, false, Constants.Links.WebSite),
			new FreeCoinsItem("nothing", FreeCoinsItem.OfferType.Tweet, 0, false, null),
			new FreeCoinsItem("video", FreeCoinsItem.OfferType.RewardedVideo, 20, true, null));
		// The site offer is dropped as bought and the tweet offer as worth 0 coins, while the
		// video offer stays even though its id was also marked bought.
		Assert.Equal(new[] { "Watch a video" }, Offers());
	}

	[Fact]
	public void GrantedOfferAddsItsCoinsAndLeavesTheList()
	{
		StoreManager.Instance.SetItems(new FreeCoinsItem("site", FreeCoinsItem.OfferType.VisitWebSite, 50, false, Constants.Links.WebSite));
		_window.Show();
		Offers();
		Click(FreeCoinsItem.OfferType.VisitWebSite);
		Assert.Empty(Offers());
		// Granted coins reach both the saved preference and the window label.
		Assert.Equal(50, PlayerPrefs.GetInt(Constants.Prefs.CoinsPref));
		Assert.Equal("50", _window.CoinsLabel.text);
		Assert.True(Account.Instance.IsItemAlreadyBought("site"));
		Assert.False(Dimmed);
		Assert.True(_window.Widget.collider.enabled);
	}

	[Fact]
	public void TextOfferAsksAgainAfterAFailedCheckAndCancelUndims()
	{
		StoreManager.Instance.SetItems(new FreeCoinsItem("follow", FreeCoinsItem.OfferType.TwitterFollow, 100, false, null));
		_window.Show();
		Offers();
		Click(FreeCoinsItem.OfferType.TwitterFollow);
		var input = Scene.Root.GetComponentInChildren<InputWnd>();
		Assert.Equal("Enter your Twitter account", input.Message.text);
		// A handle that was not registered makes the follow check fail.
		input.Input.value = "@nobody";
		Scene.Click(input.LeftButton);
		Offers();
		// After the failed check the input dialog stays open with the failure text and keeps what
		// was typed, and the window stays dimmed and blocked.
		Assert.True(input.Enabled);
		Assert.Equal(Language.Get("Store_CHECK_FOLLOW_FAILED"), input.Message.text);
		Assert.Equal("@nobody", input.Input.value);
		Assert.True(Dimmed);
		Assert.False(_window.Widget.collider.enabled);
		// Cancelling with the right button keeps the offer listed and undims the window.
		Scene.Click(input.RightButton);
		Assert.Equal(new[] { "Follow us on Twitter" }, Offers());
		Assert.False(Dimmed);
		Click(FreeCoinsItem.OfferType.TwitterFollow);
		input.Input.value = "@fan";
		Scene.Click(input.LeftButton);
		// One 0.05 step after a valid handle the loader is shown; after the further half second in
		// Offers it is hidden and the 100 coins are granted.
		Host.Step(0.05f);
		Assert.True(_window.Loader.Enabled);
		Assert.Empty(Offers());
		Assert.False(_window.Loader.Enabled);
		Assert.Equal(100, Account.Instance.Coins);
	}

	[Fact]
	public void OfferThatFailsShowsItsMessageAndClosingItUndims()
	{
		StoreManager.Instance.SetItems(new FreeCoinsItem("video", FreeCoinsItem.OfferType.RewardedVideo, 20, true, null),
			new FreeCoinsItem("site", FreeCoinsItem.OfferType.VisitWebSite, 50, false, "not a link"));
		_window.Show();
		Offers();
		Click(FreeCoinsItem.OfferType.RewardedVideo);
		var message = Scene.Root.GetComponentInChildren<MessageWnd>();
		// With no video available the offer opens a message box and grants nothing.
		Assert.Equal("No video right now", message.Label.text);
		Assert.Equal("Please try again later.", message.Message.text);
		Offers();
		Assert.True(Dimmed);
		Scene.Click(message.LeftButton);
		Offers();
		Assert.False(Dimmed);
		// A site offer whose link is not a valid link also shows the message, keeps both offers
		// and grants no coins.
		Click(FreeCoinsItem.OfferType.VisitWebSite);
		Assert.True(message.Enabled);
		Assert.Equal(2, Offers().Length);
		Assert.Equal(0, Account.Instance.Coins);
	}

	[Fact]
	public void BackOrEscapeClosesTheWindow()
	{
		var closed = 0;
		_window.Closed += () => closed++;
		_window.Show();
		Scene.Click(_window.BackButton);
		Assert.False(_window.Enabled);
		_window.Show();
		// Escape is read during an update, so a step is needed before the close counts.
		Host.PressKey(KeyCode.Escape);
		Host.Step(0.02f);
		Assert.Equal(2, closed);
	}

	[Fact]
	public void EscapeClosesTheWindowWithoutAdService()
	{
		// Escape still closes a window built in a scene created with false.
		Scene.New(false);
		var window = Scene.Load(Scene.FreeCoinsWnd());
		var closed = 0;
		window.Closed += () => closed++;
		window.Show();
		Host.PressKey(KeyCode.Escape);
		Host.Step(0.02f);
		Assert.Equal(1, closed);
		Assert.False(window.Enabled);
	}
}
