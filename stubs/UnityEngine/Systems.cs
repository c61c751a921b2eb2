// Stand-in for Unity's engine services the game calls: Time, Debug, Application, PlayerPrefs (kept in a file
// under persistentDataPath), Resources, Input (set by the host), Random, and the plain components (Camera,
// audio, Rigidbody, colliders, renderers). Unity is not on these machines.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float timeScale = 1f;

		internal static void Reset() { time = deltaTime = unscaledDeltaTime = 0f; timeScale = 1f; }
		internal static void Advance(float dt)
		{
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale; time += deltaTime;
		}
	}

	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Debug
	{
		public static void Log(object message) { Write(LogType.Log, message); }
		public static void LogError(object message) { Write(LogType.Error, message); }
		public static void LogException(Exception exception) { Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace); }

		static void Write(LogType type, object message, string stackTrace = "")
		{
			string text = message == null ? "Null" : message.ToString();
			Application.Report(text, stackTrace ?? "", type);
		}
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public static event LogCallback logMessageReceived;
		/// <summary>
		/// A fixed folder under the system temp path, unlike Unity, which uses a folder of its own
		/// for each application.
		/// </summary>
		public static string persistentDataPath { get; internal set; } = Path.Combine(Path.GetTempPath(), "game-data");
		public static int loadedLevel { get; internal set; } = -1;
		public static string loadedLevelName { get; internal set; } = "";

		internal static void Report(string text, string stackTrace, LogType type) { logMessageReceived?.Invoke(text, stackTrace, type); }

		/// <summary>
		/// Only logs the URL, unlike Unity, which opens it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
		public static void LoadLevel(string name) { World.RequestLevel(name); }
		public static void LoadLevel(int index) { World.RequestLevel(World.levels[index]); }
		public static AsyncOperation LoadLevelAsync(string name) { return World.RequestLevel(name); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> values = new Dictionary<string, JsonElement>();
		static bool dirty;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		internal static void Reload()
		{
			dirty = false;
			values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)) : new Dictionary<string, JsonElement>();
		}

		static void Set(string key, object value) { values[key] = JsonSerializer.SerializeToElement(value); dirty = true; }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		/// <summary>
		/// Any stored number is returned, so a value saved with SetFloat comes back truncated.
		/// Unity keeps the types apart and gives the default for a key stored as a float.
		/// </summary>
		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number ? (int)e.GetDouble() : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { return values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number ? (float)e.GetDouble() : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue; }
		public static void DeleteKey(string key) { dirty |= values.Remove(key); }
		public static void Save() { dirty = true; Flush(); }

		internal static void Flush()
		{
			if (!dirty) return;
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
			dirty = false;
		}
	}

	public static class Resources
	{
		static readonly Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>();

		/// <summary>The prefab Resources/path.json, or null when there is none.</summary>
		public static Object Load(string path)
		{
			if (loaded.TryGetValue(path, out GameObject prefab)) return prefab;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
			if (!File.Exists(file)) return null;
			return loaded[path] = Prefabs.LoadPrefab(File.ReadAllText(file), Path.GetFileName(path));
		}

		/// <summary>
		/// Does nothing and returns nothing, unlike Unity, which unloads the assets and returns an
		/// AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

	public struct Touch
	{
		public Vector2 position;
	}

	/// <summary>Input as the host (the example or a test) sets it.</summary>
	public static class Input
	{
		public static List<Vector2> touches = new List<Vector2>();
		public static bool[] mouseButtons = new bool[3];
		public static Vector3 acceleration;
		public static DeviceOrientation deviceOrientation = DeviceOrientation.LandscapeLeft;

		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return new Touch { position = touches[index] }; }
		public static bool GetMouseButton(int button) { return mouseButtons[button]; }

		internal static void Reset()
		{
			touches.Clear(); mouseButtons = new bool[3];
			acceleration = Vector3.zero; deviceOrientation = DeviceOrientation.LandscapeLeft;
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public int pixelWidth = 1280;
		public int pixelHeight = 720;

		public static Camera main { get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.isActiveAndEnabled && c.CompareTag("MainCamera")); } }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool mute, loop;
		public bool isPlaying { get; private set; }

		/// <summary>
		/// No sound is played. isPlaying stays true until Stop, unlike Unity, where it turns false
		/// when a clip that does not loop ends.
		/// </summary>
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		/// <summary>
		/// Ignores the clip, unlike Unity, which plays it once.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { }
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class Rigidbody : Component
	{
		public float mass = 1f;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
}
