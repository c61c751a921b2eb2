// Stand-in for the Unity engine's player loop: the world of live objects, messages by reflection, coroutines,
// Invoke, timed Destroy, scene loading, and the frame driver (Host) that the example and the tests use in
// place of the engine's own main loop. Unity is not on these machines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object waitFor;
		internal int resumeFrame;
		internal bool stopped, done;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
	}

	/// <summary>The stand-in's own frame driver: what the engine's main loop does, run by the example or a test.</summary>
	public static class Host
	{
		public const float FrameTime = 1f / 30f;

		/// <summary>Empties the world (no messages), resets time, input and sound, and keeps PlayerPrefs in the given folder.</summary>
		public static void Reset(string persistentDataPath)
		{
			World.Clear();
			Application.persistentDataPath = persistentDataPath;
			PlayerPrefs.Reload();
		}

		public static void LoadScene(string name) { Application.LoadLevel(name); Frame(); }

		public static void Run(float seconds)
		{
			for (int i = 0, n = (int)Math.Ceiling(seconds / FrameTime - 0.001f); i < n; i++) Frame();
		}

		public static void Frame() { World.Frame(); }

		/// <summary>A tap: NGUI hands it to the button during a frame's Update, and that frame then ends (Destroy, scene load).</summary>
		public static void Send(GameObject target, string methodName, object value = null)
		{
			target.SendMessage(methodName, value);
			World.EndOfFrame();
		}
	}

	internal static class World
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
		static readonly List<(Object target, float at)> destroys = new List<(Object, float)>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		internal static readonly List<string> levels = new List<string>();
		static string pendingLevel;
		static AsyncOperation pendingOperation;
		internal static int frame;

		internal static void Clear()
		{
			foreach (GameObject g in objects) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
			objects.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear(); levels.Clear();
			pendingLevel = null; pendingOperation = null; frame = 0;
			Application.loadedLevel = -1;
			Time.Reset();
			Input.Reset();
			AudioListener.volume = 1f;
		}

		internal static void Register(GameObject g) { if (!g.live) { g.live = true; objects.Add(g); } }

		internal static IEnumerable<GameObject> Active() { return objects.Where(g => g.activeInHierarchy).ToList(); }

		internal static IEnumerable<GameObject> Tree(GameObject root)
		{
			yield return root;
			foreach (GameObject child in root.children.ToList())
				foreach (GameObject g in Tree(child)) yield return g;
		}

		internal static GameObject Root(GameObject g) { while (g.parentObject != null) g = g.parentObject; return g; }

		/// <summary>Sends Awake, OnEnable and OnDisable as objects and behaviours in the hierarchy become active or inactive.</summary>
		internal static void Refresh(GameObject root)
		{
			foreach (GameObject g in Tree(root).ToList())
			{
				if (!g.live || g.destroyed) continue;
				bool active = g.activeInHierarchy;
				foreach (Component c in g.components.ToList())
				{
					if (c.destroyed) continue;
					if (active && !c.awoken) { c.awoken = true; Message(c, "Awake"); }
					bool run = active && c.IsEnabled && !c.destroyed;
					if (run && !c.running) { c.running = true; Message(c, "OnEnable"); }
					else if (!run && c.running)
					{
						c.running = false;
						Message(c, "OnDisable");
						if (!active) coroutines.RemoveAll(r => r.owner == c);
					}
				}
			}
		}

		internal static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			var key = (type, name, parameters);
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
			return methods[key] = found;
		}

		static void Message(Component c, string name) { if (c is MonoBehaviour mb) Call(mb, name, null, false); }

		/// <summary>Calls a method by name, as Unity's messages do; an exception is logged, not thrown.</summary>
		internal static bool Call(MonoBehaviour mb, string name, object arg, bool allowArgument)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, 0);
			object[] args = null;
			if (m == null && allowArgument && (m = FindMethod(mb.GetType(), name, 1)) != null)
			{
				ParameterInfo p = m.GetParameters()[0];
				if (arg is IConvertible && !p.ParameterType.IsInstanceOfType(arg)) arg = Convert.ChangeType(arg, p.ParameterType);
				args = new[] { arg ?? (p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null) };
			}
			if (m == null) return false;
			try { m.Invoke(mb, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			catch (Exception e) { Debug.LogException(e); }
			return true;
		}

		static List<MonoBehaviour> Running()
		{
			return objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.running && !b.destroyed).ToList();
		}

		internal static void Frame()
		{
			frame++;
			Time.Advance(Host.FrameTime);
			for (int pass = 0; pass < 10; pass++)
			{
				List<MonoBehaviour> fresh = Running().Where(b => !b.started).ToList();
				if (fresh.Count == 0) break;
				foreach (MonoBehaviour b in fresh) if (b.running && !b.started) { b.started = true; Call(b, "Start", null, false); }
			}
			// FixedUpdate runs once per frame in this stub, after the 1/30 s step, and not at all
			// while timeScale is 0, unlike Unity, which runs it zero or more times per frame at
			// its own fixed timestep.
			if (Time.timeScale > 0f) foreach (MonoBehaviour b in Running()) if (b.started && b.running) Call(b, "FixedUpdate", null, false);
			foreach (MonoBehaviour b in Running()) if (b.started && b.running) Call(b, "Update", null, false);
			RunInvokes();
			RunCoroutines();
			foreach (MonoBehaviour b in Running()) if (b.started && b.running) Call(b, "LateUpdate", null, false);
			EndOfFrame();
		}

		static void RunInvokes()
		{
			foreach (var inv in invokes.Where(i => i.at <= Time.time).ToList())
			{
				invokes.Remove(inv);
				if (inv.owner == null) continue;
				if (!Call(inv.owner, inv.method, null, false)) Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
			}
		}

		internal static void Invoke(MonoBehaviour owner, string method, float time) { invokes.Add((owner, method, Time.time + time)); }

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static bool Waiting(Coroutine c)
		{
			switch (c.waitFor)
			{
				case float until: return Time.time < until;
				case AsyncOperation op: return !op.isDone;
				default: return frame < c.resumeFrame;
			}
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToList())
				if (!c.stopped && !c.done && c.owner != null && !Waiting(c)) Step(c);
			coroutines.RemoveAll(c => c.stopped || c.done || c.owner == null);
		}

		static void Step(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (!more) { c.done = true; return; }
			object y = c.routine.Current;
			c.waitFor = null;
			// Only WaitForSeconds and AsyncOperation are actually waited on in this stub. Any
			// other yielded value resumes on the next frame, including a nested Coroutine, whereas
			// Unity waits for a yielded Coroutine to finish.
			c.resumeFrame = frame + 1;
			if (y is WaitForSeconds w) c.waitFor = Time.time + w.seconds;
			else if (y is AsyncOperation) c.waitFor = y;
		}

		internal static void Destroy(Object target, float t)
		{
			if (target == null) return;
			if (target is Transform) { Debug.LogError("Can't destroy Transform component of '" + target.name + "'."); return; }
			destroys.Add((target, Time.time + t));
		}

		internal static void EndOfFrame()
		{
			foreach (var d in destroys.Where(d => d.at <= Time.time).ToList())
			{
				destroys.Remove(d);
				DestroyNow(d.target);
			}
			if (pendingLevel != null) LoadNow();
			PlayerPrefs.Flush();
		}

		internal static void DestroyNow(Object target)
		{
			if (target == null) return;
			if (target is Component comp)
			{
				if (comp.running) { comp.running = false; Message(comp, "OnDisable"); }
				if (comp.awoken) Message(comp, "OnDestroy");
				comp.destroyed = true;
				comp.gameObject.components.Remove(comp);
				return;
			}
			GameObject root = (GameObject)target;
			List<GameObject> tree = Tree(root).ToList();
			foreach (GameObject g in tree)
				foreach (Component c in g.components.ToList())
					if (c.running) { c.running = false; Message(c, "OnDisable"); }
			foreach (GameObject g in tree)
				foreach (Component c in g.components.ToList())
				{
					if (c.awoken) Message(c, "OnDestroy");
					c.destroyed = true;
				}
			foreach (GameObject g in tree) { g.destroyed = true; objects.Remove(g); }
			if (root.parentObject != null) root.parentObject.children.Remove(root);
			coroutines.RemoveAll(c => c.owner == null);
		}

		internal static Object Instantiate(Object original, Vector3? position = null, Quaternion? rotation = null)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			// This stub can only clone objects built from a prefab description and throws
			// NotSupportedException for anything else, unlike Unity's Instantiate, which also
			// copies any scene object or component.
			if (source.prefabNode == null) throw new NotSupportedException("The stand-in engine instantiates prefabs from Resources only.");
			GameObject copy = Prefabs.Build(source.prefabNode, source.name + "(Clone)", null);
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			Prefabs.Activate(copy);
			if (original is GameObject) return copy;
			return copy.GetComponent(original.GetType());
		}

		internal static AsyncOperation RequestLevel(string name)
		{
			pendingLevel = name;
			return pendingOperation = new AsyncOperation();
		}

		/// <summary>Every object not kept by DontDestroyOnLoad is destroyed, then the scene's roots are built from Scenes/name.json.</summary>
		static void LoadNow()
		{
			string name = pendingLevel;
			AsyncOperation op = pendingOperation;
			pendingLevel = null; pendingOperation = null;
			string path = Path.Combine(AppContext.BaseDirectory, "Scenes", name + ".json");
			if (!File.Exists(path)) { Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings."); return; }
			foreach (GameObject g in objects.Where(g => g.parentObject == null && !g.keep).ToList()) DestroyNow(g);
			if (!levels.Contains(name)) levels.Add(name);
			// In this stub, loadedLevel is the order in which scenes were first loaded since
			// Reset, not the build-settings index that Unity gives. A scene counts as present when
			// its json file exists.
			Application.loadedLevel = levels.IndexOf(name);
			Application.loadedLevelName = name;
			foreach (GameObject root in Prefabs.BuildScene(File.ReadAllText(path))) Prefabs.Activate(root);
			if (op != null) op.isDone = true;
		}
	}
}
