// Stand-in for the NGUI library: rects with anchors, widgets (labels, sprites, textures), panels and
// the root. Widgets keep what is set on them; nothing is drawn. Written from how the game calls it;
// not NGUI's code.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public class AnchorPoint
	{
		public Transform target;
		public float relative;
		public int absolute;

		public AnchorPoint(float relative)
		{
			this.relative = relative;
		}

		public void Set(Transform target, float relative, float absolute)
		{
			this.target = target;
			this.relative = relative;
			this.absolute = (int)absolute;
		}
	}

	public AnchorPoint leftAnchor = new AnchorPoint(0f);
	public AnchorPoint rightAnchor = new AnchorPoint(1f);
	public AnchorPoint bottomAnchor = new AnchorPoint(0f);
	public AnchorPoint topAnchor = new AnchorPoint(1f);

	public GameObject cachedGameObject
	{
		get { return gameObject; }
	}

	public Transform cachedTransform
	{
		get { return transform; }
	}

	public virtual void UpdateAnchors()
	{
	}

	public void ResetAndUpdateAnchors()
	{
		UpdateAnchors();
	}
}

public class UIWidget : UIRect
{
	[SerializeField]
	private int _width = 100;
	[SerializeField]
	private int _height = 100;
	[SerializeField]
	private Color _color = Color.white;

	/// <summary>
	/// This stub stores any value as given, including zero or a negative. NGUI's widget raises a
	/// width below its minimum width up to that minimum.
	/// </summary>
	public int width
	{
		get { return _width; }
		set { _width = value; }
	}

	/// <summary>
	/// This stub stores any value as given. NGUI raises a height below its minimum height up to
	/// that minimum.
	/// </summary>
	public int height
	{
		get { return _height; }
		set { _height = value; }
	}

	public Color color
	{
		get { return _color; }
		set { _color = value; }
	}

	/// <summary>
	/// Spans the widget between its anchored edges, on each axis where both edges have a target.
	/// </summary>
	public override void UpdateAnchors()
	{
		var position = transform.localPosition;
		if (leftAnchor.target != null && rightAnchor.target != null)
		{
			float left = Edge(leftAnchor, true), right = Edge(rightAnchor, true);
			width = Mathf.FloorToInt(right - left);
			position.x = (left + right) * 0.5f - Offset(transform.parent, true);
		}
		if (bottomAnchor.target != null && topAnchor.target != null)
		{
			float bottom = Edge(bottomAnchor, false), top = Edge(topAnchor, false);
			height = Mathf.FloorToInt(top - bottom);
			position.y = (bottom + top) * 0.5f - Offset(transform.parent, false);
		}
		transform.localPosition = position;
	}

	private static float Edge(AnchorPoint anchor, bool horizontal)
	{
		var widget = anchor.target.GetComponent<UIWidget>();
		float size = widget == null ? 0 : horizontal ? widget.width : widget.height;
		return Offset(anchor.target, horizontal) - size * 0.5f + size * anchor.relative + anchor.absolute;
	}

	internal static float Offset(Transform trans, bool horizontal)
	{
		float offset = 0;
		for (; trans != null; trans = trans.parent) offset += horizontal ? trans.localPosition.x : trans.localPosition.y;
		return offset;
	}
}

public class UILabel : UIWidget
{
	[SerializeField]
	private string _text;
	[SerializeField]
	private bool _multiLine = true;
	[SerializeField]
	private Object _font;

	public string text
	{
		get { return _text; }
		set { _text = value; }
	}

	public bool multiLine
	{
		get { return _multiLine; }
		set { _multiLine = value; }
	}

	public Object ambigiousFont
	{
		get { return _font; }
		set { _font = value; }
	}
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	[SerializeField]
	private string _spriteName;

	public string spriteName
	{
		get { return _spriteName; }
		set { _spriteName = value; }
	}
}

public class UITexture : UIWidget
{
	[SerializeField]
	private Texture _mainTexture;

	public Texture mainTexture
	{
		get { return _mainTexture; }
		set { _mainTexture = value; }
	}
}

public class UIPanel : UIRect
{
	public int depth;
	public Vector4 baseClipRegion;

	/// <summary>
	/// The panel that draws the given transform: the nearest above it, else one made on its root.
	/// </summary>
	public static UIPanel Find(Transform trans, bool createIfMissing, int layer)
	{
		var root = trans;
		for (var t = trans; t != null; t = t.parent)
		{
			var panel = t.GetComponent<UIPanel>();
			if (panel != null) return panel;
			root = t;
		}
		return createIfMissing ? root.gameObject.AddComponent<UIPanel>() : null;
	}
}

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;
}

public class UIAnchor : MonoBehaviour
{
	public GameObject container;
}

public class UIFont : MonoBehaviour
{
}

public class UIAtlas : MonoBehaviour
{
}
