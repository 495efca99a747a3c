// Stand-in for the Unity player itself (Engine: scenes, frame loop, callbacks by name, Invoke, coroutines) and its static services: Time, Input, Application, Screen, Handheld.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static Action<string> Log = Console.WriteLine;
		public static readonly List<string> Errors = new List<string>();
		public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static string SceneName;
		public static bool QuitRequested;
		public static IEnumerable<GameObject> Objects { get { return all.ToArray(); } }

		internal static readonly List<GameObject> all = new List<GameObject>();
		internal static readonly List<Component> comps = new List<Component>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static string pendingScene;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
		static bool building;
		static double fixedLag;

		internal sealed class Invocation { public MonoBehaviour owner; public string method; public double at; public float repeat; }

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		public static void LoadScene(string name)
		{
			pendingScene = null;
			if (!scenes.TryGetValue(name, out Action build)) { Error("Level '" + name + "' couldn't be loaded because it has not been registered"); return; }
			foreach (GameObject go in all.ToArray()) if (go.transform.parent == null && !go.keep && !go.destroyed) go.DestroyTree();
			SceneName = name;
			building = true;
			try { build(); }
			catch (Exception e) { Report(e, "scene " + name); }
			finally { building = false; }
			foreach (Component c in comps.ToArray()) Sync(c);
		}

		/// <summary>
		/// Every Step stands for exactly 0.02 scaled seconds, so Run(1) makes ceil(1 / 0.02) = 50
		/// Steps, while Unity's frame time varies from frame to frame.
		/// </summary>
		public static void Run(float seconds) { for (int n = (int)Math.Ceiling(seconds / 0.02 - 1e-6); n > 0; n--) Step(); }

		public static void Step()
		{
			if (pendingScene != null) LoadScene(pendingScene);
			Time.frameCount++;
			Time.deltaTime = (float)(0.02 * Time.timeScale);
			Time.now += 0.02 * Time.timeScale;
			// Real time also moves by a fixed 0.02 seconds per Step and ignores timeScale, instead
			// of following the wall clock as in Unity.
			Time.realtimeSinceStartup += 0.02f;
			Component[] snap = comps.ToArray();
			foreach (Component c in snap)
				if (c is MonoBehaviour b && b.isOn && !b.started) { b.started = true; Call(b, "Start"); }
			Each(snap, "Update");
			float dt = Time.deltaTime;
			// FixedUpdate and the Rigidbody step run after Update here, while Unity runs them
			// before Update; at timeScale 1, each Step makes exactly one fixed step.
			for (fixedLag += dt; fixedLag >= Time.fixedDeltaTime - 1e-6; fixedLag -= Time.fixedDeltaTime)
			{
				Time.deltaTime = Time.fixedDeltaTime;
				Each(snap, "FixedUpdate");
				foreach (Component c in snap)
					if (c is Rigidbody r && !r.destroyed && r.gameObject.activeInHierarchy) r.Integrate(Time.fixedDeltaTime);
				Time.deltaTime = dt;
			}
			foreach (Component c in snap)
				if (c is Animation a && !a.destroyed && a.gameObject.activeInHierarchy) a.Advance(dt);
			Each(snap, "LateUpdate");
			RunInvokes();
			// Coroutines resume after LateUpdate and the invokes here, while Unity resumes them
			// after Update and before LateUpdate.
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && c.frame < Time.frameCount && c.wakeAt <= Time.now + 1e-6 && (c.waitFor == null || c.waitFor.done)) { c.waitFor = null; Resume(c); }
			Input.Clear();
			if (pendingScene != null) LoadScene(pendingScene);
		}

		static void Each(Component[] snap, string method)
		{
			foreach (Component c in snap)
				if (c is MonoBehaviour b && b.isOn && b.started) Call(b, method);
		}

		static void RunInvokes()
		{
			List<Invocation> due = invokes.FindAll(i => i.at <= Time.now + 1e-6);
			due.Sort((a, b) => a.at.CompareTo(b.at));
			foreach (Invocation i in due)
			{
				if (!invokes.Contains(i)) continue;
				if (i.repeat > 0) i.at += i.repeat; else invokes.Remove(i);
				Call(i.owner, i.method);
			}
		}

		public static void Reset()
		{
			foreach (GameObject go in all.ToArray()) if (go.transform.parent == null && !go.destroyed) go.DestroyTree();
			all.Clear(); comps.Clear(); invokes.Clear(); coroutines.Clear(); Errors.Clear();
			Input.Clear();
			Time.Reset();
			Resources.Clear();
			Advertisements.Advertisement.Reset();
			pendingScene = null; SceneName = null; QuitRequested = false; building = false; fixedLag = 0;
		}

		public static void SetClipEvent(GameObject go, string clip, float length, string method) { go.animation.SetClip(clip, length, method); }

		// Awake once its object is active, then OnEnable/OnDisable as it turns on and off; deferred while a scene is being built.
		internal static void Sync(MonoBehaviour b)
		{
			if (building || b.destroyed) return;
			bool active = b.gameObject.activeInHierarchy;
			if (!active) coroutines.FindAll(c => ReferenceEquals(c.owner, b)).ForEach(Finish);
			if (active && !b.awoken) { b.awoken = true; Call(b, "Awake"); }
			bool on = !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
			if (on && !b.isOn) { b.isOn = true; Call(b, "OnEnable"); }
			else if (!on && b.isOn) { b.isOn = false; Call(b, "OnDisable"); }
		}

		// A component that may have turned on or off: a behaviour's Awake/OnEnable/OnDisable, an animation's Play Automatically.
		internal static void Sync(Component c)
		{
			if (c is MonoBehaviour b) Sync(b);
			else if (c is Animation a) a.Sync();
		}

		internal static void SyncTree(GameObject go)
		{
			foreach (Component c in go.comps.ToArray()) Sync(c);
			foreach (Transform child in go.transform.children.ToArray()) SyncTree(child.gameObject);
		}

		internal static void Forget(MonoBehaviour b)
		{
			invokes.RemoveAll(i => ReferenceEquals(i.owner, b));
			coroutines.FindAll(c => ReferenceEquals(c.owner, b)).ForEach(Finish);
		}

		internal static void Finish(Coroutine c) { c.done = true; coroutines.Remove(c); }

		// Runs a coroutine up to its next yield; a yielded IEnumerator runs inside it as a sub-coroutine.
		internal static void Resume(Coroutine c)
		{
			while (!c.done)
			{
				IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Report(e, c.owner.GetType().Name + " coroutine"); Finish(c); return; }
				if (!more)
				{
					c.stack.Pop();
					if (c.stack.Count == 0) Finish(c);
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator sub) { c.stack.Push(sub); continue; }
				c.frame = Time.frameCount;
				c.wakeAt = y is WaitForSeconds w ? Time.now + w.seconds : 0;
				c.waitFor = y as Coroutine;
				return;
			}
		}

		internal static MethodInfo FindMethod(Type type, string name, bool oneArgOk)
		{
			if (methods.TryGetValue((type, name, oneArgOk), out MethodInfo found)) return found;
			for (Type t = type; found == null && t != null && t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && (m.GetParameters().Length == 0 || oneArgOk && m.GetParameters().Length == 1)) { found = m; break; }
			return methods[(type, name, oneArgOk)] = found;
		}

		internal static void Call(MonoBehaviour b, string method) { Call(b, method, null, false); }

		// Calls a method by name as Unity does (private ones too); what it throws is logged and the frame goes on.
		internal static void Call(MonoBehaviour b, string method, object arg, bool oneArgOk)
		{
			MethodInfo m = FindMethod(b.GetType(), method, oneArgOk);
			if (m == null) return;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { arg == null && ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : arg };
			try
			{
				if (m.Invoke(b, args) is IEnumerator routine && b.gameObject.activeInHierarchy) b.StartCoroutine(routine);
			}
			catch (TargetInvocationException e) { Report(e.InnerException, b.GetType().Name + "." + method); }
			catch (ArgumentException e) { Report(e, b.GetType().Name + "." + method); }
		}

		internal static void Report(Exception e, string where)
		{
			string frame = where;
			foreach (StackFrame f in new StackTrace(e, false).GetFrames())
			{
				MethodBase m = f.GetMethod();
				Type t = m?.DeclaringType;
				if (t == null || t.Assembly == typeof(Engine).Assembly || t.Assembly == typeof(object).Assembly) continue;
				bool generated = t.Name.StartsWith("<") && t.DeclaringType != null;
				string name = generated && !t.Name.StartsWith("<>") ? t.Name : m.Name;
				if (name.StartsWith("<")) name = name.Substring(1, Math.Max(0, name.IndexOf('>') - 1));
				frame = (generated ? t.DeclaringType.Name : t.Name) + "." + name;
				break;
			}
			Error(e.GetType().Name + ": " + e.Message + " (at " + frame + ")");
		}

		internal static void Error(string message)
		{
			string line = "error: " + message;
			Errors.Add(line);
			Log(line);
		}
	}

	public static class Time
	{
		internal static double now;
		public static float time { get { return (float)now; } }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
		internal static void Reset() { now = 0; deltaTime = 0; timeScale = 1f; realtimeSinceStartup = 0; frameCount = 0; }
	}

	public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, Menu = 319, Mouse0 = 323, Mouse1 = 324, Mouse2 = 325 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	// What the host sets holds for the next Step only.
	public static class Input
	{
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static readonly HashSet<int> buttons = new HashSet<int>();
		static Touch[] current = new Touch[0];

		public static void SetKeyDown(KeyCode key) { keys.Add(key); }
		public static void SetMouseButtonDown(int button) { buttons.Add(button); }
		internal static void Clear() { keys.Clear(); buttons.Clear(); current = new Touch[0]; }

		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) || key >= KeyCode.Mouse0 && key <= KeyCode.Mouse2 && buttons.Contains(key - KeyCode.Mouse0); }
		public static bool GetMouseButtonDown(int button) { return buttons.Contains(button); }
		/// <summary>
		/// current is only ever set to an empty array, so touches is always empty here, while Unity
		/// reports the fingers on the screen.
		/// </summary>
		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew,
		Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak,
		Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown
	}

	public static class Application
	{
		/// <summary>
		/// This is a writable field fixed at English, while Unity reads the device's language.
		/// </summary>
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static int targetFrameRate = -1;
		// Unity loads the level at the end of the frame; outside a frame, at the start of the next Step.
		public static void LoadLevel(string name) { Engine.pendingScene = name; }
		/// <summary>
		/// Only sets QuitRequested and logs, and the player is not closed as a built Unity player
		/// would be.
		/// </summary>
		public static void Quit() { Engine.QuitRequested = true; Engine.Log("quit"); }
		/// <summary>
		/// Only logs the address, while Unity hands it to the system to open.
		/// </summary>
		public static void OpenURL(string url) { Engine.Log("open url: " + url); }
	}

	public static class SleepTimeout { public const int NeverSleep = -1, SystemSetting = -2; }

	public static class Screen
	{
		/// <summary>
		/// These are writable fields with a fixed size, while Unity's are read-only properties of
		/// the actual screen.
		/// </summary>
		public static int width = 1136, height = 640;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class Handheld { public static void Vibrate() { Engine.Log("vibrate"); } }
}
