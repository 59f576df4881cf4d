// Stand-in for NGUI 3.x: UITweener and the alpha/position/scale/rotation/transform tweens, UIPlayTween; values really move over time.
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	/// <summary>
	/// NGUI also offers BounceIn and BounceOut; this enum has only these four curves.
	/// </summary>
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
	public enum Style { Once, Loop, PingPong }

	public static UITweener current;

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public bool ignoreTimeScale = true;
	public float delay;
	public float duration = 1f;
	public bool steeperCurves;
	public int tweenGroup;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	// Also told when the tween finishes: eventReceiver.SendMessage(callWhenFinished, this).
	public GameObject eventReceiver;
	public string callWhenFinished;

	bool _started;
	float _delayLeft;
	float _factor;
	float _sign = 1f;

	public float amountPerDelta { get { return _sign * (duration > 0f ? 1f / duration : 1000f); } }
	public float tweenFactor { get { return _factor; } set { _factor = Mathf.Clamp01(value); } }
	public Direction direction { get { return _sign < 0f ? Direction.Reverse : Direction.Forward; } }

	// Advances by the frame time after the delay; Once tweens stop at their end, disable themselves and report.
	protected virtual void Update()
	{
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!_started) { _started = true; _delayLeft = delay; }
		if (_delayLeft > 0f)
		{
			_delayLeft -= delta;
			if (_delayLeft > 0f) return;
			delta = -_delayLeft;
		}
		_factor += amountPerDelta * delta;
		if (style == Style.Loop)
		{
			if (_factor > 1f || _factor < 0f) _factor -= Mathf.Floor(_factor);
		}
		else if (style == Style.PingPong)
		{
			if (_factor > 1f) { _factor = 1f - (_factor - Mathf.Floor(_factor)); _sign = -_sign; }
			else if (_factor < 0f) { _factor = -_factor; _factor -= Mathf.Floor(_factor); _sign = -_sign; }
		}
		if (style == Style.Once && (duration <= 0f || (_sign > 0f && _factor >= 1f) || (_sign < 0f && _factor <= 0f)))
		{
			_factor = Mathf.Clamp01(_factor);
			Sample(_factor, true);
			Finish();
		}
		else Sample(_factor, false);
	}

	void Finish()
	{
		_started = false;
		enabled = false;
		UITweener before = current;
		current = this;
		EventDelegate.Execute(onFinished);
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
		current = before;
	}

	public void Sample(float factor, bool isFinished)
	{
		float v = Mathf.Clamp01(factor);
		if (method == Method.EaseIn) { v = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - v)); if (steeperCurves) v *= v; }
		else if (method == Method.EaseOut) { v = Mathf.Sin(0.5f * Mathf.PI * v); if (steeperCurves) { v = 1f - v; v = 1f - v * v; } }
		else if (method == Method.EaseInOut) v = v - Mathf.Sin(v * 2f * Mathf.PI) / (2f * Mathf.PI);
		// No animation curve is applied to the eased value before OnUpdate, and steeperCurves
		// changes only EaseIn and EaseOut. NGUI passes the value through the tweener's
		// animationCurve, whose default is an ease-in-out shape, and with steeperCurves it also
		// steepens EaseInOut, so the same settings move more evenly here than there.
		OnUpdate(v, isFinished);
	}

	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }

	public void Play(bool forward)
	{
		_sign = forward ? 1f : -1f;
		enabled = true;
	}

	public void Toggle()
	{
		_sign = -_sign;
		enabled = true;
	}

	public void ResetToBeginning()
	{
		_started = false;
		_factor = _sign < 0f ? 1f : 0f;
		OnReset();
		Sample(_factor, false);
	}

	protected virtual void OnReset() {}
	protected abstract void OnUpdate(float factor, bool isFinished);

	// Finds or adds the tween on go and sets it to play forward once from the start.
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp._started = false;
		comp._factor = 0f;
		comp._sign = 1f;
		comp.duration = duration;
		comp.style = Style.Once;
		comp.OnReset();
		comp.enabled = true;
		return comp;
	}

	protected static void EndAtOnce(UITweener comp)
	{
		if (comp.duration > 0f) return;
		comp.Sample(1f, true);
		comp.enabled = false;
	}
}

public class TweenAlpha : UITweener
{
	[Range(0f, 1f)] public float from = 1f;
	[Range(0f, 1f)] public float to = 1f;
	UIRect _rect;

	// The UIRect (widget or panel) on this object, else the first one below it.
	public UIRect rect
	{
		get
		{
			if (_rect == null) _rect = GetComponent<UIRect>();
			if (_rect == null) _rect = GetComponentInChildren<UIRect>();
			return _rect;
		}
	}

