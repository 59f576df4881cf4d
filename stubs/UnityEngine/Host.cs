// Stand-in for Unity 4's UnityEngine: Host, the host program's side of the engine (not Unity API).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Host
	{
		static string _persistentDataPath;

		// What the device was asked to do ("OpenURL <url>", "AudioSource.Play <clip>", "Android <class>.<method>(<args>)"...).
		public static List<string> DeviceLog { get; } = new List<string>();
		public static Vector3 Acceleration { get; set; }

		// Application.persistentDataPath: UNITY_PERSISTENT_DATA_PATH, else a folder under the temp dir; created on use and,
		// as in Unity, always a full path.
		public static string PersistentDataPath
		{
			get
			{
				if (string.IsNullOrEmpty(_persistentDataPath))
				{
					var env = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
					_persistentDataPath = string.IsNullOrEmpty(env) ? Path.Combine(Path.GetTempPath(), "unity-persistent-data") : env;
				}
				Directory.CreateDirectory(_persistentDataPath);
				return Path.GetFullPath(_persistentDataPath);
			}
			set { _persistentDataPath = value; }
		}

		// One frame: time; pending Starts; Update; due Invokes; due coroutines; LateUpdate; end-of-frame coroutines;
		// deferred Destroys; WWW transfer (an http request in flight is waited for here, so results do not depend on latency).
		public static void Step(float dt = 1f / 30f) { Engine.Step(dt); }

		public static void Run(float seconds, float dt = 1f / 30f)
		{
			int n = Math.Max(1, (int)Math.Ceiling(seconds / dt - 1e-3));
			for (int i = 0; i < n; i++) Engine.Step(dt);
		}

		// A prefab asset: it and everything parented under it get no messages and are invisible to Find*.
		public static GameObject CreatePrefab(string name)
		{
			var go = new GameObject(name);
			go._isAsset = true;
			return go;
		}

		// Resources.LoadAll(folder) returns the asset; a root GameObject added here becomes an asset (a prefab).
		public static void AddResource(string path, Object asset)
		{
			path = Resources.Normalize(path);
			if (asset is GameObject g && g._transform._parent == null && !g._isAsset)
			{
				bool wasLive = g.IsLive;
				var before = wasLive ? Engine.LiveSubtree(g) : null;
				g._isAsset = true;
				Engine.HierarchyChanged(g, wasLive, before);
			}
			Resources._assets.RemoveAll(a => a.Key == path);
			Resources._assets.Add(new KeyValuePair<string, Object>(path, asset));
		}

		// The touches stay as set until the next call; SetTouches() clears them.
		public static void SetTouches(params Touch[] touches)
		{
			Input._touches = touches ?? new Touch[0];
			if (Input._touches.Length > 0) Input._mousePosition = Input._touches[0].position;
		}

		public static void Device(string entry)
		{
			DeviceLog.Add(entry);
			Console.WriteLine("[device] " + entry);
		}

		// Destroys every scene object (OnDisable/OnDestroy run as at the app's end), then clears the engine's state.
		public static void Reset()
		{
			for (int pass = 0; pass < 3; pass++)
			{
				var roots = Engine.Objects.FindAll(g => g._transform._parent == null && !g._isAsset && !g._destroyed);
				if (roots.Count == 0) break;
				foreach (var g in roots) Engine.DestroyNow(g);
			}
			Engine.Clear();
			Resources._assets.Clear();
			Input._touches = new Touch[0];
			Input._mousePosition = Vector3.zero;
			Acceleration = Vector3.zero;
			DeviceLog.Clear();
			Screen.width = 720;
			Screen.height = 1280;
			Screen.orientation = ScreenOrientation.Portrait;
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		}
	}
}
