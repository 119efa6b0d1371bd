// Stand-in for the NGUI library: scroll views, tables, inputs, toggles, event listeners, the colour
// tween, event delegates and the NGUITools/NGUIMath helpers. Written from how the game calls it;
// not NGUI's code.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public Vector3 currentMomentum;

	public UIPanel panel
	{
		get { return GetComponent<UIPanel>(); }
	}

	/// <summary>
	/// Moves the content to the given place between its start (0) and its end (1).
	/// </summary>
	public virtual void SetDragAmount(float x, float y, bool updateScrollbars)
	{
	}

	public void ResetPosition()
	{
		SetDragAmount(0f, 0f, false);
	}

	public void UpdateScrollbars()
	{
	}

	public void Scroll(float delta)
	{
	}
}

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}

/// <summary>
/// Orders its children by name and stacks them downwards.
/// </summary>
public class UITable : MonoBehaviour
{
	public List<Transform> GetChildList()
	{
		return transform.children.OrderBy(c => c.name, System.StringComparer.Ordinal).ToList();
	}

	public void Reposition()
	{
		float y = 0;
		foreach (var child in GetChildList().Where(c => c.gameObject.activeSelf))
		{
			var height = NGUIMath.CalculateRelativeWidgetBounds(child).size.y;
			child.localPosition = new Vector3(child.localPosition.x, y - height * 0.5f, child.localPosition.z);
			y -= height;
		}
	}
}

public class UIInput : MonoBehaviour
{
	public enum KeyboardType
	{
		Default
	}

	public enum InputType
	{
		Standard,
		Password
	}

	public UILabel label;
	public KeyboardType keyboardType;
	public InputType inputType;
	public int characterLimit;
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	public bool isSelected { get; set; }

	[SerializeField]
	private string _value = string.Empty;

	/// <summary>
	/// Kept within the character limit and shown on the label, masked for a password.
	/// </summary>
	public string value
	{
		get { return _value; }
		set
		{
			var shown = Display();
			_value = value ?? string.Empty;
			if (characterLimit > 0 && _value.Length > characterLimit) _value = _value.Substring(0, characterLimit);
			if (label != null && (_value.Length > 0 || label.text == shown)) label.text = Display();
		}
	}

	private string Display()
	{
		return inputType == InputType.Password ? new string('*', _value.Length) : _value;
	}

	/// <summary>
	/// The return key on the input: runs its onSubmit delegates.
	/// </summary>
	public void Submit()
	{
		foreach (var submit in onSubmit.ToArray()) submit.Execute();
	}
}

public class UIToggle : MonoBehaviour
{
	public bool value;
}

/// <summary>
/// Turns the OnClick and OnSelect messages of its object into its delegates.
/// </summary>
public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);

	public VoidDelegate onClick;
	public BoolDelegate onSelect;

	public static UIEventListener Get(GameObject go)
	{
		return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
	}

	private void OnClick()
	{
		if (onClick != null) onClick(gameObject);
	}

	private void OnSelect(bool selected)
	{
		if (onSelect != null) onSelect(gameObject, selected);
	}
}

/// <summary>
/// Fades the colour of the widget on its object from `from` to `to` over `duration` seconds.
/// </summary>
public class TweenColor : MonoBehaviour
{
	public Color from = Color.white;
	public Color to = Color.white;
	public float duration = 1f;

	private float _factor = 1f;

	public void ResetToBeginning()
	{
		_factor = 0f;
	}

	public void Play(bool forward)
	{
		Sample();
	}

	private void Update()
	{
		if (_factor >= 1f) return;
		_factor = System.Math.Min(1f, _factor + Time.deltaTime / duration);
		Sample();
	}

	private void Sample()
	{
		var widget = GetComponent<UIWidget>();
		widget.color = new Color(from.r + (to.r - from.r) * _factor, from.g + (to.g - from.g) * _factor,
			from.b + (to.b - from.b) * _factor, from.a + (to.a - from.a) * _factor);
	}
}

public class EventDelegate
{
	public delegate void Callback();

	private Callback _callback;

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		var found = list.FirstOrDefault(d => d._callback == callback);
		if (found != null) return found;
		found = new EventDelegate { _callback = callback };
		list.Add(found);
		return found;
	}

	public static bool Remove(List<EventDelegate> list, Callback callback)
	{
		return list.RemoveAll(d => d._callback == callback) > 0;
	}

	public void Execute()
	{
		if (_callback != null) _callback();
	}
}

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		var child = (GameObject)Object.Instantiate(prefab);
		child.transform.parent = parent.transform;
		child.transform.localPosition = Vector3.zero;
		child.transform.localScale = Vector3.one;
		child.layer = parent.layer;
		return child;
	}

	public static T[] FindActive<T>() where T : Component
	{
		return Host.Roots().SelectMany(r => r.GetComponentsInChildren<T>()).ToArray();
	}
}

public static class NGUIMath
{
	/// <summary>
	/// The box around the widgets below the transform, in its own space.
	/// </summary>
	public static Bounds CalculateRelativeWidgetBounds(Transform trans)
	{
		float minX = 0, maxX = 0, minY = 0, maxY = 0;
		var first = true;
		foreach (var widget in trans.GetComponentsInChildren<UIWidget>())
		{
			var x = UIWidget.Offset(widget.transform, true) - UIWidget.Offset(trans, true);
			var y = UIWidget.Offset(widget.transform, false) - UIWidget.Offset(trans, false);
			minX = first ? x - widget.width * 0.5f : System.Math.Min(minX, x - widget.width * 0.5f);
			maxX = first ? x + widget.width * 0.5f : System.Math.Max(maxX, x + widget.width * 0.5f);
			minY = first ? y - widget.height * 0.5f : System.Math.Min(minY, y - widget.height * 0.5f);
			maxY = first ? y + widget.height * 0.5f : System.Math.Max(maxY, y + widget.height * 0.5f);
			first = false;
		}
		return new Bounds { size = new Vector3(maxX - minX, maxY - minY, 0) };
	}
}