	public float value
	{
		get { return rect != null ? rect.alpha : 1f; }
		set { if (rect != null) rect.alpha = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.Lerp(from, to, factor); }

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = Begin<TweenAlpha>(go, duration);
		comp.from = comp.value;
		comp.to = alpha;
		EndAtOnce(comp);
		return comp;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;
	public bool worldSpace;

	public Vector3 value
	{
		get { return worldSpace ? transform.position : transform.localPosition; }
		set { if (worldSpace) transform.position = value; else transform.localPosition = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos) { return Begin(go, duration, pos, false); }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos, bool worldSpace)
	{
		TweenPosition comp = Begin<TweenPosition>(go, duration);
		comp.worldSpace = worldSpace;
		comp.from = comp.value;
		comp.to = pos;
		EndAtOnce(comp);
		return comp;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }

	protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = Begin<TweenScale>(go, duration);
		comp.from = comp.value;
		comp.to = scale;
		EndAtOnce(comp);
		return comp;
	}
}

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;
	public bool quaternionLerp;

	public Quaternion value { get { return transform.localRotation; } set { transform.localRotation = value; } }

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = quaternionLerp ? Quaternion.Slerp(Quaternion.Euler(from), Quaternion.Euler(to), factor)
			: Quaternion.Euler(new Vector3(Mathf.Lerp(from.x, to.x, factor), Mathf.Lerp(from.y, to.y, factor), Mathf.Lerp(from.z, to.z, factor)));
	}
}

// Moves this object from `from` (its state when the tween starts; this object's own when null) onto `to`: world position, rotation, local scale.
public class TweenTransform : UITweener
{
	public Transform from;
	public Transform to;
	public bool parentWhenFinished;
	bool _hasStart;
	Vector3 _startPos, _startScale;
	Quaternion _startRot;

	protected override void OnReset() { _hasStart = false; }

	protected override void OnUpdate(float factor, bool isFinished)
	{
		if (to == null) return;
		if (!_hasStart)
		{
			Transform s = from != null ? from : transform;
			_startPos = s.position;
			_startRot = s.rotation;
			_startScale = s.localScale;
			_hasStart = true;
		}
		transform.position = _startPos * (1f - factor) + to.position * factor;
		transform.rotation = Quaternion.Slerp(_startRot, to.rotation, factor);
		transform.localScale = _startScale * (1f - factor) + to.localScale * factor;
		if (isFinished && parentWhenFinished && factor >= 1f) transform.parent = to;
	}

	public static TweenTransform Begin(GameObject go, float duration, Transform from, Transform to)
	{
		TweenTransform comp = Begin<TweenTransform>(go, duration);
		comp.from = from;
		comp.to = to;
		EndAtOnce(comp);
		return comp;
	}
}

// Plays the tweens of tweenTarget (this object by default; includeChildren for those below) and reports once all have finished.
public class UIPlayTween : MonoBehaviour
{
	public static UIPlayTween current;

	public GameObject tweenTarget;
	public int tweenGroup;
	public Trigger trigger = Trigger.OnClick;
	public Direction playDirection = Direction.Forward;
	public bool resetOnPlay;
	public EnableCondition ifDisabledOnPlay = EnableCondition.DoNothing;
	public DisableCondition disableWhenFinished = DisableCondition.DoNotDisable;
	public bool includeChildren;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	public GameObject eventReceiver;
	public string callWhenFinished;

	int _pending;
	GameObject _playing;

	public void Play(bool forward)
	{
		GameObject go = tweenTarget != null ? tweenTarget : gameObject;
		if (!NGUITools.GetActive(go))
		{
			if (ifDisabledOnPlay == EnableCondition.DoNothing) return;
			if (ifDisabledOnPlay == EnableCondition.EnableThenPlay) NGUITools.SetActive(go, true);
		}
		int dir = (int)playDirection * (forward ? 1 : -1);
		UITweener[] tweens = includeChildren ? go.GetComponentsInChildren<UITweener>(true) : go.GetComponents<UITweener>();
		_playing = go;
		_pending = 0;
		foreach (UITweener tw in tweens)
		{
			if (tw.tweenGroup != tweenGroup) continue;
			if (resetOnPlay && dir != 0) { tw.Play(dir > 0); tw.ResetToBeginning(); }
			EventDelegate.Remove(tw.onFinished, OnTweenFinished);
			EventDelegate.Add(tw.onFinished, OnTweenFinished, true);
			if (dir == 0) tw.Toggle();
			else tw.Play(dir > 0);
			_pending++;
		}
		if (_pending == 0) Finished(dir);
	}

	void OnTweenFinished()
	{
		if (_pending > 0 && --_pending == 0) Finished(UITweener.current != null ? (int)UITweener.current.direction : 1);
	}

	void Finished(int dir)
	{
		UIPlayTween before = current;
		current = this;
		EventDelegate.Execute(onFinished);
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
		if (_playing != null && disableWhenFinished != DisableCondition.DoNotDisable && (int)disableWhenFinished == dir)
			NGUITools.SetActive(_playing, false);
		current = before;
	}

	void OnClick() { if (enabled && trigger == Trigger.OnClick) Play(true); }
	void OnDoubleClick() { if (enabled && trigger == Trigger.OnDoubleClick) Play(true); }

	void OnPress(bool isPressed)
	{
		if (!enabled) return;
		if (trigger == Trigger.OnPress) Play(isPressed);
		else if ((trigger == Trigger.OnPressTrue && isPressed) || (trigger == Trigger.OnPressFalse && !isPressed)) Play(true);
	}
}
