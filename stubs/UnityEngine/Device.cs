// Stand-in for Unity 4's UnityEngine: the device side (Time, Debug, Application, Screen, Input, Handheld, Camera).
using System;

namespace UnityEngine
{
	// Simulated: the host's frames are the clock.
	public static class Time
	{
		public static float deltaTime => Engine.DeltaTime;
		public static float unscaledDeltaTime => Engine.UnscaledDelta;
		public static int frameCount => Engine.Frame;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message ?? "Null");
		public static void LogWarning(object message) => Console.WriteLine("[warn] " + (message ?? "Null"));
		public static void LogError(object message) => Console.WriteLine("[error] " + (message ?? "Null"));
		public static void LogException(Exception exception) => Console.WriteLine("[error] " + exception);
	}

	public static class Application
	{
		public static string persistentDataPath => Host.PersistentDataPath;
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static void OpenURL(string url) => Host.Device("OpenURL " + url);
	}

	// Settable by the host (720x1280 by default).
	public static class Screen
	{
		public static int width { get; set; } = 720;
		public static int height { get; set; } = 1280;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
	}

	public static class SystemInfo
	{
		public static bool supportsAccelerometer => true;
	}

	public static class Handheld
	{
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
		{
			Host.Device("PlayFullScreenMovie " + path);
			return true;
		}
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	// Touches and acceleration come from the host (Host.SetTouches, Host.Acceleration).
	public static class Input
	{
		internal static Touch[] _touches = new Touch[0];
		internal static Vector3 _mousePosition;
		public static int touchCount => _touches.Length;
		// Lenient where Unity throws: a missing touch reads as an ended one at the last touch position.
		public static Touch GetTouch(int index) => index >= 0 && index < _touches.Length ? _touches[index]
			: new Touch { fingerId = index, position = _mousePosition, phase = TouchPhase.Ended };
		public static Vector3 acceleration => Host.Acceleration;
	}

	// No rendering: 1 world unit = 1 screen pixel and world (0,0) is the screen centre, whatever the camera's transform.
	public class Camera : Behaviour
	{
		// The enabled camera tagged "MainCamera", else (leniently) the first enabled camera of the scene.
		public static Camera main
		{
			get
			{
				Camera any = null;
				foreach (var c in FindObjectsOfType<Camera>())
				{
					if (!c.enabled) continue;
					if (c.CompareTag("MainCamera")) return c;
					if (any == null) any = c;
				}
				return any;
			}
		}
		public Vector3 WorldToScreenPoint(Vector3 p) => new Vector3(p.x + Screen.width / 2f, p.y + Screen.height / 2f, p.z);
		public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3(p.x - Screen.width / 2f, p.y - Screen.height / 2f, p.z);
	}
}
