// Stand-in for NGUI 3.x: UICamera (taps queued by the host, delivered while enabled), UIButton, UIToggle, UIEventTrigger.
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 pos;
		public GameObject current;
		public int tapCount;
	}

	struct QueuedTap
	{
		public GameObject target;
		public int tapCount;
		public Vector2? screenPos;
	}

	public static List<UICamera> list = new List<UICamera>();
	public static UICamera current;
	public static MouseOrTouch currentTouch;
	public static Vector2 lastTouchPosition;
	static readonly List<QueuedTap> _queue = new List<QueuedTap>();

	// The first enabled UICamera (the one that takes input).
	public static UICamera eventHandler
	{
		get
		{
			list.RemoveAll(c => c == null);
			foreach (UICamera c in list) if (c.enabled && c.gameObject.activeInHierarchy) return c;
			return null;
		}
	}

	// The Camera of the first enabled UICamera (of the first one at all while input is off).
	public static Camera mainCamera
	{
		get
		{
			UICamera c = eventHandler;
			if (c == null && list.Count > 0) c = list[0];
			return c != null ? c.GetComponent<Camera>() : null;
		}
	}

	public Camera cachedCamera { get { return GetComponent<Camera>(); } }

	// Host input: a tap (tapCount 2: a double tap) on target, at its screen position; dropped while no UICamera is enabled.
	public static void Tap(GameObject target, int tapCount = 1) { Enqueue(target, tapCount, null); }

	static void Enqueue(GameObject target, int tapCount, Vector2? pos)
	{
		if (target == null || eventHandler == null) return;
		_queue.Add(new QueuedTap { target = target, tapCount = tapCount, screenPos = pos });
	}

	void Awake() { if (!list.Contains(this)) list.Add(this); }
	void OnDestroy() { list.Remove(this); }
	void OnDisable() { if (eventHandler == null) _queue.Clear(); }

	void Update()
	{
		if (_queue.Count == 0) return;
		QueuedTap[] taps = _queue.ToArray();
		_queue.Clear();
		foreach (QueuedTap tap in taps)
		{
			if (!enabled) return;
			if (tap.target == null || !tap.target.activeInHierarchy) continue;
			Camera cam = cachedCamera;
			Vector3 p = tap.target.transform.position;
			Vector2 pos = tap.screenPos ?? (cam != null ? (Vector2)cam.WorldToScreenPoint(p) : new Vector2(p.x + Screen.width / 2f, p.y + Screen.height / 2f));
			lastTouchPosition = pos;
			current = this;
			currentTouch = new MouseOrTouch { pos = pos, current = tap.target, tapCount = tap.tapCount };
			tap.target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			tap.target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			tap.target.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
			if (tap.tapCount >= 2) tap.target.SendMessage("OnDoubleClick", null, SendMessageOptions.DontRequireReceiver);
			currentTouch = null;
			current = null;
		}
	}
}

public class UIButton : MonoBehaviour
{
	public static UIButton current;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	protected virtual void OnClick()
	{
		if (!enabled || current != null) return;
		current = this;
		try { EventDelegate.Execute(onClick); }
		finally { current = null; }
	}
}

// A check box; with a group above 0 only one of the group is on at a time (clicking the one that is on does nothing unless optionCanBeNone).
public class UIToggle : MonoBehaviour
{
	public static List<UIToggle> list = new List<UIToggle>();
	public static UIToggle current;

	public int group;
	public UIWidget activeSprite;
	public bool startsActive;
	public bool optionCanBeNone;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	bool _isActive;
	bool _started;

	public bool value
	{
		get { return _started ? _isActive : startsActive; }
		set { if (_started) Set(value); else startsActive = value; }
	}

	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); }

	// Takes startsActive and runs onChange once, as NGUI does at start.
	void Start()
	{
		_started = true;
		_isActive = !startsActive;
		Set(startsActive);
	}

	void OnClick()
	{
		if (!enabled) return;
		if (group != 0 && value && !optionCanBeNone) return;
		value = !value;
	}

	void Set(bool state)
	{
		if (state == _isActive) return;
		if (state && group != 0)
			foreach (UIToggle other in list.ToArray())
				if (other != this && other.group == group && other._started && other._isActive) other.Set(false);
		_isActive = state;
		if (activeSprite != null) activeSprite.alpha = state ? 1f : 0f;
		UIToggle before = current;
		current = this;
		try { EventDelegate.Execute(onChange); }
		finally { current = before; }
	}
}

// Runs its lists on this object's press, release, click and double click.
public class UIEventTrigger : MonoBehaviour
{
	public static UIEventTrigger current;

	public List<EventDelegate> onPress = new List<EventDelegate>();
	public List<EventDelegate> onRelease = new List<EventDelegate>();
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public List<EventDelegate> onDoubleClick = new List<EventDelegate>();

	void OnPress(bool pressed) { Run(pressed ? onPress : onRelease); }
	void OnClick() { Run(onClick); }
	void OnDoubleClick() { Run(onDoubleClick); }

	void Run(List<EventDelegate> del)
	{
		if (!enabled || current != null) return;
		current = this;
		try { EventDelegate.Execute(del); }
		finally { current = null; }
	}
}
