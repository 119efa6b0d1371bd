/*
 * Lists saved games and reports the user's choice through Closed: cancel, new game, load, delete
 * or upload. SelectedItem is set to the chosen row where one exists. Each time the object is
 * enabled, old rows are destroyed and a coroutine rebuilds them from FileHelper. Enabled ties
 * activation to the Escape handler and, when an AdsService exists, to banner cover changes that
 * rescale the table. Every exit goes through OnClosed, which disables the window before raising
 * Closed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Tools.FileProcessing;
using UnityEngine;

public class SinglePlayerWnd : MonoBehaviour
{
	[SerializeField]
	private ListItem             _listItem;
	[SerializeField]
	private UIScrollViewAdv      _savedGamesScrollView;
	[SerializeField]
	private UITablePositioned    _savedGamesUITable;
	[SerializeField]
	private UIButtonAdv          _backButton;
	[SerializeField]
	private UIButtonAdv          _newGameButton;
	[SerializeField]
	private UIButtonAdv          _moveLeftButton;
	[SerializeField]
	private UIButtonAdv          _moveRightButton;
	[SerializeField]
	private UILabel              _title;
	[SerializeField]
	private UIAnchor             _bottomPoint;
	private AdsService           _adsService;
	private List<SavedGame>      _savedGames;
	/// <summary>
	/// Kept for the window's lifetime, so screenshots loaded once are reused after the window is
	/// enabled again.
	/// </summary>
	private readonly Dictionary<string, Texture2D> _mapScreenshotCache = new Dictionary<string, Texture2D> ();
	public event Action<Result>  Closed;

	public static bool IsShoving { get; private set; }

	public enum Result
	{
		Cancel,
		NewGame,
		LoadLevel,
		DeleteGame,
		UploadOnline
	}

	/// <summary>
	/// The banner cover is followed only when an AdsService exists in the scene.
	/// </summary>
	public bool Enabled
	{
		get { return gameObject.activeSelf; }
		set
		{
			// Subscriptions are added on true and removed on false, so setting true twice in a row
			// subscribes twice.
			IsShoving = value;
			gameObject.SetActive(value);
			if(value)
			{
				if(_adsService != null)
					_adsService.CoverChanged += OnBannerCoverChanged;
			}
			else
			{
				if(_adsService != null)
					_adsService.CoverChanged -= OnBannerCoverChanged;
			}

			if(value)
				PlayerInput.Instance.EscapePressed += CancelButtonOnClick;
			else
				PlayerInput.Instance.EscapePressed -= CancelButtonOnClick;
		}
	}

	public ListItem SelectedItem { get; private set; }

	private void Start ()
	{
		transform.ChangeLabelFont();
	}

	private void Awake ()
	{
		_backButton.GetComponentInChildren<UILabel>().text = Language.Get("SinglePlayerWnd_BACK");
		_newGameButton.GetComponentInChildren<UILabel>().text = Language.Get("SinglePlayerWnd_CREATE");
		_title.text = Language.Get("SinglePlayerWnd_TITLE");
		_newGameButton.Clicked += NewGameButtonOnClick;
		_backButton.Clicked += CancelButtonOnClick;

		var panel = _savedGamesScrollView.GetComponent<UIPanel>();
		// The clip width in UI units is screen width times the root's manual height over screen
		// height. For example, 1920×1080 with manual height 720 gives 1382400 / 1080 = 1280, using
		// integer division.
		panel.baseClipRegion = new Vector4(0,0, Screen.width * NGUITools.FindActive<UIRoot>()[0].manualHeight / Screen.height, panel.baseClipRegion.w );
		_adsService = FindObjectOfType<AdsService>();
		if(_adsService != null)
		{
			_bottomPoint.container = _adsService.BottomBannerField.gameObject;
			_title.topAnchor.Set(_adsService.TopBannerField.transform, 0, 1);
		}
		// Both move buttons are destroyed unconditionally.
		Destroy(_moveLeftButton.gameObject);
		Destroy(_moveRightButton.gameObject);
	}

	private void OnEnable()
	{
		Init();
	}
	private IEnumerator AddItems ()
	{
		_savedGamesScrollView.currentMomentum = Vector3.zero;
		_savedGames = FileHelper.Instance.GetSavedGames(false);
		var i = 0;
		foreach (var savedGame in _savedGames)
		{
			// Rows are added as children of the table. The prefab must carry SavedGameListItem, or
			// GetComponent returns null.
			var listItem = NGUITools.AddChild(_savedGamesUITable.gameObject, _listItem.gameObject).GetComponent<SavedGameListItem>();
			listItem.name = (i++).ToString("00000");
			listItem.Init(savedGame, _mapScreenshotCache);
			listItem.DragScrollView.scrollView = _savedGamesScrollView;
			listItem.OnClick += ListItemOnOnClick;
			listItem.OnDeleteClick+=OnListItemOnDeleteClick;
			listItem.OnUploadOnlineButtonClick += OnUploadOnlineButtonClick;
			// Overwrites the type label that Init set. Any type other than Creative shows the
			// survival text.
			listItem.GameTypeLbl.text = Language.Get(savedGame.GameType == GameType.Creative?"NewGameWnd_CREATIVE":"NewGameWnd_SURVIVAL");
		}
		yield return new WaitForEndOfFrame();
		_savedGamesUITable.Reposition();
		// With exactly one save, the view is reset. Zero or several saves take the else branch:
		// one more frame passes and a scroll of -0.0005 is applied.
		if (_savedGames.Count == 1)
		{
			_savedGamesScrollView.ResetPosition();
		} else {
			yield return new WaitForEndOfFrame ();
			_savedGamesScrollView.Scroll (-0.0005f);
		}
		// Applies the current banner cover state to the new rows without waiting for a
		// CoverChanged event.
		OnBannerCoverChanged(AdsManager.IsBanneCoverShoven);
	}

	private void OnListItemOnDeleteClick(SavedGameListItem savedGameListItem)
	{
		SelectedItem = savedGameListItem;
		OnClosed(Result.DeleteGame);
	}

	private void OnUploadOnlineButtonClick(SavedGameListItem savedGameListItem)
	{
		SelectedItem = savedGameListItem;
		OnClosed(Result.UploadOnline);
	}

	private void ClearItems()
	{
		foreach (var item in _savedGamesUITable.GetComponentsInChildren<ListItem>())
		{
			Destroy(item.gameObject);
		}
	}

	private void Init ()
	{
		ClearItems();
		StartCoroutine(AddItems());
	}

	public void Close ()
	{
		OnClosed(Result.Cancel);
	}

	private void CancelButtonOnClick ()
	{
		OnClosed(Result.Cancel);
	}

	private void ListItemOnOnClick (ListItem item)
	{
		SelectedItem = item;
		// The row text, which is the save's game name set in Init, becomes the global world name
		// before Closed is raised.
		Globals.WorldName = item.Text;
		OnClosed(Result.LoadLevel);
	}

	private void NewGameButtonOnClick ()
	{
		OnClosed(Result.NewGame);
	}

	private void OnBannerCoverChanged(bool isShoven)
	{
		// The table is scaled to 0.75 while the banner cover is shown and to 1 otherwise.
		_savedGamesUITable.transform.localScale = !isShoven ? Vector3.one : new Vector3(0.75f, 0.75f, 0.75f);
	}

	protected virtual void OnClosed (Result result)
	{
		// Disabling first drops the Escape and banner subscriptions before listeners run.
		Enabled = false;
		if (Closed != null)
			Closed(result);
	}
}
