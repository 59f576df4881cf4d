// Stand-in for NGUI 3.x: UIRect with edge anchors, UIWidget and its sprite/label/texture kinds, UIPanel, UIRoot (no drawing; 1 unit = 1 pixel).
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	[System.Serializable]
	public class AnchorPoint
	{
		public Transform target;
		public float relative;
		public int absolute;

		public AnchorPoint() {}
		public AnchorPoint(float relative) { this.relative = relative; }

		public void Set(float relative, float absolute)
		{
			this.relative = relative;
			this.absolute = Mathf.FloorToInt(absolute + 0.5f);
		}

		public void Set(Transform target, float relative, float absolute)
		{
			this.target = target;
			Set(relative, absolute);
		}
	}

	public AnchorPoint leftAnchor = new AnchorPoint(0f);
	public AnchorPoint rightAnchor = new AnchorPoint(1f);
	public AnchorPoint bottomAnchor = new AnchorPoint(0f);
	public AnchorPoint topAnchor = new AnchorPoint(1f);

	public Transform cachedTransform { get { return transform; } }
	public abstract float alpha { get; set; }
	// Corners in local space: bottom-left, top-left, top-right, bottom-right.
	public abstract Vector3[] localCorners { get; }
	public bool isAnchored { get { return leftAnchor.target || rightAnchor.target || bottomAnchor.target || topAnchor.target; } }

	public Vector3[] worldCorners
	{
		get
		{
			Vector3[] c = localCorners;
			for (int i = 0; i < 4; i++) c[i] = transform.TransformPoint(c[i]);
			return c;
		}
	}

	public void SetAnchor(GameObject go) { SetAnchor(go != null ? go.transform : null); }

	public void SetAnchor(Transform t)
	{
		leftAnchor.Set(t, 0f, 0f);
		rightAnchor.Set(t, 1f, 0f);
		bottomAnchor.Set(t, 0f, 0f);
		topAnchor.Set(t, 1f, 0f);
		UpdateAnchors();
	}

	public void ResetAnchors() { UpdateAnchors(); }

	// Places each anchored edge at lerp(target's near edge, far edge, relative) + absolute, in this rect's parent space.
	public void UpdateAnchors()
	{
		if (!isAnchored) return;
		Vector3[] own = localCorners;
		Vector3 bl = ToParent(transform.TransformPoint(own[0])), tr = ToParent(transform.TransformPoint(own[2]));
		float left = Edge(leftAnchor, true, bl.x), right = Edge(rightAnchor, true, tr.x);
		float bottom = Edge(bottomAnchor, false, bl.y), top = Edge(topAnchor, false, tr.y);
		SetRect(left, bottom, right, top);
	}

	float Edge(AnchorPoint ap, bool horizontal, float current)
	{
		if (ap.target == null) return current;
		Vector3[] c = GetWorldCorners(ap.target);
		Vector3 min = ToParent(c[0]), max = ToParent(c[2]);
		return horizontal ? Mathf.Lerp(min.x, max.x, ap.relative) + ap.absolute : Mathf.Lerp(min.y, max.y, ap.relative) + ap.absolute;
	}

	Vector3 ToParent(Vector3 world) { return transform.parent != null ? transform.parent.InverseTransformPoint(world) : world; }

	// Sets the rect from edges given in parent space.
	protected abstract void SetRect(float left, float bottom, float right, float top);

	// A rect's own corners; a camera or the root: the screen; anything else: its position.
	public static Vector3[] GetWorldCorners(Transform t)
	{
		UIRect rect = t.GetComponent<UIRect>();
		if (rect != null) return rect.worldCorners;
		if (t.GetComponent<UIRoot>() != null || t.GetComponent<Camera>() != null) return ScreenWorldCorners();
		Vector3 p = t.position;
		return new Vector3[] { p, p, p, p };
	}

	public static Vector3[] ScreenWorldCorners()
	{
		float w = Screen.width, h = Screen.height;
		Vector3[] c = { new Vector3(0, 0), new Vector3(0, h), new Vector3(w, h), new Vector3(w, 0) };
		Camera cam = UICamera.mainCamera;
		for (int i = 0; i < 4; i++) c[i] = cam != null ? cam.ScreenToWorldPoint(c[i]) : c[i] - new Vector3(w / 2, h / 2);
		return c;
	}

	protected virtual void OnEnable() { UpdateAnchors(); }
	protected virtual void Start() { UpdateAnchors(); }
	protected virtual void Update() { UpdateAnchors(); }
}

public class UIWidget : UIRect
{
	/// <summary>
	/// NGUI's Pivot also has Right, BottomLeft, Bottom and BottomRight; only the first five exist
	/// here.
	/// </summary>
	public enum Pivot { TopLeft, Top, TopRight, Left, Center }

