// Test helper: starts the app from the example's scene on fresh folders, and drives it with the user's commands.
using System;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using CelebrityFramework.BaseClasses;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class App : IDisposable
{
	public readonly string Root = Path.Combine(Path.GetTempPath(), "app-test-" + Guid.NewGuid().ToString("N"));
	public string Data { get { return Path.Combine(Root, "data"); } }
	public string Cloud { get { return Path.Combine(Root, "cloud"); } }

	// Writes a file under the test's folder, making its folders.
	public string Write(string relative, string text)
	{
		string path = Path.Combine(Root, relative);
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllText(path, text);
		return path;
	}

	// Ends the last app: the engine, the page history and the singletons' teardown flags start anew.
	public static void Reset()
	{
		Host.Reset();
		Host.Acceleration = Vector3.zero;
		PageHistoryManager.ClearHistory();
		foreach (Type t in typeof(PageManager).Assembly.GetTypes())
		{
			if (t.IsGenericTypeDefinition || t.BaseType == null || !t.BaseType.IsGenericType || t.BaseType.GetGenericTypeDefinition() != typeof(Singleton<>)) continue;
			t.BaseType.GetField("applicationIsQuitting", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
		}
	}

	// Starts the app as the example does; the feed and the preset photos are files the test wrote.
	public App Start(string feed = null, string presets = null)
	{
		Reset();
		Directory.CreateDirectory(Cloud);
		Scene.Build(Settings.From(new[] { "--data", Data, "--cloud", Cloud, "--feed", feed ?? "", "--presets", presets ?? Path.Combine(Root, "presets") }));
		Host.Run(1f, Player.Frame);
		return this;
	}

	// Runs the user's commands and returns what they printed, the engine's console output included.
	public string Do(params string[] lines)
	{
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try
		{
			foreach (string line in lines) Player.Execute(line, output);
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	public static T Get<T>(object target, string field)
	{
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			if (f != null) return (T)f.GetValue(target);
		}
		throw new MissingFieldException(field);
	}

	public void Dispose()
	{
		Reset();
		try { Directory.Delete(Root, true); } catch (IOException) { }
	}
}
