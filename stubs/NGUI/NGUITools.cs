// Stand-in for NGUI 3.x: NGUITools (children, components, activation) and NGUIMath (pivots, widget bounds, screen to UI space).
using UnityEngine;

public static class NGUITools
{
	// A copy of prefab under parent: local position and rotation reset, scale one, parent's layer.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		Attach(go, parent);
		return go;
	}

	static void Attach(GameObject go, GameObject parent)
	{
		if (go == null || parent == null) return;
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
	}

	public static T AddMissingComponent<T>(GameObject go) where T : Component
	{
		T comp = go.GetComponent<T>();
		return comp != null ? comp : go.AddComponent<T>();
	}

	public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }

	public static void SetActive(GameObject go, bool state) { SetActive(go, state, true); }

	// Activating also wakes the children when none of them is active (and so on below them); deactivating is plain.
	public static void SetActive(GameObject go, bool state, bool compatibilityMode)
	{
		if (go == null) return;
		if (state) Activate(go.transform, compatibilityMode);
		else go.SetActive(false);
	}

	static void Activate(Transform t, bool compatibilityMode)
	{
		t.gameObject.SetActive(true);
		if (!compatibilityMode) return;
		for (int i = 0; i < t.childCount; i++)
			if (t.GetChild(i).gameObject.activeSelf) return;
		for (int i = 0; i < t.childCount; i++) Activate(t.GetChild(i), true);
	}

	public static T FindInParents<T>(GameObject go) where T : Component { return go != null ? FindInParents<T>(go.transform) : null; }

	public static T FindInParents<T>(Transform t) where T : Component
	{
		for (; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	public static void MakePixelPerfect(Transform t)
	{
		if (t == null) return;
		foreach (UIWidget w in t.GetComponentsInChildren<UIWidget>(true)) w.MakePixelPerfect();
	}
}

public static class NGUIMath
{
	// 0..1 across (left to right) and up (bottom to top).
	public static Vector2 GetPivotOffset(UIWidget.Pivot pivot)
	{
		int i = (int)pivot;
		return new Vector2((i % 3) * 0.5f, 1f - (i / 3) * 0.5f);
	}

	// World bounds of the enabled widgets at or below trans, from their world corners.
	public static Bounds CalculateAbsoluteWidgetBounds(Transform trans)
	{
		Bounds b = new Bounds(trans.position, Vector3.zero);
		bool any = false;
		foreach (UIWidget w in trans.GetComponentsInChildren<UIWidget>())
		{
			if (!w.enabled) continue;
			foreach (Vector3 c in w.worldCorners)
			{
				if (!any) { b = new Bounds(c, Vector3.zero); any = true; }
				else b.Encapsulate(c);
			}
		}
		return b;
	}

	// Bounds, in relativeTo's local space, of the enabled widgets at or below content.
	public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content)
	{
		Bounds b;
		TryRelativeWidgetBounds(relativeTo, content, out b);
		return b;
	}

	public static bool TryRelativeWidgetBounds(Transform relativeTo, Transform content, out Bounds b)
	{
		b = new Bounds(relativeTo.InverseTransformPoint(content.position), Vector3.zero);
		bool any = false;
		foreach (UIWidget w in content.GetComponentsInChildren<UIWidget>())
		{
			if (!w.enabled) continue;
			foreach (Vector3 c in w.worldCorners)
			{
				Vector3 p = relativeTo.InverseTransformPoint(c);
				if (!any) { b = new Bounds(p, Vector3.zero); any = true; }
				else b.Encapsulate(p);
			}
		}
		return any;
	}

	// A screen point in the space of relativeTo's parent, through the UI camera.
	public static Vector2 ScreenToParentPixels(Vector2 pos, Transform relativeTo)
	{
		Camera cam = UICamera.mainCamera;
		Vector3 world = cam != null ? cam.ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0f)) : new Vector3(pos.x - Screen.width / 2f, pos.y - Screen.height / 2f, 0f);
		Vector3 p = relativeTo != null && relativeTo.parent != null ? relativeTo.parent.InverseTransformPoint(world) : world;
		return new Vector2(p.x, p.y);
	}
}
