// Stand-in for Unity 4's UnityEngine: Object (identity, Unity's null, Instantiate, Destroy, FindObjectsOfType).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

#pragma warning disable SYSLIB0050 // the [Serializable]/[NonSerialized] metadata flags are what Unity's serializer reads

namespace UnityEngine
{
	public class Object
	{
		internal int _id = ++Engine.NextId;
		internal bool _destroyed;
		internal string _name = string.Empty;

		public virtual string name { get => _name; set => _name = value; }
		public int GetInstanceID() => _id;
		public override bool Equals(object other) => (other == null || other is Object) && this == (other as Object);

		internal static bool Alive(Object o) => (object)o != null && !o._destroyed;

		// Unity's null: a destroyed object compares equal to null and converts to false.
		public static bool operator ==(Object a, Object b)
		{
			bool la = Alive(a), lb = Alive(b);
			return la && lb ? ReferenceEquals(a, b) : la == lb;
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object exists) => Alive(exists);

		public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, null);

		// Deferred to the end of the frame (or t seconds later).
		public static void Destroy(Object obj, float t = 0f)
		{
			if (Alive(obj)) Engine.DestroyQueue.Add(new KeyValuePair<Object, double>(obj, Engine.TimeNow + t));
		}
		/// <summary>
		/// Ignores its argument and does nothing here, unlike Unity, where the object then survives
		/// loading another scene.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }

		public static Object FindObjectOfType(Type type)
		{
			var all = Engine.FindAll(type);
			return all.Count > 0 ? all[0] : null;
		}
		// The array's runtime element type is the requested type, so `(T[])FindObjectsOfType(typeof(T))` works.
		public static Object[] FindObjectsOfType(Type type)
		{
			var all = Engine.FindAll(type);
			var arr = typeof(Object).IsAssignableFrom(type) ? (Object[])Array.CreateInstance(type, all.Count) : new Object[all.Count];
			all.CopyTo(arr, 0);
			return arr;
		}
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static T[] FindObjectsOfType<T>() where T : Object => (T[])FindObjectsOfType(typeof(T));

		//################################################## CLONING

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			var src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null)
			{
				// An object that is neither a GameObject nor a Component is copied member by
				// member, so reference fields such as lists or arrays are shared by the original
				// and the copy; Unity's Instantiate copies such objects through its serializer
				// instead.
				var copy = (Object)original.MemberwiseClone();
				copy._id = ++Engine.NextId;
				copy._name = original.name + "(Clone)";
				return copy;
			}
			// Build every GameObject and component first, then copy fields, and only then run Awake/OnEnable.
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<KeyValuePair<Component, Component>>();
			var root = CloneTree(src, null, map, pairs);
			root._name = src.name + "(Clone)";
			root._transform._localPosition = position ?? src._transform.position;
			root._transform._localRotation = rotation ?? src._transform.rotation;
			foreach (var p in pairs)
			{
				foreach (var f in SerializedFields(p.Key.GetType())) f.SetValue(p.Value, CopyValue(f.GetValue(p.Key), map, 0));
				if (p.Key is Behaviour b) ((Behaviour)p.Value)._enabled = b._enabled;
			}
			if (root.IsLive) Engine.Activate(Engine.LiveSubtree(root));
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			var go = new GameObject(src.name) { _tag = src._tag, layer = src.layer, _activeSelf = src._activeSelf };
			Transform t = go._transform, st = src._transform;
			t._localPosition = st._localPosition; t._localRotation = st._localRotation; t._localScale = st._localScale;
			if (parent != null) { t._parent = parent; parent._children.Add(t); }
			map[src] = go; map[st] = t;
			foreach (var c in src._components)
			{
				if (c is Transform || c._destroyed) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(n);
				map[c] = n;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
			}
			foreach (var child in st._children) CloneTree(child._gameObject, t, map, pairs);
			return go;
		}

		static readonly Dictionary<Type, FieldInfo[]> _fields = new Dictionary<Type, FieldInfo[]>();

		// Fields Instantiate copies: Unity's serialization rules for scripts (public or [SerializeField], of a serializable
		// type), anything for FullInspector behaviours (their serializer handles interfaces etc.), all fields of engine components.
		internal static FieldInfo[] SerializedFields(Type type)
		{
			if (_fields.TryGetValue(type, out var found)) return found;
			var list = new List<FieldInfo>();
			for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component)
				&& t != typeof(Object) && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly, fullInspector = IsFullInspector(t);
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (engine) { list.Add(f); continue; }
					if (f.IsInitOnly || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
					if (fullInspector || IsSerializable(f.FieldType, true)) list.Add(f);
				}
			}
			return _fields[type] = list.ToArray();
		}

		static bool IsFullInspector(Type t)
		{
			for (; t != null; t = t.BaseType)
				if (t.Namespace == "FullInspector" && t.Name.StartsWith("BaseBehavior", StringComparison.Ordinal)) return true;
			return false;
		}

		static bool IsSerializable(Type t, bool collections)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (typeof(Delegate).IsAssignableFrom(t)) return false;
			if (collections && t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType(), false);
			if (collections && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0], false);
			return t.IsValueType && t.Assembly == typeof(Object).Assembly || IsUserSerializable(t);
		}

		static bool IsUserSerializable(Type t)
		{
			return (t.Attributes & TypeAttributes.Serializable) != 0 && !t.IsAbstract && !t.IsInterface && !t.IsArray
				&& t.Assembly != typeof(object).Assembly && !(t.Namespace ?? "").StartsWith("System", StringComparison.Ordinal);
		}

		// References into the cloned hierarchy go to the clones; collections and [Serializable] values are copied deeply.
		static object CopyValue(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null || v is string) return v;
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			var t = v.GetType();
			if (t.IsPrimitive || t.IsEnum) return v;
			if (v is Array a && a.Rank == 1)
			{
				var n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map, depth), i);
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var l = (IList)Activator.CreateInstance(t);
				foreach (var e in (IList)v) l.Add(CopyValue(e, map, depth));
				return l;
			}
			if (depth < 10 && IsUserSerializable(t))
			{
				object c = t.IsValueType ? RuntimeHelpers.GetObjectValue(v)
					: t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
						? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
				foreach (var f in SerializedFields(t)) f.SetValue(c, CopyValue(f.GetValue(v), map, depth + 1));
				return c;
			}
			return v;
		}
	}
}
