// Example host, the player: runs the engine loop and reads the user's input, one line a command, from standard input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using CelebrityFramework.BaseClasses;
using Object = UnityEngine.Object;

public static class Player
{
	public const float Frame = 1f / 30f;

	public const string Help = @"commands:
  tap <object>             a tap on an object (by name or path, e.g. localVideo1/Button)
  doubletap <object>       a double tap
  pinch open|close [n]     two fingers moving apart or together for n frames (default 10)
  drag <dx> <dy> [n]       one finger moving by dx,dy pixels over n frames (default 10)
  tilt <x>                 hold the phone tilted: acceleration x (0 = flat)
  type <object> = <text>   type text into a label
  wait <seconds>           let time pass
  show                     print what is on screen
  # ...                    a comment";

	static int Main(string[] args)
	{
		if (args.Contains("--help"))
		{
			Console.WriteLine("Example [--data DIR] [--cloud DIR] [--feed URL|FILE] [--presets DIR] [--ad-unit ID] < commands\n" + Help);
			return 0;
		}
		Scene.Build(Settings.From(args));
		Host.Run(1f, Frame);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (!Console.IsInputRedirected) Console.Write("> ");
			else if (line.Trim().Length > 0) Console.WriteLine("> " + line);
			try
			{
				Execute(line, Console.Out);
			}
			catch (Exception e)
			{
				Console.WriteLine("[error] " + e.GetType().Name + ": " + e.Message);
			}
		}
		return 0;
	}

	// Finds an active object whose path ends with the given name or path.
	public static GameObject Find(string path)
	{
		string[] parts = path.Trim().Split('/');
		foreach (Transform t in Object.FindObjectsOfType<Transform>().OrderBy(t => t.GetInstanceID()))
		{
			Transform at = t;
			int i = parts.Length - 1;
			while (at != null && i >= 0 && at.name.Trim() == parts[i].Trim()) { at = at.parent; i--; }
			if (i < 0) return t.gameObject;
		}
		throw new ArgumentException("no active object named " + path);
	}

	static Touch Finger(int id, Vector2 position, Vector2 delta, TouchPhase phase, int taps = 1)
	{
		Touch touch = new Touch();
		touch.fingerId = id;
		touch.position = position;
		touch.deltaPosition = delta;
		touch.phase = phase;
		touch.tapCount = taps;
		touch.deltaTime = Frame;
		return touch;
	}

	public static void Execute(string line, TextWriter o)
	{
		line = line.Trim();
		if (line.Length == 0 || line.StartsWith("#")) return;
		int space = line.IndexOf(' ');
		string command = space < 0 ? line : line.Substring(0, space);
		string rest = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
		string[] words = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		Vector2 centre = new Vector2(Screen.width / 2, Screen.height / 2);
		switch (command)
		{
			case "tap":
			case "doubletap":
				GameObject target = Find(rest);
				int taps = command == "tap" ? 1 : 2;
				Vector2 at = Camera.main.WorldToScreenPoint(target.transform.position);
				UICamera.Tap(target, taps);
				Host.SetTouches(Finger(0, at, Vector2.zero, TouchPhase.Began, taps));
				Host.Step(Frame);
				Host.SetTouches(Finger(0, at, Vector2.zero, TouchPhase.Ended, taps));
				Host.Step(Frame);
				Host.SetTouches();
				Host.Run(0.1f, Frame);
				break;
			case "pinch":
				int pinchFrames = words.Length > 1 ? int.Parse(words[1]) : 10;
				float step = words[0] == "open" ? 10 : -10;
				for (int i = 0; i <= pinchFrames + 1; i++)
				{
					TouchPhase phase = i == 0 ? TouchPhase.Began : i > pinchFrames ? TouchPhase.Ended : TouchPhase.Moved;
					float spread = 250 + step * Math.Min(i, Math.Min(pinchFrames, 20));
					Vector2 delta = new Vector2(phase == TouchPhase.Moved ? step : 0, 0);
					Host.SetTouches(Finger(0, centre - new Vector2(spread, 0), -delta, phase), Finger(1, centre + new Vector2(spread, 0), delta, phase));
					Host.Step(Frame);
				}
				Host.SetTouches();
				Host.Run(0.5f, Frame);
				break;
			case "drag":
				Vector2 move = new Vector2(float.Parse(words[0]), float.Parse(words[1]));
				int dragFrames = words.Length > 2 ? int.Parse(words[2]) : 10;
				for (int i = 0; i <= dragFrames + 1; i++)
				{
					TouchPhase phase = i == 0 ? TouchPhase.Began : i > dragFrames ? TouchPhase.Ended : TouchPhase.Moved;
					Vector2 delta = phase == TouchPhase.Moved ? move / dragFrames : Vector2.zero;
					Host.SetTouches(Finger(0, centre + move * (Math.Min(i, dragFrames) / (float)dragFrames), delta, phase));
					Host.Step(Frame);
				}
				Host.SetTouches();
				Host.Run(0.5f, Frame);
				break;
			case "tilt":
				Host.Acceleration = new Vector3(float.Parse(words[0]), 0, 0);
				Host.Run(0.1f, Frame);
				break;
			case "type":
				int equals = rest.IndexOf('=');
				Find(rest.Substring(0, equals)).GetComponent<UILabel>().text = rest.Substring(equals + 1).Trim();
				break;
			case "wait":
				Host.Run(float.Parse(words[0]), Frame);
				break;
			case "show":
				Show(o);
				break;
			case "help":
				o.WriteLine(Help);
				break;
			default:
				o.WriteLine("unknown command: " + command + " (try help)");
				break;
		}
	}

	static string PathOf(Transform t)
	{
		return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
	}

	// What a renderer would draw: the active widgets, with the alpha they end up with.
	public static void Show(TextWriter o)
	{
		GameObject page = PageHistoryManager.GetCurrentPage();
		UICamera input = Object.FindObjectOfType<UICamera>();
		o.WriteLine("page: " + (page != null ? page.name : "none") + "   input: " + (input != null && input.enabled ? "on" : "off"));
		if (PageManager.Instance.CheckIfAnyPageWithWebViewIsActive())
		{
			foreach (UniWebView view in Object.FindObjectsOfType<UniWebView>())
				o.WriteLine("web view " + view.name + ": insets top " + view.insets.top + " bottom " + view.insets.bottom + " left " + view.insets.left + " right " + view.insets.right);
		}
		List<string> lines = new List<string>();
		foreach (UIScrollBar bar in Object.FindObjectsOfType<UIScrollBar>())
			lines.Add(PathOf(bar.transform) + " scroll bar value " + bar.value.ToString("0.##"));
		foreach (UIWidget w in Object.FindObjectsOfType<UIWidget>())
		{
			float alpha = 1;
			for (Transform t = w.transform; t != null; t = t.parent)
				foreach (UIRect rect in t.GetComponents<UIRect>()) alpha *= rect.alpha;
			string what = w is UILabel ? " \"" + ((UILabel)w).text + "\"" : w is UISprite ? " sprite " + ((UISprite)w).spriteName
				: w is UITexture && ((UITexture)w).mainTexture != null ? " texture " + ((UITexture)w).mainTexture.name : string.Empty;
			if (w.color.r != 1 || w.color.g != 1 || w.color.b != 1) what += string.Format(" colour {0:0.##},{1:0.##},{2:0.##}", w.color.r, w.color.g, w.color.b);
			LoadWebPage link = w.GetComponent<LoadWebPage>();
			if (link != null) what += " link " + link._targetPage;
			Vector3 p = w.transform.localPosition;
			Vector3 s = w.transform.localScale;
			string scale = s.x == s.y ? s.x.ToString("0.##") : s.x.ToString("0.##") + "," + s.y.ToString("0.##");
			lines.Add(PathOf(w.transform) + what + string.Format(" alpha {0:0.##} at ({1:0},{2:0}) scale ", alpha, p.x + 0f, p.y + 0f) + scale);
		}
		lines.Sort(StringComparer.Ordinal);
		foreach (string l in lines) o.WriteLine("  " + l);
	}
}
