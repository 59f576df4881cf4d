// Stand-in for NGUI 3.x: EventDelegate, a serializable call to a named method of a MonoBehaviour (any access level) or to a callback.
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

/// <summary>
/// A callback handed to the constructor sits only in a non-serialized field, and the target and
/// method name stay empty, so it is lost when the object is serialized; NGUI instead stores a
/// callback on a MonoBehaviour as that target and method name and keeps only other callbacks as raw
/// delegates.
/// </summary>
[System.Serializable]
public class EventDelegate
{
	public delegate void Callback();

	const BindingFlags AnyMember = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;

	[System.Serializable]
	public class Parameter
	{
		public Object obj;
		public string field;
		[System.NonSerialized] object _value;
		[System.NonSerialized] bool _hasValue;

		public Parameter() {}
		public Parameter(Object obj, string field) { this.obj = obj; this.field = field; }

		// The named field or property of obj when obj has one, else obj itself; or the value given.
		public object value
		{
			get
			{
				if (_hasValue) return _value;
				if (obj == null) return null;
				if (string.IsNullOrEmpty(this.field)) return obj;
				for (System.Type t = obj.GetType(); t != null; t = t.BaseType)
				{
					FieldInfo f = t.GetField(this.field, AnyMember);
					if (f != null) return f.GetValue(obj);
					PropertyInfo p = t.GetProperty(this.field, AnyMember);
					if (p != null && p.CanRead && p.GetIndexParameters().Length == 0) return p.GetValue(obj, null);
				}
				return obj;
			}
			set { _value = value; _hasValue = true; }
		}
	}

	[SerializeField] MonoBehaviour _target;
	[SerializeField] string _methodName;
	[SerializeField] Parameter[] _parameters;
	public bool oneShot;
	[System.NonSerialized] Callback _callback;
	[System.NonSerialized] MethodInfo _method;

	public EventDelegate() {}
	public EventDelegate(Callback call) { _callback = call; }
	public EventDelegate(MonoBehaviour target, string methodName) { Set(target, methodName); }

	public Parameter[] parameters
	{
		get
		{
			if (_parameters == null) Cache();
			return _parameters;
		}
	}

	public void Set(MonoBehaviour target, string methodName)
	{
		_callback = null;
		_target = target;
		_methodName = methodName;
		_method = null;
		_parameters = null;
		Cache();
	}

	void Cache()
	{
		if (_method != null || _target == null || string.IsNullOrEmpty(_methodName)) return;
		for (System.Type t = _target.GetType(); t != null && _method == null; t = t.BaseType)
		{
			foreach (MethodInfo m in t.GetMethods(AnyMember))
				if (m.Name == _methodName) { _method = m; break; }
		}
		if (_method == null) { Debug.LogError("EventDelegate: no method " + _methodName + " on " + _target.GetType()); return; }
		int count = _method.GetParameters().Length;
		if (_parameters == null || _parameters.Length != count)
		{
			Parameter[] old = _parameters;
			_parameters = new Parameter[count];
			for (int i = 0; i < count; i++) _parameters[i] = (old != null && i < old.Length) ? old[i] : new Parameter();
		}
	}

	public bool Execute()
	{
		if (_callback != null) { _callback(); return true; }
		if (_target == null || string.IsNullOrEmpty(_methodName)) return false;
		Cache();
		if (_method == null) return false;
		object[] args = new object[_parameters.Length];
		for (int i = 0; i < args.Length; i++) args[i] = _parameters[i] != null ? _parameters[i].value : null;
		MethodInfo method = Fit(args);
		ParameterInfo[] infos = method.GetParameters();
		for (int i = 0; i < args.Length; i++) args[i] = Convert(args[i], infos[i].ParameterType);
		try { method.Invoke(method.IsStatic ? null : _target, args); }
		catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		return true;
	}

	// Of the overloads of the method, the one whose parameter types take the parameters' values.
	MethodInfo Fit(object[] values)
	{
		for (System.Type t = _target.GetType(); t != null; t = t.BaseType)
			foreach (MethodInfo m in t.GetMethods(AnyMember))
			{
				ParameterInfo[] p = m.GetParameters();
				if (m.Name != _methodName || p.Length != values.Length) continue;
				int i = 0;
				while (i < p.Length && (values[i] == null || p[i].ParameterType.IsInstanceOfType(values[i]))) i++;
				if (i == p.Length) return m;
			}
		return _method;
	}

	static object Convert(object v, System.Type type)
	{
		if (v != null && !type.IsInstanceOfType(v))
		{
			bool wantsComponent = typeof(Component).IsAssignableFrom(type);
			if (v is GameObject && wantsComponent) v = ((GameObject)v).GetComponent(type);
			else if (v is Component && type == typeof(GameObject)) v = ((Component)v).gameObject;
			else if (v is Component && wantsComponent) v = ((Component)v).GetComponent(type);
		}
		if (v is Object && (Object)v == null) v = null;
		if (v == null && type.IsValueType) v = System.Activator.CreateInstance(type);
		return v;
	}

	// Runs every delegate of the list; a delegate may remove itself or others while running; one-shot ones are removed after their call.
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			// Null entries are removed from the list here; NGUI's Execute passes over them and
			// leaves them in the list.
			if (del == null) { list.RemoveAt(i); continue; }
			del.Execute();
			int at = list.IndexOf(del);
			if (at < 0) { if (i > list.Count) break; continue; }
			if (del.oneShot) { list.RemoveAt(at); i = at; }
			else i = at + 1;
		}
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }

	public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
	{
		// A null list throws here, where NGUI logs a warning and adds nothing.
		foreach (EventDelegate del in list) if (del != null && del._callback == callback) return del;
		EventDelegate added = new EventDelegate(callback);
		added.oneShot = oneShot;
		list.Add(added);
		return added;
	}

	public static void Set(List<EventDelegate> list, Callback callback)
	{
		list.Clear();
		list.Add(new EventDelegate(callback));
	}

	public static bool Remove(List<EventDelegate> list, Callback callback)
	{
		for (int i = 0; i < list.Count; i++)
			if (list[i] != null && list[i]._callback == callback) { list.RemoveAt(i); return true; }
		return false;
	}
}
