// Stand-in for NGUI 3.x: UIGrid and UITable layout, UIScrollView with UIScrollBar and UIDragScrollView, UICenterOnChild with SpringPanel.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public delegate void OnReposition();
	public enum Arrangement { Horizontal, Vertical }
	/// <summary>
	/// Only None exists here, unlike NGUI's UIGrid.Sorting, which also has Alphabetic, Horizontal,
	/// Vertical and Custom.
	/// </summary>
	public enum Sorting { None }

	public Arrangement arrangement = Arrangement.Horizontal;
	public Sorting sorting = Sorting.None;
	public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = true;
	public bool repositionNow;
	public OnReposition onReposition;

	protected virtual void Start() { Reposition(); }
	protected virtual void Update() { if (repositionNow) { repositionNow = false; Reposition(); } }

	public List<Transform> GetChildList() { return Children(transform, hideInactive, (int)sorting); }

	// Active children (all with hideInactive off), sorted by 1 name, 2 x or 3 y (top first).
	public static List<Transform> Children(Transform parent, bool hideInactive, int sorting)
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < parent.childCount; i++)
		{
			Transform t = parent.GetChild(i);
			if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
		}
		if (sorting == 1) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		else if (sorting == 2) list.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
		else if (sorting == 3) list.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
		return list;
	}

	// Puts the children in cells of cellWidth x cellHeight, maxPerLine per line (0: one line), lines going down or right.
	public virtual void Reposition()
	{
		List<Transform> list = GetChildList();
		int x = 0, y = 0, maxX = 0, maxY = 0;
		Vector3[] pos = new Vector3[list.Count];
		for (int i = 0; i < list.Count; i++)
		{
			float z = list[i].localPosition.z;
			pos[i] = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * x, -cellHeight * y, z) : new Vector3(cellWidth * y, -cellHeight * x, z);
			maxX = Mathf.Max(maxX, arrangement == Arrangement.Horizontal ? x : y);
			maxY = Mathf.Max(maxY, arrangement == Arrangement.Horizontal ? y : x);
			if (maxPerLine > 0 && ++x >= maxPerLine) { x = 0; y++; }
			else if (maxPerLine <= 0) x++;
		}
		Vector2 po = NGUIMath.GetPivotOffset(pivot);
		Vector3 shift = new Vector3(Mathf.Lerp(0f, maxX * cellWidth, po.x), Mathf.Lerp(-maxY * cellHeight, 0f, po.y), 0f);
		for (int i = 0; i < list.Count; i++) list[i].localPosition = pos[i] - shift;
		if (onReposition != null) onReposition();
	}
}

public class UITable : MonoBehaviour
{
	public delegate void OnReposition();
	/// <summary>
	/// Only Down exists here, unlike NGUI's UITable, which also offers Up.
	/// </summary>
	public enum Direction { Down }
	public enum Sorting { None }

	public int columns;
	public Direction direction = Direction.Down;
	public Sorting sorting = Sorting.None;
	public bool hideInactive = true;
	public Vector2 padding = Vector2.zero;
	public bool repositionNow;
	public OnReposition onReposition;

	protected virtual void Start() { Reposition(); }
	protected virtual void Update() { if (repositionNow) { repositionNow = false; Reposition(); } }

	public List<Transform> GetChildList() { return UIGrid.Children(transform, hideInactive, (int)sorting); }

	// Rows of `columns` children (0: all in one row), each cell as wide/tall as the largest widget bounds of its column/row, plus padding on every side.
	public virtual void Reposition()
	{
		List<Transform> list = GetChildList();
		int n = list.Count, cols = columns > 0 ? columns : Mathf.Max(n, 1), rows = (n + cols - 1) / cols;
		Bounds[] b = new Bounds[n];
		float[] colW = new float[cols], rowH = new float[rows];
		for (int i = 0; i < n; i++)
		{
			b[i] = NGUIMath.CalculateRelativeWidgetBounds(transform, list[i]);
			b[i].center -= list[i].localPosition;
			colW[i % cols] = Mathf.Max(colW[i % cols], b[i].size.x);
			rowH[i / cols] = Mathf.Max(rowH[i / cols], b[i].size.y);
		}
		for (int i = 0; i < n; i++)
		{
			int c = i % cols, r = i / cols;
			float left = padding.x, edge = padding.y;
			for (int k = 0; k < c; k++) left += colW[k] + padding.x * 2f;
			for (int k = 0; k < r; k++) edge += rowH[k] + padding.y * 2f;
			float y = direction == Direction.Down ? -edge - b[i].max.y : edge - b[i].min.y;
			list[i].localPosition = new Vector3(left - b[i].min.x, y, list[i].localPosition.z);
		}
		if (onReposition != null) onReposition();
	}
}

