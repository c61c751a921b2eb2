// The start: does the engine's part for the game's scripts. It loads MenusScene, runs frames, and turns each
// typed line into a tap, then prints the game state, the open screens, every visible label and the log.
//   Component.Method [arg]   sends Method to the active object holding that component (a button's handler)
//   NAME                     sends OnClick to the active object of that name (a level button: 1..18)
//   wait SECONDS             runs the frames of that many seconds
//   tilt X | wheel DEGREES   tilts the device / turns the HUD's steering wheel (the host's input)
//   quit
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

static class Program
{
	static readonly List<string> log = new List<string>();

	static void Main()
	{
		string data = Environment.GetEnvironmentVariable("GAME_DATA_PATH") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "derby-game");
		Application.logMessageReceived += (text, stack, type) => log.Add(type == LogType.Log ? text : type + ": " + text + (type == LogType.Exception ? " " + stack.Trim().Split('\n')[0] : ""));
		Host.Reset(data);
		Host.LoadScene("MenusScene");
		Host.Run(0.5f);
		Print();
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			Do(line.Split(' ', 2));
			Host.Run(0.2f);
			Print();
		}
	}

	static void Do(string[] words)
	{
		string arg = words.Length > 1 ? words[1].Trim() : null;
		if (words[0] == "wait") { Host.Run(float.Parse(arg)); return; }
		if (words[0] == "tilt") { Input.acceleration = new Vector3(float.Parse(arg), 0f, 0f); return; }
		if (words[0] == "wheel") { UnityEngine.Object.FindObjectOfType<SteeringWheel>().angle = float.Parse(arg); return; }
		string[] target = words[0].Split('.');
		GameObject holder = target.Length == 2
			? UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.GetType().Name == target[0]).Select(b => b.gameObject).FirstOrDefault()
			: GameObject.Find(words[0]);
		if (holder == null) { Console.WriteLine("  (nothing active answers to " + words[0] + ")"); return; }
		Host.Send(holder, target.Length == 2 ? target[1] : "OnClick", Argument(arg));
	}

	static object Argument(string arg)
	{
		if (arg == null) return null;
		if (bool.TryParse(arg, out bool b)) return b;
		if (int.TryParse(arg, out int i)) return i;
		if (float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float f)) return f;
		return arg;
	}

	static void Print()
	{
		Console.WriteLine("  state: " + GameManager.Instance.GetCurrentGameState() + " (previous " + GameManager.Instance.GetPreviousGameState() + "), scene " + Application.loadedLevelName + ", coins " + UserPrefs.totalCoins);
		Console.WriteLine("  screens: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<GameObject>().Where(g => g.transform.parent == null).Select(g => g.name)));
		foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>().Where(l => l.enabled && !string.IsNullOrEmpty(l.text)))
			Console.WriteLine("  [" + label.name + "] " + label.text);
		foreach (string entry in log) Console.WriteLine("  log: " + entry);
		log.Clear();
	}
}
