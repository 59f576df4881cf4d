// Stand-in for the App42 cloud's storage: a folder on this machine (App42API.CloudFolder, else env var APP42_CLOUD_DIR).
// Layout under that folder:
//   gallery/<owner>/<album>/<photo>.<jpg|jpeg|png>   an album per folder; photo name = file name without extension, url = file://<full path>
//   upload/<file name with extension>                 name = without extension, type from the extension, url = file://<full path>
//   <any of the above>.txt                            optional description of that album, photo or file (e.g. upload/clip.mp4.txt)
//   push/<user>/devices                               one "<token> <device type>" line per stored device
//   push/<user>/messages                              every message sent to that user, one per line, appended
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace com.shephertz.app42.paas.sdk.csharp
{
	internal static class Cloud
	{
		// Path of parts under the cloud folder; fails when the cloud folder is missing or a part is not a plain name.
		internal static string Path(params string[] parts)
		{
			string root = App42API.CloudFolder;
			if (string.IsNullOrEmpty(root) || !Directory.Exists(root))
				throw new App42NotFoundException("The cloud folder '" + root + "' does not exist (set APP42_CLOUD_DIR).", 1404);
			foreach (string p in parts)
				if (string.IsNullOrWhiteSpace(p) || p == "." || p == ".." || p.IndexOfAny(new[] { '/', '\\' }) >= 0)
					throw new App42Exception("Invalid name '" + p + "'.", 400, 1400);
			return System.IO.Path.Combine(root, System.IO.Path.Combine(parts));
		}

		internal static string Url(string file) { return "file://" + System.IO.Path.GetFullPath(file); }
		internal static string Description(string path) { return File.Exists(path + ".txt") ? File.ReadAllText(path + ".txt").Trim() : ""; }

		// Runs one request; its answer reaches OnSuccess, or OnException on a failure, on a later frame, as a network answer would.
		internal static void Request(string what, App42CallBack callBack, Func<object> run)
		{
			object result = null;
			App42Exception error = null;
			try { result = run(); }
			catch (Exception e) when (e is App42Exception || e is IOException || e is UnauthorizedAccessException) {
				error = e as App42Exception ?? new App42Exception(e.Message, 500, 1500);
			}
			if (App42Log.debug) Debug.Log("[App42] " + what + " -> " + (error != null ? error.ToString() : "OK"));
			if (callBack == null) return;
			if (error != null) Answers.Queue(() => callBack.OnException(error));
			else Answers.Queue(() => callBack.OnSuccess(result));
		}
	}

	// Hands the answers to the app on the frame after their request.
	internal class Answers : MonoBehaviour
	{
		static Answers _instance;
		readonly List<KeyValuePair<int, Action>> _pending = new List<KeyValuePair<int, Action>>();

		internal static void Queue(Action answer)
		{
			if (_instance == null) {
				GameObject go = new GameObject("App42Answers");
				DontDestroyOnLoad(go);
				_instance = go.AddComponent<Answers>();
			}
			_instance._pending.Add(new KeyValuePair<int, Action>(Time.frameCount, answer));
		}

		void Update()
		{
			List<KeyValuePair<int, Action>> due = _pending.FindAll(p => p.Key < Time.frameCount);
			_pending.RemoveAll(p => p.Key < Time.frameCount);
			foreach (KeyValuePair<int, Action> p in due) p.Value();
		}
	}
}
