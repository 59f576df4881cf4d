// Stand-in for Unity 4's UnityEngine: Transform (the hierarchy and its TRS math).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Vector3 _localPosition, _localScale = Vector3.one;
		internal Quaternion _localRotation = Quaternion.identity;
		internal Transform _parent;
		internal readonly List<Transform> _children = new List<Transform>();

		internal Transform() { }

		public Vector3 localPosition { get => _localPosition; set => _localPosition = value; }
		public Quaternion localRotation { get => _localRotation; set => _localRotation = value; }
		public Vector3 localScale { get => _localScale; set => _localScale = value; }
		public Vector3 position
		{
			get => _parent == null ? _localPosition : _parent.TransformPoint(_localPosition);
			set => _localPosition = _parent == null ? value : _parent.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => _parent == null ? _localRotation : _parent.rotation * _localRotation;
			set => _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
		}
		public Vector3 lossyScale => _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale);

		public Vector3 TransformPoint(Vector3 p)
		{
			var v = _localPosition + _localRotation * Vector3.Scale(_localScale, p);
			return _parent == null ? v : _parent.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (_parent != null) p = _parent.InverseTransformPoint(p);
			return Div(Quaternion.Inverse(_localRotation) * (p - _localPosition), _localScale);
		}
		static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);

		// Unity 4: assigning parent keeps the world position, rotation and scale; SetParent(p, false) keeps the local ones.
		public Transform parent { get => _parent; set => SetParent(value, true); }
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (!Alive(parent)) parent = null;
			if (ReferenceEquals(parent, _parent)) return;
			if (parent != null && parent.IsChildOf(this)) { Debug.LogError("Cannot make '" + name + "' a child of itself or of its own child"); return; }
			var go = _gameObject;
			bool wasLive = go.IsLive;
			var before = wasLive ? Engine.LiveSubtree(go) : null;
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			_parent?._children.Remove(this);
			_parent = parent;
			parent?._children.Add(this);
			if (worldPositionStays)
			{
				position = wp;
				rotation = wr;
				_localScale = parent == null ? ws : Div(ws, parent.lossyScale);
			}
			Engine.HierarchyChanged(go, wasLive, before);
		}

		public Transform root { get { var t = this; while (t._parent != null) t = t._parent; return t; } }
		public int childCount => _children.Count;
		public Transform GetChild(int index) => index >= 0 && index < _children.Count ? _children[index] : throw new UnityException("Transform child out of bounds");
		// A path of child names separated by '/'; inactive children are found too.
		public Transform Find(string name)
		{
			var t = this;
			foreach (var part in name.Split('/'))
				if ((t = t._children.Find(c => c._gameObject._name == part)) == null) return null;
			return t;
		}
		public Transform FindChild(string name) => Find(name);
		public bool IsChildOf(Transform parent)
		{
			for (var t = this; t != null; t = t._parent) if (ReferenceEquals(t, parent)) return true;
			return false;
		}
		// Over a snapshot, so children may be re-parented while iterating.
		public IEnumerator GetEnumerator() => _children.ToArray().GetEnumerator();
	}
}
