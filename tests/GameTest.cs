using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty world with PlayerPrefs in a fresh folder, then loads MenusScene as the program does.</summary>
public abstract class GameTest : IDisposable
{
	protected readonly List<string> log = new List<string>();
	readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Application.logMessageReceived += Record;
		Advertisement.resultForTests = ShowResult.Finished;
		InAppBilling.ResetForTest();
		Launch();
	}

	void Record(string text, string stack, LogType type) { log.Add(type + ": " + text); }

	public void Dispose()
	{
		Application.logMessageReceived -= Record;
		if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
	}

	/// <summary>A start of the program: the world emptied, PlayerPrefs read back from the same folder, MenusScene loaded.</summary>
	protected void Launch()
	{
		Host.Reset(dataPath);
		Host.LoadScene("MenusScene");
		Host.Run(0.2f);
	}

	protected static GameManager.GameState State { get { return GameManager.Instance.GetCurrentGameState(); } }

	protected static T Open<T>() where T : Component { return UnityEngine.Object.FindObjectOfType<T>(); }

	/// <summary>Taps a button: sends its handler to the active object holding T, then runs a few frames.</summary>
	protected static void Tap<T>(string method, object arg = null) where T : Component
	{
		T holder = Open<T>();
		Assert.True(holder != null, typeof(T).Name + " is not open");
		Host.Send(holder.gameObject, method, arg);
		Host.Run(0.2f);
	}

	/// <summary>Taps the active object of that name (NGUI's OnClick), then runs a few frames.</summary>
	protected static void Click(string name)
	{
		Host.Send(GameObject.Find(name), "OnClick");
		Host.Run(0.2f);
	}

	protected static string Label(string name)
	{
		return UnityEngine.Object.FindObjectsOfType<UILabel>().Where(l => l.name == name).Select(l => l.text).FirstOrDefault();
	}

	protected void NoErrors()
	{
		Assert.DoesNotContain(log, l => l.StartsWith("Exception"));
	}
}
