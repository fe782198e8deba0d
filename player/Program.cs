// The start program: does the host's part and no more. It builds what the scene would hold and the
// game finds by name, then reads commands from standard input, one a line (see README), and steps
// frames of 1/60 s. Everything the game and the stand-ins print goes to standard output.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

static class Program
{
	static int Main(string[] args)
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		var settings = new Dictionary<string, string>();
		foreach (string arg in args)
		{
			int eq = arg.IndexOf('=');
			if (eq < 0) { Console.Error.WriteLine("settings are NAME=VALUE: " + arg); return 2; }
			settings[arg.Substring(0, eq)] = arg.Substring(eq + 1);
		}
		Application.persistentDataPath = Take(settings, "save", "save");
		string[] screen = Take(settings, "screen", "960x640").Split('x');
		Screen.width = int.Parse(screen[0]);
		Screen.height = int.Parse(screen[1]);
		UnityEngine.Random.seed = int.Parse(Take(settings, "seed", "1"));
		Boot(settings);
		string line;
		while (!Application.quitting && (line = Console.ReadLine()) != null)
			if (!Run(line.Trim())) break;
		return 0;
	}

	static string Take(Dictionary<string, string> settings, string key, string otherwise)
	{
		string value = settings.TryGetValue(key, out var v) ? v : otherwise;
		settings.Remove(key);
		return value;
	}

	/// <summary>The scene's objects: BGM, SE and AppManager, whose inspector fields come from the settings.</summary>
	static void Boot(Dictionary<string, string> settings)
	{
		new GameObject("BGM").AddComponent<AudioSource>();
		new GameObject("SE").AddComponent<AudioSource>();
		var app = new GameObject("AppManager");
		app.SetActive(false);
		var manager = app.AddComponent<AppManager>();
		app.AddComponent<UserData>();
		app.AddComponent<SoundManager>().AUDIO_SE = Directory.GetFiles(Path.Combine(Resources.root, "Sound", "SE"))
			.Select(f => Path.GetFileNameWithoutExtension(f)).OrderBy(n => n)
			.Select(n => (AudioClip)Resources.Load("Sound/SE/" + n)).ToArray();
		app.AddComponent<ItemParam>();
		manager.phcr = app.AddComponent<PlayHavenContentRequester>();
		foreach (var s in settings)
		{
			var field = typeof(AppManager).GetField(s.Key);
			if (field == null) Console.WriteLine("no setting " + s.Key);
			else field.SetValue(manager, Convert.ChangeType(s.Value, field.FieldType, CultureInfo.InvariantCulture));
		}
		app.SetActive(true);
	}

	static bool Run(string line)
	{
		if (line == "") return true;
		Console.WriteLine("> " + line);
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (w[0])
		{
			case "wait":
				Frames((int)Math.Round(double.Parse(w[1]) * 60));
				break;
			case "tap":
				Tap(new Vector2(float.Parse(w[1]), float.Parse(w[2])));
				break;
			case "click":
				var target = GameObject.Find(w[1]);
				if (target == null) Console.WriteLine("no object " + w[1]);
				else Tap(Camera.WorldToScreen(target.transform.position));
				break;
			case "key":
				UnityEngine.Input.Hold((KeyCode)Enum.Parse(typeof(KeyCode), w[1]));
				Frames(1);
				break;
			case "send":
				Engine.HostInput = () =>
				{
					var receiver = GameObject.Find(w[1]);
					if (receiver == null) Console.WriteLine("no object " + w[1]);
					else receiver.SendMessage(w[2], w.Length > 3 ? w[3] : null);
				};
				Frames(1);
				break;
			case "show":
				Show();
				break;
			case "quit":
				return false;
			default:
				Console.WriteLine("unknown command " + w[0]);
				break;
		}
		return true;
	}

	static void Frames(int count)
	{
		for (int i = 0; i < count && !Application.quitting; i++) Engine.Step();
	}

	/// <summary>A finger goes down at a screen point: FingerGestures first, then NGUI's click.</summary>
	static void Tap(Vector2 at)
	{
		Engine.HostInput = () =>
		{
			FingerGestures.RaiseFingerDown(0, at);
			UICamera.Tap(at);
		};
		Frames(1);
	}

	/// <summary>Each active object that shows a sprite or takes clicks: path, screen position, sprite.</summary>
	static void Show()
	{
		foreach (var g in Engine.Objects.ToList())
		{
			var sprite = g.GetComponent<UISprite>();
			bool shown = sprite != null && sprite.enabled && sprite.alpha > 0;
			bool clicks = g.GetComponent<BoxCollider>() != null;
			if (!shown && !clicks) continue;
			string path = g.name;
			for (var t = g.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
			Vector2 at = Camera.WorldToScreen(g.transform.position);
			Console.WriteLine("  " + path + " " + Math.Round(at.x) + "," + Math.Round(at.y) + " " + (shown ? sprite.spriteName : "-") + (clicks ? " click" : ""));
		}
	}
}
