/*
 * Dialog with a text field that reports the pressed button and the entered text through Closed.
 * Show sets the font, keyboard, length limit, password mode and initial text, opens the base
 * dialog, then enables the input after a delay. Hide restores the panel depth that Show may raise.
 * The last entered text is kept, so SetPrevText can restore it for a retry.
 */
using System;
using UnityEngine;
using Assets.Scripts.Analytics;

public class InputWnd : DialogWnd
{
    [SerializeField]
    private UIFont _nguiFont;

    [SerializeField]
    private Font _ttfFont;

    public UIInput Input;

    private string _prevText;

    private UIPanel _uiPanel;
    private int _initialPanelDepth;

    public event Action<DefaultWnd.Result, string> Closed;

    void Start ()
    {
        transform.ChangeLabelFont();
    }

    protected override void Awake()
    {
        UIEventListener.Get(Input.gameObject).onSelect += (go, state) => OnInputSelect(state);

        // The panel is found from the input label, and its depth is recorded before any Show can
        // raise it.
        _uiPanel = UIPanel.Find(Input.label.cachedTransform, true, Input.label.cachedGameObject.layer);
        _initialPanelDepth = _uiPanel.depth;

        base.Awake();
    }

    protected virtual void OnInputSelect(bool state)
    {
        
    }

    protected virtual void OnSubmit()
    {
        PlayerInputOnReturnBtnPressed();
    }

    public virtual void Show(string wndName, string message, string inputText, bool showText, string leftBtn, 
        string rightBtn, int maxChars = 0, UIInput.KeyboardType type = UIInput.KeyboardType.Default, 
        bool isPassword = false, bool focus = false, bool multiLine = false, bool changePanelDepth = false, 
        bool trueTypeFont = true)
    {
        ChangePosition();

        if (changePanelDepth)
        {
            // Lifts the input above other panels; Hide puts back the depth recorded in Awake.
            _uiPanel.depth = 100;
        }

        Input.label.ambigiousFont = trueTypeFont ? _ttfFont : (UnityEngine.Object)_nguiFont;

        // Password input is always single-line, whatever multiLine says.
        Input.label.multiLine = !isPassword && multiLine;
        Input.keyboardType = type;

        if (Message != null) Message.gameObject.SetActive(!string.IsNullOrEmpty(message));

        // With NGUI's UIInput, the default of 0 means no length limit.
        Input.characterLimit = maxChars;
        Input.inputType = isPassword ? UIInput.InputType.Password : UIInput.InputType.Standard;

        // Cleared first, so text from an earlier Show does not remain when showText is false.
        Input.value = string.Empty;

        if (showText) Input.value = inputText;
        
        Show(wndName, message, leftBtn, rightBtn);

        SetFocusOnInput(focus);
    }

    public virtual void ChangePosition()
    {
        if (Background != null)
        {
            var position = Position;
            // Example: with an NGUI screen height of 640, a 200-high background and SmallMargin
            // 10, y becomes 320 - 100 - 10 = 210.
            position.y = Assets.Scripts.Tools.Tools.NGUIScreenResolution.y * 0.5f - Background.height * 0.5f -
                         Assets.Scripts.Tools.Tools.SmallMargin;
            Position = position;
        }
        
        // Below API level 14, the submit key triggers OnSubmit; Hide removes the handler under the
        // same condition.
        if (DeviceInfo.ApiLevel < 14)
        {
            EventDelegate.Add(Input.onSubmit, OnSubmit);
        }
    }

    public void SetPrevText()
    {
        Input.value = _prevText;
    }

    public void SubscribeOnVirtualSubmit()
    {
        EventDelegate.Add(Input.onSubmit, OnSubmit);
        SetFocusOnInput(true);
    }

    protected void SetFocusOnInput(bool focus)
    {
        // After 0.1 s the input is enabled in every case, but it is selected only when focus is
        // true.
        this.DelayedStartPause(() =>
        {
            Input.enabled = true;

            if (focus)
            {
                Input.isSelected = true;
            }
        }, 0.1f);
    }

    protected override void OnClosed(Result result)
    {
        Audio.PlayButtonClick();

        // An empty input on the left button only logs a warning; Closed is still raised with the
        // empty value.
        if (result == Result.LeftButton && string.IsNullOrEmpty(Input.value))
        {
            Logger.LogWarning(Logger.LogComponents.GuiComponent, "Input is empty");
        }

        if (HideOnClose)
        {
            Hide();
        }

        // Saved before Closed is raised, so a handler that calls SetPrevText gets this text.
        _prevText = Input.value;

        if (Closed != null)
        {
            Closed(result, Input.value);
        }
    }

    public override void Hide()
    {
        _uiPanel.depth = _initialPanelDepth;

        if (DeviceInfo.ApiLevel < 14)
        {
            EventDelegate.Remove(Input.onSubmit, OnSubmit);
        }
        
        base.Hide();
    }
}
