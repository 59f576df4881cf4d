// Stand-in for Unity 4's UnityEngine: the engine core (registries, lifecycle messages, SendMessage, coroutines, frame loop).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static int NextId;
		internal static readonly List<GameObject> Objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
		internal static readonly List<MonoBehaviour> PendingStarts = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> Routines = new List<Coroutine>();
		internal static readonly List<InvokeEntry> Invokes = new List<InvokeEntry>();
		internal static readonly List<KeyValuePair<Object, double>> DestroyQueue = new List<KeyValuePair<Object, double>>();
		internal static readonly List<WWW> Downloads = new List<WWW>();
		internal static double TimeNow, Realtime;
		internal static float DeltaTime, UnscaledDelta, TimeScale = 1f;
		internal static int Frame;
		const double Eps = 1e-4; // float time steps (1/30f...) must still reach the due times they add up to

		//################################################## REFLECTION

		static readonly Dictionary<(Type, string), MethodInfo[]> _methods = new Dictionary<(Type, string), MethodInfo[]>();

		// Instance methods of that name with 0 or 1 parameters, at any access level, most derived class first.
		internal static MethodInfo[] Methods(Type type, string name)
		{
			if (_methods.TryGetValue((type, name), out var found)) return found;
			var list = new List<MethodInfo>();
			var seen = new HashSet<(Module, int)>();
			for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition || m.GetParameters().Length > 1) continue;
					var b = m.GetBaseDefinition();
					if (seen.Add((b.Module, b.MetadataToken))) list.Add(m);
				}
			return _methods[(type, name)] = list.ToArray();
		}

		static readonly Dictionary<(Type, string), MethodInfo> _method0 = new Dictionary<(Type, string), MethodInfo>();
		internal static MethodInfo Method0(Type type, string name)
		{
			if (_method0.TryGetValue((type, name), out var found)) return found;
			foreach (var m in Methods(type, name)) if (m.GetParameters().Length == 0) return _method0[(type, name)] = m;
			return _method0[(type, name)] = null;
		}

		// With a value: a 1-parameter method accepting it, else a parameterless one. Without: parameterless first.
		internal static MethodInfo Pick(Type type, string name, object value, out object[] args)
		{
			MethodInfo zero = null, one = null;
			foreach (var m in Methods(type, name))
			{
				var ps = m.GetParameters();
				if (ps.Length == 0) { if (zero == null) zero = m; }
				else if (one == null && (value == null || ps[0].ParameterType.IsInstanceOfType(value))) one = m;
			}
			args = null;
			if (one == null || value == null && zero != null) return zero;
			var pt = one.GetParameters()[0].ParameterType;
			args = new[] { value ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
			return one;
		}

		// As in Unity, an exception thrown by a script is logged and the engine goes on.
		internal static object Call(MethodInfo m, object target, object[] args = null)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
		}

		internal static object Message(MonoBehaviour mb, string name)
		{
			var m = Method0(mb.GetType(), name);
			return m == null ? null : Call(m, mb);
		}

		//################################################## LIFECYCLE

		internal static List<GameObject> LiveSubtree(GameObject root) { var l = new List<GameObject>(); AddTree(root, l, true); return l; }
		internal static List<GameObject> Subtree(GameObject root) { var l = new List<GameObject>(); AddTree(root, l, false); return l; }
		static void AddTree(GameObject g, List<GameObject> into, bool activeOnly)
		{
			if (activeOnly && !g._activeSelf) return;
			into.Add(g);
			foreach (var c in g._transform._children) AddTree(c._gameObject, into, activeOnly);
		}

		internal static void HierarchyChanged(GameObject go, bool wasLive, List<GameObject> before)
		{
			bool live = go.IsLive;
			if (wasLive && !live) Deactivate(before);
			else if (!wasLive && live) Activate(LiveSubtree(go));
		}

		// Awake for every component of the newly live objects, then OnEnable for the enabled ones.
		internal static void Activate(List<GameObject> list)
		{
			foreach (var g in list)
				foreach (var c in g._components.ToArray())
					if (c is MonoBehaviour mb && !mb._awoken && !mb._destroyed && g.IsLive) { mb._awoken = true; Message(mb, "Awake"); }
			foreach (var g in list)
				foreach (var c in g._components.ToArray())
					if (c is MonoBehaviour mb && mb._awoken && mb._enabled && !mb._enabledLive && !mb._destroyed && g.IsLive) Enable(mb);
		}

		internal static void Deactivate(List<GameObject> list)
		{
			foreach (var g in list)
				foreach (var c in g._components.ToArray())
					if (c is MonoBehaviour mb)
					{
						if (mb._enabledLive) { mb._enabledLive = false; Message(mb, "OnDisable"); }
						StopCoroutines(mb);
					}
		}

		static void Enable(MonoBehaviour mb)
		{
			mb._enabledLive = true;
			Message(mb, "OnEnable");
			if (!mb._started && !mb._startQueued) { mb._startQueued = true; PendingStarts.Add(mb); }
		}

		internal static void Added(MonoBehaviour mb)
		{
			if (!mb._gameObject.IsLive) return;
			mb._awoken = true;
			Message(mb, "Awake");
			if (mb._enabled && !mb._enabledLive && !mb._destroyed && mb._gameObject.IsLive) Enable(mb);
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (mb._enabled) { if (mb._awoken && !mb._enabledLive && mb._gameObject != null && mb._gameObject.IsLive) Enable(mb); }
			else if (mb._enabledLive) { mb._enabledLive = false; Message(mb, "OnDisable"); }
		}

		internal static void DestroyNow(Object o)
		{
			if (!Object.Alive(o)) return;
			if (o is GameObject g) DestroyObject(g);
			else if (o is Transform) Debug.LogError("Can't destroy Transform component of '" + o.name + "'. Destroy the GameObject instead.");
			else if (o is Component c) DestroyComponent(c);
			else o._destroyed = true;
		}

		static void DestroyObject(GameObject g)
		{
			if (g._destroying) return;
			var all = Subtree(g);
			foreach (var x in all) x._destroying = true;
			if (g.IsLive) Deactivate(LiveSubtree(g));
			foreach (var x in all)
				foreach (var c in x._components.ToArray())
					if (c is MonoBehaviour mb && mb._awoken && !mb._destroyed) { mb._awoken = false; Message(mb, "OnDestroy"); }
			var t = g._transform;
			if (t._parent != null) { t._parent._children.Remove(t); t._parent = null; }
			foreach (var x in all)
			{
				x._destroyed = true;
				Objects.Remove(x);
				foreach (var c in x._components)
				{
					c._destroyed = true;
					if (c is MonoBehaviour mb) { Behaviours.Remove(mb); StopCoroutines(mb); }
				}
			}
		}

		static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				if (mb._enabledLive) { mb._enabledLive = false; Message(mb, "OnDisable"); }
				if (mb._awoken) { mb._awoken = false; Message(mb, "OnDestroy"); }
				Behaviours.Remove(mb);
				StopCoroutines(mb);
			}
			c._destroyed = true;
			c._gameObject._components.Remove(c);
		}

		internal static List<Object> FindAll(Type type)
		{
			var r = new List<Object>();
			foreach (var g in Objects)
			{
				if (!g.IsLive) continue;
				if (type.IsInstanceOfType(g)) r.Add(g);
				foreach (var c in g._components) if (!c._destroyed && type.IsInstanceOfType(c)) r.Add(c);
			}
			return r;
		}

		//################################################## MESSAGES

		// To the object, or (broadcast) to it and its descendants active in hierarchy.
		internal static void Send(GameObject go, string name, object value, SendMessageOptions options, bool broadcast)
		{
			int received = 0;
			foreach (var g in broadcast && go.activeInHierarchy ? LiveSubtree(go) : new List<GameObject> { go })
				foreach (var c in g._components.ToArray())
				{
					if (!(c is MonoBehaviour mb) || mb._destroyed) continue;
					var m = Pick(mb.GetType(), name, value, out var args);
					if (m == null) continue;
					received++;
					Call(m, mb, args);
				}
			if (received == 0 && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		//################################################## COROUTINES

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (routine == null) return null;
			if (owner._destroyed || !owner._gameObject.IsLive)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { Owner = owner, Routine = routine, Name = name };
			Routines.Add(c);
			Advance(c);
			return c;
		}

		// Runs the routine up to its next yield and records what it waits for.
		static void Advance(Coroutine c)
		{
			while (!c.Done)
			{
				bool more;
				try { more = c.Routine.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); more = false; }
				if (c.Done) return;
				if (!more) { Finish(c); return; }
				c.ReadyFrame = Frame + 1;
				switch (c.Routine.Current)
				{
					case WaitForSeconds w: c.Wait = Wait.Seconds; c.ResumeAt = TimeNow + w._seconds; return;
					case WaitForEndOfFrame _: c.Wait = Wait.EndOfFrame; return;
					case WWW www: c.Wait = Wait.Www; c.Www = www; return;
					case Coroutine child:
						if (child.Done) continue;
						c.Wait = Wait.Nested; child.Waiter = c; return;
					case IEnumerator e:
						var nested = new Coroutine { Owner = c.Owner, Routine = e };
						Routines.Add(nested);
						Advance(nested);
						if (nested.Done) continue;
						c.Wait = Wait.Nested; nested.Waiter = c; return;
					default: c.Wait = Wait.Frame; return;
				}
			}
		}

		// A coroutine waiting on a nested one resumes as soon as the nested one ends.
		static void Finish(Coroutine c)
		{
			c.Done = true;
			var w = c.Waiter;
			c.Waiter = null;
			if (w != null && !w.Done && w.Wait == Wait.Nested) Advance(w);
		}

		internal static void StopCoroutines(MonoBehaviour mb)
		{
			foreach (var c in Routines) if (ReferenceEquals(c.Owner, mb)) c.Done = true;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			var due = new List<Coroutine>();
			foreach (var c in Routines)
			{
				if (c.Done) continue;
				if (c.Owner._destroyed) { c.Done = true; continue; }
				if (endOfFrame ? c.Wait == Wait.EndOfFrame
					: Frame >= c.ReadyFrame && (c.Wait == Wait.Frame || c.Wait == Wait.Seconds && TimeNow + Eps >= c.ResumeAt || c.Wait == Wait.Www && c.Www.isDone))
					due.Add(c);
			}
			foreach (var c in due) if (!c.Done) Advance(c);
		}

		static void RunInvokes()
		{
			foreach (var e in Invokes.ToArray())
			{
				if (e.Cancelled) continue;
				if (e.Target._destroyed) { e.Cancelled = true; continue; }
				if (TimeNow + Eps < e.Due) continue;
				if (e.Rate > 0f) e.Due += e.Rate; else e.Cancelled = true;
				var m = Method0(e.Target.GetType(), e.Name);
				if (m == null) Debug.LogError("Trying to Invoke method: " + e.Target.GetType().Name + "." + e.Name + " couldn't be called.");
				else Call(m, e.Target);
			}
			Invokes.RemoveAll(e => e.Cancelled);
		}

		//################################################## FRAME

		internal static void Step(float dt)
		{
			// Unlike Unity, a frame here has no FixedUpdate, physics, OnGUI or rendering, and its
			// time comes only from the dt passed in, scaled by TimeScale for game time and summed
			// unscaled into Realtime, never from the system clock.
			Frame++;
			UnscaledDelta = dt;
			DeltaTime = dt * TimeScale;
			TimeNow += DeltaTime;
			Realtime += dt;
			while (PendingStarts.Count > 0)
			{
				var batch = PendingStarts.ToArray();
				PendingStarts.Clear();
				foreach (var mb in batch)
				{
					mb._startQueued = false;
					if (mb._started || mb._destroyed || !mb._enabledLive) continue;
					mb._started = true;
					if (Message(mb, "Start") is IEnumerator routine) StartCoroutine(mb, routine, "Start");
				}
			}
			foreach (var mb in Behaviours.ToArray()) if (mb._started && mb._enabledLive) Message(mb, "Update");
			RunInvokes();
			RunCoroutines(false);
			foreach (var mb in Behaviours.ToArray()) if (mb._started && mb._enabledLive) Message(mb, "LateUpdate");
			// Unity resumes WaitForEndOfFrame after rendering and OnGUI; with neither here, it
			// comes straight after LateUpdate.
			RunCoroutines(true);
			for (;;)
			{
				int i = DestroyQueue.FindIndex(p => p.Value <= TimeNow + Eps);
				if (i < 0) break;
				var o = DestroyQueue[i].Key;
				DestroyQueue.RemoveAt(i);
				DestroyNow(o);
			}
			Routines.RemoveAll(c => c.Done);
			// Unity's WWW progresses in real time regardless of frames; here downloads advance
			// only after the coroutines have run, so a coroutine yielding a WWW sees it done on
			// the next Step at the earliest.
			foreach (var w in Downloads.ToArray()) if (w.Advance()) Downloads.Remove(w);
		}

		internal static void Clear()
		{
			Objects.Clear(); Behaviours.Clear(); PendingStarts.Clear(); Routines.Clear(); Invokes.Clear();
			DestroyQueue.Clear(); Downloads.Clear();
			TimeNow = Realtime = 0; DeltaTime = UnscaledDelta = 0f; TimeScale = 1f; Frame = 0;
		}
	}
}