	public delegate void OnDimensionsChanged();
	public OnDimensionsChanged onChange;

	[SerializeField] Color _color = Color.white;
	[SerializeField] Pivot _pivot = Pivot.Center;
	[SerializeField] int _width = 100;
	[SerializeField] int _height = 100;
	[SerializeField] int _depth;

	public Color color { get { return _color; } set { _color = value; } }
	public override float alpha { get { return _color.a; } set { _color.a = value; } }
	public int depth { get { return _depth; } set { _depth = value; } }
	public int width { get { return _width; } set { SetDimensions(value, _height); } }
	public int height { get { return _height; } set { SetDimensions(_width, value); } }
	public Vector2 localSize { get { return new Vector2(_width, _height); } }
	public Vector2 pivotOffset { get { return NGUIMath.GetPivotOffset(_pivot); } }

	public void SetDimensions(int w, int h)
	{
		w = Mathf.Max(w, 2);
		h = Mathf.Max(h, 2);
		if (w == _width && h == _height) return;
		_width = w;
		_height = h;
		if (onChange != null) onChange();
	}

	public override Vector3[] localCorners
	{
		get
		{
			Vector2 po = pivotOffset;
			float x0 = -po.x * _width, y0 = -po.y * _height, x1 = x0 + _width, y1 = y0 + _height;
			return new Vector3[] { new Vector3(x0, y0), new Vector3(x0, y1), new Vector3(x1, y1), new Vector3(x1, y0) };
		}
	}

	protected override void SetRect(float left, float bottom, float right, float top)
	{
		Vector3 s = transform.localScale;
		int w = Mathf.RoundToInt((right - left) / (s.x != 0f ? s.x : 1f));
		int h = Mathf.RoundToInt((top - bottom) / (s.y != 0f ? s.y : 1f));
		Vector2 po = pivotOffset;
		transform.localPosition = new Vector3(Mathf.Lerp(left, right, po.x), Mathf.Lerp(bottom, top, po.y), transform.localPosition.z);
		SetDimensions(w, h);
	}

	public virtual void MakePixelPerfect()
	{
		Vector3 p = transform.localPosition;
		// Only the position is rounded here; NGUI's UIWidget also resets the local scale to the
		// sign of x and y, with z set to one.
		transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), Mathf.Round(p.z));
	}
}

public class UISprite : UIWidget
{
	[SerializeField] string _spriteName;
	public string spriteName { get { return _spriteName; } set { _spriteName = value; } }
}

public class UILabel : UIWidget
{
	[SerializeField] string _text = "";
	public string text { get { return _text; } set { _text = value ?? ""; } }
}

public class UITexture : UIWidget
{
	[SerializeField] Texture _mainTexture;
	public Texture mainTexture { get { return _mainTexture; } set { _mainTexture = value; } }

	// Takes the texture's size.
	public override void MakePixelPerfect()
	{
		if (_mainTexture != null) SetDimensions(_mainTexture.width, _mainTexture.height);
		base.MakePixelPerfect();
	}
}

public class UIPanel : UIRect
{
	[SerializeField] float _alpha = 1f;
	// Clip rect in local space: centre x, y and size z, w; a zero size means the screen.
	public Vector4 baseClipRegion;
	public Vector2 clipOffset;

	public override float alpha { get { return _alpha; } set { _alpha = Mathf.Clamp01(value); } }
	public Vector4 finalClipRegion { get { return new Vector4(baseClipRegion.x + clipOffset.x, baseClipRegion.y + clipOffset.y, baseClipRegion.z, baseClipRegion.w); } }

	public override Vector3[] localCorners
	{
		get
		{
			if (baseClipRegion.z <= 0f || baseClipRegion.w <= 0f)
			{
				Vector3[] c = ScreenWorldCorners();
				for (int i = 0; i < 4; i++) c[i] = transform.InverseTransformPoint(c[i]);
				return c;
			}
			Vector4 r = finalClipRegion;
			float x0 = r.x - r.z / 2, y0 = r.y - r.w / 2, x1 = r.x + r.z / 2, y1 = r.y + r.w / 2;
			return new Vector3[] { new Vector3(x0, y0), new Vector3(x0, y1), new Vector3(x1, y1), new Vector3(x1, y0) };
		}
	}

	// An anchored panel keeps its transform and fits its clip rect to the edges.
	protected override void SetRect(float left, float bottom, float right, float top)
	{
		Vector3 p = transform.localPosition;
		baseClipRegion = new Vector4((left + right) / 2 - p.x - clipOffset.x, (bottom + top) / 2 - p.y - clipOffset.y, right - left, top - bottom);
	}
}

public class UIRoot : MonoBehaviour
{
}
