// Stand-in for Unity 4's UnityEngine: GameObject, Component and Behaviour.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> _components = new List<Component>();
		internal readonly Transform _transform;
		internal bool _activeSelf = true, _isAsset, _destroying;
		internal string _tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			_name = name;
			_transform = new Transform();
			Attach(_transform);
			Engine.Objects.Add(this);
		}

		/// <summary>
		/// Any string is accepted as a tag here, and null becomes "Untagged"; Unity instead raises
		/// an error when the tag is not defined in the project's tag list.
		/// </summary>
		public string tag { get => _tag; set => _tag = value ?? "Untagged"; }
		public int layer { get; set; }
		public bool activeSelf => _activeSelf;
		public bool activeInHierarchy => _activeSelf && (_transform._parent == null || _transform._parent._gameObject.activeInHierarchy);
		public Transform transform => _transform;
		/// <summary>
		/// A plain string comparison here, with no check that the tag exists; Unity reports an
		/// error when asked to compare against a tag that is not defined.
		/// </summary>
		public bool CompareTag(string tag) => _tag == tag;

		// An asset (prefab) is a hierarchy whose root came from Host.CreatePrefab: no messages, invisible to Find*.
		internal bool IsAsset => _transform.root._gameObject._isAsset;
		internal bool IsLive => !_destroyed && activeInHierarchy && !IsAsset;

		public void SetActive(bool value)
		{
			if (_activeSelf == value || _destroyed) return;
			bool wasLive = IsLive;
			var before = wasLive ? Engine.LiveSubtree(this) : null;
			_activeSelf = value;
			Engine.HierarchyChanged(this, wasLive, before);
		}

		internal void Attach(Component c)
		{
			c._gameObject = this;
			_components.Add(c);
			if (c is MonoBehaviour mb) Engine.Behaviours.Add(mb);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type componentType)
		{
			if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
			{
				Debug.LogError("AddComponent: '" + componentType + "' is not a component type that can be added");
				return null;
			}
			if (componentType == typeof(Transform)) return _transform;
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (var req in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
					if (req != null && !req.IsAbstract && GetComponent(req) == null) AddComponent(req);
			var c = (Component)Activator.CreateInstance(componentType, true);
			Attach(c);
			if (c is MonoBehaviour mb) Engine.Added(mb);
			return c;
		}

		// mode 0: this object; 1: this and its descendants, depth first; 2: this and its ancestors.
		internal void Collect(Type type, List<Component> into, int mode, bool includeInactive, bool first)
		{
			if (mode == 0 || includeInactive || activeInHierarchy)
				foreach (var c in _components)
					if (!c._destroyed && type.IsInstanceOfType(c)) { into.Add(c); if (first) return; }
			if (mode == 1)
				foreach (var child in _transform._children.ToArray())
				{
					child._gameObject.Collect(type, into, 1, includeInactive, first);
					if (first && into.Count > 0) return;
				}
			else if (mode == 2 && _transform._parent != null) _transform._parent._gameObject.Collect(type, into, 2, includeInactive, first);
		}
		Component One(Type type, int mode, bool includeInactive)
		{
			var l = new List<Component>();
			Collect(type, l, mode, includeInactive, true);
			return l.Count > 0 ? l[0] : null;
		}
		List<Component> All(Type type, int mode, bool includeInactive)
		{
			var l = new List<Component>();
			Collect(type, l, mode, includeInactive, false);
			return l;
		}
		static T[] Cast<T>(List<Component> l)
		{
			var a = new T[l.Count];
			for (int i = 0; i < a.Length; i++) a[i] = (T)(object)l[i];
			return a;
		}

		public Component GetComponent(Type type)
		{
			foreach (var c in _components) if (!c._destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public T[] GetComponents<T>() => Cast<T>(All(typeof(T), 0, true));
		public T GetComponentInChildren<T>(bool includeInactive = false) => (T)(object)One(typeof(T), 1, includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Cast<T>(All(typeof(T), 1, includeInactive));

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => Engine.Send(this, methodName, value, options, false);
		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => Engine.Send(this, methodName, parameter, options, true);

		// Name, or a path with '/' ("/Root/Child" starts at a root object). Only live scene objects are found.
		public static GameObject Find(string name)
		{
			if (name == null) return null;
			bool rootOnly = name.StartsWith("/");
			var path = name.TrimStart('/');
			int slash = path.IndexOf('/');
			var first = slash < 0 ? path : path.Substring(0, slash);
			foreach (var g in Engine.Objects)
			{
				if (!g.IsLive || g._name != first || rootOnly && g._transform._parent != null) continue;
				if (slash < 0) return g;
				var t = g._transform.Find(path.Substring(slash + 1));
				if (t != null && t._gameObject.IsLive) return t._gameObject;
			}
			return null;
		}
		public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws a
		/// UnityException saying the tag is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (var g in Engine.Objects) if (g._tag == tag && g.IsLive) return g;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var l = new List<GameObject>();
			foreach (var g in Engine.Objects) if (g._tag == tag && g.IsLive) l.Add(g);
			return l.ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject _gameObject;

		public GameObject gameObject => _gameObject;
		public Transform transform => _gameObject?._transform;
		public override string name
		{
			get => _gameObject != null ? _gameObject.name : _name;
			set { if (_gameObject != null) _gameObject.name = value; else _name = value; }
		}
		public AudioSource audio => GetComponent<AudioSource>();
		public bool CompareTag(string tag) => _gameObject.CompareTag(tag);

		public Component GetComponent(Type type) => _gameObject.GetComponent(type);
		public T GetComponent<T>() => _gameObject.GetComponent<T>();
		public T[] GetComponents<T>() => _gameObject.GetComponents<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => _gameObject.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => _gameObject.GetComponentsInChildren<T>(includeInactive);
	}

	public class Behaviour : Component
	{
		internal bool _enabled = true;

		// Toggling calls OnEnable/OnDisable when the object is active in the scene.
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (this is MonoBehaviour mb) Engine.EnabledChanged(mb);
			}
		}
	}
}
