/*
 * Shows a window of free-coin store items and drives claiming them. Show activates the window, and
 * InitItems waits until StoreManager is initialized; then a coroutine on Immortal rebuilds the
 * item views from the store's FreeCoinsItem entries. Clicking an item dims the screen through
 * SetLoaderState and either claims coins at once or first asks for text in an InputWnd.
 * FreeCoinsManager then reports success, which rebuilds the list and undims, or failure, which
 * shows a message or reopens the input. While the window is enabled, the coins label follows the
 * account and Escape closes it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Analytics;
using Assets.Scripts.Storage;
using Assets.Scripts.Tools;
using UnityEngine;

[DisallowMultipleComponent]
public class FreeCoinsWnd : MonoBehaviour
{
    public event Action Closed;
    /// <summary>
    /// Static flag written only by the Enabled setter, so other code can ask whether the window was
    /// last shown or hidden without holding a reference to it.
    /// </summary>
    public static bool IsShowing { get; private set; }

    public UIButtonAdv BackButton;
    public UITable ContentContainer;
    public UIScrollView ScrollView;

    public UILabel CoinsLabel;
    public UILabel TitleLabel;

    public FreeCoinsItemView FreeCoinsItemView;

    public TweenColor FadeSprite;
    public UIWidget Widget;

    public MessageWnd MessageWndPrefab;
    public InputWnd InputWndPrefab;
    public Loader LoaderPrefab;

    public UIPanel ClippingPanel;
    public UISprite TopAnchor;
    public UIAnchor BottomAnchor;

    private StoreManager _storeManager;
    private Account _account;
    /// <summary>
    /// Both colors are taken from the tween in Awake. SetFadeSpriteState swaps them to fade either
    /// way and overwrites the alpha of _fadeTo.
    /// </summary>
    private Color _fadeFrom;
    private Color _fadeTo;
    private MessageWnd _messageWnd;
    private InputWnd _inputWnd;
    private Loader _loader;
    private AdsService _adsService;
    /// <summary>
    /// Keeps the exact lambda subscribed to InputWnd.Closed so OnInputWndClosed can remove that
    /// same delegate; a newly written lambda would be a different delegate and would not
    /// unsubscribe.
    /// </summary>
    private Action<DefaultWnd.Result, string> _inputWndClosed;

    private void Awake()
    {
        _storeManager = StoreManager.Instance;
        _account = Account.Instance;

        // Sets only the starting value; later changes arrive through OnCoinsValueChanged while the
        // window is enabled.
        CoinsLabel.text = _account.Coins.ToString();

        BackButton.Clicked += OnClosed;

        _fadeTo = FadeSprite.to;
        _fadeFrom = FadeSprite.from;

        // Change skin
        BackButton.Label.text = Language.Get("HelpWnd_BACK");
        TitleLabel.text = Language.Get("Store_FreeTitle");

        _adsService = FindObjectOfType<AdsService>();
        // Dirty hack because of changing positions
        if (_adsService)
        {
            // Puts the top sprite's top edge 5 units and its bottom edge 69 units below the same
            // point of the top banner field, so the sprite is 64 units tall.
            TopAnchor.topAnchor.Set(_adsService.TopBannerField.transform, 0f, -5f);
            TopAnchor.bottomAnchor.Set(_adsService.TopBannerField.transform, 0f, -69f);
            BottomAnchor.container = _adsService.BottomBannerField.gameObject;
        }

        ChangeFontParams();
    }

    private void OnEnable()
    {
        // Paired with OnDisable, so a hidden window ignores coin changes and claim results.
        _account.CoinsValueChanged += OnCoinsValueChanged;
        FreeCoinsManager.Instance.CoinsGained += OnItemCoinsGained;
        FreeCoinsManager.Instance.CoinsGainFailed += OnCoinsGainFailed;
    }

    private void OnDisable()
    {
        _account.CoinsValueChanged -= OnCoinsValueChanged;
        FreeCoinsManager.Instance.CoinsGained -= OnItemCoinsGained;
        FreeCoinsManager.Instance.CoinsGainFailed -= OnCoinsGainFailed;
    }

    /// <summary>
    /// Created on first use as a sibling of this window under the same parent, and kept disabled
    /// until something calls Show on it.
    /// </summary>
    private MessageWnd MessageWnd
    {
        get
        {
            if (_messageWnd == null)
            {
                _messageWnd = Instantiate(MessageWndPrefab) as MessageWnd;
                _messageWnd.transform.parent = transform.parent;
                _messageWnd.transform.localScale = Vector3.one;
                _messageWnd.Enabled = false;
            }

            return _messageWnd;
        }
    }

    /// <summary>
    /// Built lazily in the same way as MessageWnd, and shared by first attempts and retries.
    /// </summary>
    private InputWnd InputWnd
    {
        get
        {
            if (_inputWnd == null)
            {
                _inputWnd = Instantiate(InputWndPrefab) as InputWnd;
                _inputWnd.transform.parent = transform.parent;
                _inputWnd.transform.localScale = Vector3.one;
                _inputWnd.Enabled = false;
            }

            return _inputWnd;
        }
    }

    public Loader Loader
    {
        // Created on first use as a child of this window from LoaderPrefab.
        get { return _loader ?? (_loader = NGUITools.AddChild(gameObject, LoaderPrefab.gameObject).GetComponent<Loader>()); }
    }

    public bool Enabled
    {
        get { return gameObject.activeSelf; }
        set
        {
            // The banner cover is followed only when Awake found an AdsService in the scene.
            IsShowing = value;

            gameObject.SetActive(value);

            // Escape and banner-cover events are handled only while the window is shown; the else
            // branch removes them on hide.
            if (value)
            {
                PlayerInput.Instance.EscapePressed += OnClosed;
                if (_adsService) _adsService.CoverChanged += OnBannerCoverChanged;
            }
            else
            {
                PlayerInput.Instance.EscapePressed -= OnClosed;
                if (_adsService) _adsService.CoverChanged -= OnBannerCoverChanged;
            }
        }
    }

    public void Show()
    {
        Enabled = true;
        InitItems();
    }

    private void InitItems()
    {
        // While the store is not ready, InitItems subscribes itself to MarketUpdated and returns.
        // Removing before adding keeps a single subscription when Show is called again.
        if (!_storeManager.IsInitialized)
        {
            _storeManager.MarketUpdated -= InitItems;
            _storeManager.MarketUpdated += InitItems;
            return;
        }
        else
        {
            _storeManager.MarketUpdated -= InitItems;
            // The coroutine runs on Immortal.Instance, not on this component, so it is not stopped
            // when this GameObject is deactivated.
            Immortal.Instance.StartCoroutine(AddItems());
        }
    }

    private IEnumerator AddItems()
    {
        // A short wait before building, and another before layout, let the children destroyed by
        // ClearItems go away; Unity destroys objects at the end of the frame, not at once.
        yield return new WaitForSeconds(0.01f);

        try
        {
            ClearItems();

            foreach (var item in _storeManager.AllItems())
            {
                // An entry is skipped when it is not a FreeCoinsItem of type FreeCoinsItem, when
                // it is non-consumable and already bought, or when CanBeShowen returns false. For
                // example, a non-consumable item that was already bought does not appear again.
                var storeItem = item.Value as FreeCoinsItem;

                if (storeItem == null || storeItem.Type != StoreItemType.FreeCoinsItem) continue;

                if (!storeItem.Consumable && _account.IsItemAlreadyBought(storeItem.Id)) continue;

                if (!storeItem.CanBeShowen()) continue;

                storeItem.UpdateInfo();

                var itemView = NGUITools.AddChild(ContentContainer.gameObject, FreeCoinsItemView.gameObject).GetComponent<FreeCoinsItemView>();

                itemView.Init(storeItem);
                itemView.Clicked += OnItemClicked;
            }
        }
        catch (Exception e)
        {
            Logger.Log(Logger.LogComponents.GameplayLoggerComponent, "Can`t add items in FreeCoins shop " + e);
        }

        yield return new WaitForSeconds(0.01f);

        try
        {
            // Applies the current banner cover state, so the clipping panel's anchors are
            // refreshed after the new content.
            OnBannerCoverChanged(AdsManager.IsBanneCoverShoven);
            ContentContainer.Reposition();
            ScrollView.ResetPosition();

            // Hides the spinner, fades the dimming out and re-enables the buttons.
            Immortal.Instance.StartCoroutine(SetLoaderState(false));
        }
        catch (Exception e)
        {
            Logger.Log(Logger.LogComponents.GameplayLoggerComponent, "Can`t reposition items in FreeCoins shop " + e);
        }
    }

    /// <summary>
    /// The destroyed children stay in the table until the end of the frame, which is why AddItems
    /// waits before Reposition.
    /// </summary>
    private void ClearItems()
    {
        foreach (var child in ContentContainer.GetChildList())
        {
            Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// Dims (state true) or undims the window. The spinner shows only when state and showSpinner
    /// are both true, the fade plays only when withFade is set, and buttons stay disabled while
    /// state is true. An action runs after the fade's duration plus 0.1 s. Errors are logged, not
    /// thrown.
    /// </summary>
    private IEnumerator SetLoaderState(bool state, bool withFade = true, Action action = null, bool showSpinner = true)
    {
        yield return new WaitForSeconds(0.01f);

        try
        {
            if (Loader != null)
            {
                Loader.Enabled = state && showSpinner;
            }

            if (withFade)
            {
                SetFadeSpriteState(state);
            }

            if (action != null)
            {
                this.DelayedStart(action, FadeSprite.duration + 0.1f);
            }

            SetButtonsState(!state);
        }
        catch (Exception e)
        {
            Logger.Log(Logger.LogComponents.GuiComponent, "Failed to set fade sprite Free Coins Wnd " + e);
        }
    }

    private void SetFadeSpriteState(bool state, float alpha = 0.4f)
    {
        // With the default alpha of 0.4, the dimmed color is _fadeTo's color at 40% opacity,
        // whatever alpha the tween had before.
        _fadeTo = new Color(_fadeTo.r, _fadeTo.g, _fadeTo.b, alpha);

        if (state)
        {
            FadeSprite.to = _fadeTo;
            FadeSprite.from = _fadeFrom;
            // Resetting before Play restarts the tween from its new from value, even if a fade is
            // still running.
            FadeSprite.ResetToBeginning();
            FadeSprite.Play(true);
        }
        else
        {
            FadeSprite.to = _fadeFrom;
            FadeSprite.from = _fadeTo;
            FadeSprite.ResetToBeginning();
            FadeSprite.Play(true);
        }
    }

    private void SetButtonsState(bool state)
    {
        // Turns off the window's own collider and the first BoxCollider under each item view, so
        // nothing can be clicked while dimmed.
        Widget.collider.enabled = state;

        foreach (var child in ContentContainer.GetChildList())
        {
            var imageButton = child.GetComponentInChildren<BoxCollider>();

            if (imageButton != null)
            {
                imageButton.enabled = state;
            }
        }
    }

    private void ActiveUserAction()
    {
        Multiplayer.Instance.IsUserActive = true;
    }

    private void OnItemClicked(FreeCoinsItem item)
    {
        if (item == null) return;

        Audio.PlayButtonClick();
        ActiveUserAction();
        
        // The spinner is left off when an input window will open, so the dialog appears over the
        // dimmed screen without it.
        Immortal.Instance.StartCoroutine(SetLoaderState(true, withFade: true, action: null,
            showSpinner: !item.ShowInputWnd));

        if (!item.ShowInputWnd)
        {
            // Items without an input window claim coins at once with an empty string, and the
            // result comes back through CoinsGained or CoinsGainFailed.
            item.GetFreeCoins(string.Empty);

            return;
        }

        InputWnd.Show(item.GetInputWndMessage());

        // The lambda captures item, so the later close knows which item to claim.
        InputWnd.Closed += _inputWndClosed = (result, text) => OnInputWndClosed(result, text, item);
    }

    private void OnInputWndClosed(DefaultWnd.Result result, string text, FreeCoinsItem item)
    {
        // Unsubscribes first, so each Show of the input window leads to a single call here.
        InputWnd.Closed -= _inputWndClosed;

        switch (result)
        {
            // RightButton cancels: the list is rebuilt and the screen undimmed. LeftButton dims
            // with the spinner and claims with the typed text. Any other result changes nothing
            // here.
            case DefaultWnd.Result.RightButton:
                InitItems();
                Immortal.Instance.StartCoroutine(SetLoaderState(false));
                break;
            case DefaultWnd.Result.LeftButton:
                Immortal.Instance.StartCoroutine(SetLoaderState(true));
                item.GetFreeCoins(text);
                break;
        }
    }

    /// <summary>
    /// Rebuilding drops items that can no longer be shown, such as a non-consumable item just
    /// claimed.
    /// </summary>
    private void OnItemCoinsGained(FreeCoinsItem item)
    {
        ActiveUserAction();
        InitItems();
        Immortal.Instance.StartCoroutine(SetLoaderState(false));
    }

    private void OnCoinsGainFailed(FreeCoinsManager.CoinsGainFailedReason reason)
    {
        ActiveUserAction();
        string messageTitle = null, 
            message = null;

        // Dims without a spinner first. The dimming is later lifted by OnDialogClosed, by the
        // empty-message check below, or through the reopened input window's handler.
        Immortal.Instance.StartCoroutine(SetLoaderState(true, withFade: true, showSpinner: false));

        switch (reason)
        {
            case FreeCoinsManager.CoinsGainFailedReason.NoRewardedAds:
                {
                    messageTitle = Assets.Scripts.Enums.LangResources.Store.RewardedVideoPorblemTitle;
                    message = Assets.Scripts.Enums.LangResources.Store.TryAgainLater;
                    break;
                }
            case FreeCoinsManager.CoinsGainFailedReason.CheckTweetProblem:
                {
                    // Reopens the input window with the previously entered text restored, so the
                    // user can correct it and retry; closing it goes through OnInputWndClosed like
                    // a first attempt.
                    if (FreeCoinsManager.Instance.CurrentItem != null)
                    {
                        InputWnd.Show(Assets.Scripts.Enums.LangResources.Store.CheckTweetFailedMessage);
                        InputWnd.SetPrevText();
                        InputWnd.Closed += _inputWndClosed = (res, text) => OnInputWndClosed(res, text, FreeCoinsManager.Instance.CurrentItem);
                    }

                    return;
                }
            case FreeCoinsManager.CoinsGainFailedReason.CheckTwitterFollowProblem:
                {
                    if (FreeCoinsManager.Instance.CurrentItem != null)
                    {
                        InputWnd.Show(Assets.Scripts.Enums.LangResources.Store.CheckTwitterFollowFailedMessage);
                        InputWnd.SetPrevText();
                        InputWnd.Closed += _inputWndClosed = (res, text) => OnInputWndClosed(res, text, FreeCoinsManager.Instance.CurrentItem);
                    }

                    return;
                }
            case FreeCoinsManager.CoinsGainFailedReason.ProblemToVisitWebSite:
                {
                    // This reason sets only a message, so MessageWnd.Show receives a null title.
                    message = Assets.Scripts.Enums.LangResources.Store.TryAgainLater;
                    break;
                }
        }

        // Reasons not handled above leave both strings null, so the screen is undimmed and no
        // dialog is shown.
        if (string.IsNullOrEmpty(message) && string.IsNullOrEmpty(messageTitle))
        {
            Immortal.Instance.StartCoroutine(SetLoaderState(false));
            return;
        }

        MessageWnd.Show(messageTitle, message);
        // OnDialogClosed removes itself, so each failure's message undims the screen once.
        MessageWnd.Closed += OnDialogClosed;
    }

    private void OnDialogClosed(DefaultWnd.Result result)
    {
        MessageWnd.Closed -= OnDialogClosed;
        Immortal.Instance.StartCoroutine(SetLoaderState(false));
    }

    private void OnCoinsValueChanged(int count)
    {
        CoinsLabel.text = count.ToString();
    }

    private void OnClosed()
    {
        // Hides the window before raising Closed, so handlers already see IsShowing as false.
        Enabled = false;

        if (Closed != null)
        {
            Closed();
        }
    }

    private void OnBannerCoverChanged(bool isShoven)
    {
        // isShoven is not used; the clipping panel's anchors are reset 0.05 s later.
        this.DelayedStart(() => ClippingPanel.ResetAndUpdateAnchors(), 0.05f);
    }

    private void ChangeFontParams()
    {

    }
}
