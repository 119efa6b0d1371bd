/*
 * Base row for NGUI lists: a label, background and widget, a click event raised from NGUI's click
 * listener, and an untyped value that the owner attaches. The pool hooks activate the row when it
 * is taken and deactivate it when it is returned. Returning also drops every OnClick subscriber,
 * so a reused row keeps no old handlers.
 */
using System;
using UnityEngine;
using Assets.Scripts.Tools;

[DisallowMultipleComponent]
public class ListItem : MonoBehaviour, IPoolable {
    public event Action<ListItem> OnClick;
    public UILabel Label;
    public UISprite Background;
    public UIWidget Widget;

    private object _value;

    private UIDragScrollView _dragScrollView;
    public UIDragScrollView DragScrollView
    {
        get
        {
            // Looked up on first access and cached afterwards.
            return _dragScrollView ?? (_dragScrollView = GetComponent<UIDragScrollView>());
        }
    }

    public string Text
    {
        get { return Label.text; }
        set { Label.text = value; }
    }

    public Color TextColor
    {
        get { return Label.color; }
        set { Label.color = value; }
    }

    private void ButtonOnClick()
    {
        if (OnClick != null)
        {
            OnClick(this);
        }
    }

    protected virtual void Start()
    {
        transform.ChangeLabelFont();
    }

    protected virtual void Awake()
    {
        // Subscribed once in Awake; each click calls every current OnClick subscriber with this
        // row.
        UIEventListener.Get(gameObject).onClick += (go) => ButtonOnClick();
    }

    #region Generic

    public void SetValue(object value)
    {
        this._value = value;
    }

    public string GetValue()
    {
        return GetValue<string>();
    }

    public T GetValue<T>()
    {
        // Returns default(T) when the stored value is null or of another type. For example,
        // GetValue<RoomPack>() on a stored string gives null.
        return _value is T ? (T)_value : default(T);
    }

    #endregion


    #region IPoolable

    public void OnGetFromPool()
    {
        Enabled = true;
    }

    public void OnPutToPool()
    {
        Enabled = false;
        // Clearing the event keeps handlers from a previous use from firing on a reused row.
        OnClick = null;
    }
    #endregion

    public bool Enabled
    {
        get { return gameObject.activeSelf; }
        set { gameObject.SetActive(value); }
    }

    public void EnableBackground(bool enabled)
    {
        Background.enabled = enabled;
    }

    /// <summary>
    /// Stretches the widget horizontally to the anchor's edges with zero offsets.
    /// </summary>
    public void SetAnchor(Transform anchor)
    {
        Widget.leftAnchor.target = anchor;
        Widget.leftAnchor.absolute = 0;
        Widget.rightAnchor.target = anchor;
        Widget.rightAnchor.absolute = 0;
        Widget.UpdateAnchors();
    }
}