[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted, Custom }

	public Movement movement = Movement.Horizontal;
	public Vector2 customMovement = new Vector2(1f, 0f);
	public UIScrollBar horizontalScrollBar;
	public UIScrollBar verticalScrollBar;
	bool _ignoreBars;

	public UIPanel panel { get { return GetComponent<UIPanel>(); } }
	public bool canMoveHorizontally { get { return movement == Movement.Horizontal || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.x != 0f); } }
	public bool canMoveVertically { get { return movement == Movement.Vertical || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.y != 0f); } }

	void Start()
	{
		if (horizontalScrollBar != null) EventDelegate.Add(horizontalScrollBar.onChange, OnScrollBar);
		if (verticalScrollBar != null) EventDelegate.Add(verticalScrollBar.onChange, OnScrollBar);
	}

	void OnScrollBar()
	{
		if (!_ignoreBars) SetDragAmount(horizontalScrollBar != null ? horizontalScrollBar.value : 0f, verticalScrollBar != null ? verticalScrollBar.value : 0f, false);
	}

	// Back to the start: content's left/top edge on the view's left/top edge; the bars to 0.
	public void ResetPosition() { SetDragAmount(0f, 0f, true); }

	// 0..1 along each movable axis: 0 puts the content's left (top) edge on the view's, 1 its right (bottom) edge.
	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		Bounds b;
		if (!NGUIMath.TryRelativeWidgetBounds(transform, transform, out b)) return;
		Vector3[] c = panel != null ? panel.localCorners : UIRect.ScreenWorldCorners();
		Vector3 d = Vector3.zero;
		if (canMoveHorizontally) d.x = Mathf.Lerp(c[0].x - b.min.x, c[2].x - b.max.x, x);
		if (canMoveVertically) d.y = Mathf.Lerp(c[2].y - b.max.y, c[0].y - b.min.y, y);
		MoveRelative(d);
		if (!updateScrollbars) return;
		_ignoreBars = true;
		if (horizontalScrollBar != null) horizontalScrollBar.value = x;
		if (verticalScrollBar != null) verticalScrollBar.value = y;
		_ignoreBars = false;
	}

	// Moves the content; the panel's clip rect stays where it is on screen.
	public void MoveRelative(Vector3 delta)
	{
		transform.localPosition += delta;
		UIPanel p = panel;
		if (p != null) p.clipOffset -= new Vector2(delta.x, delta.y);
	}
}

public class UIScrollBar : MonoBehaviour
{
	public static UIScrollBar current;

	[SerializeField] float _value;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	// Clamped to 0..1; a change runs onChange with UIScrollBar.current set.
	public float value
	{
		get { return _value; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == _value) return;
			_value = v;
			UIScrollBar before = current;
			current = this;
			// Runs onChange even while another bar's onChange is running or the bar is inactive;
			// NGUI skips it in those cases. No foreground or thumb is updated.
			EventDelegate.Execute(onChange);
			current = before;
		}
	}
}

// The scroll view that drags of this object belong to.
public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;

	/// <summary>
	/// Only looks up the scroll view; unlike NGUI's UIDragScrollView, it passes no press, drag or
	/// scroll on to it.
	/// </summary>
	void Start() { if (scrollView == null) scrollView = NGUITools.FindInParents<UIScrollView>(gameObject); }
}

// Centres a child of the scroll view: onCenter(child) when the target is chosen, onFinished when the spring has arrived.
public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public float springStrength = 8f;
	public SpringPanel.OnFinished onFinished;
	public OnCenterCallback onCenter;
	GameObject _centered;

	/// <summary>
	/// Only this call moves the view here; NGUI's UICenterOnChild also re-centres on the nearest
	/// child on enable and after a drag.
	/// </summary>
	public void CenterOn(Transform target)
	{
		UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
		if (sv == null || target == null) return;
		Transform pt = sv.transform;
		Vector3[] c = sv.panel != null ? sv.panel.worldCorners : UIRect.ScreenWorldCorners();
		Vector3 offset = pt.InverseTransformPoint(target.position) - pt.InverseTransformPoint((c[0] + c[2]) * 0.5f);
		if (!sv.canMoveHorizontally) offset.x = 0f;
		if (!sv.canMoveVertically) offset.y = 0f;
		offset.z = 0f;
		_centered = target.gameObject;
		SpringPanel.Begin(pt.gameObject, pt.localPosition - offset, springStrength).onFinished = onFinished;
		if (onCenter != null) onCenter(_centered);
	}
}

// Eases a panel's local position to `target` (the clip rect stays on screen), then disables itself and calls onFinished.
public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();
	public static SpringPanel current;

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;

	void Update()
	{
		Vector3 before = transform.localPosition;
		// Uses scaled Time.deltaTime, so the spring stalls at timeScale 0; NGUI's SpringPanel uses
		// unscaled real time.
		Vector3 after = Vector3.Lerp(before, target, 1f - Mathf.Exp(-strength * Time.deltaTime));
		// A fixed stop distance of 0.5 units (0.25 squared); NGUI's threshold instead scales with
		// the starting distance.
		bool done = (after - target).sqrMagnitude < 0.25f;
		if (done) after = target;
		transform.localPosition = after;
		UIPanel p = GetComponent<UIPanel>();
		if (p != null) p.clipOffset -= new Vector2(after.x - before.x, after.y - before.y);
		if (!done) return;
		enabled = false;
		SpringPanel previous = current;
		current = this;
		if (onFinished != null) onFinished();
		current = previous;
	}

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}
}
