// Stand-in for the Unity player's loop: the object registry, Awake/OnEnable/Start and the other
// messages by reflection, frames with fixed steps, Invoke, coroutines, Destroy and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Engine
	{
		public static bool PrefabMode;
		public static bool QuitRequested, CatchErrors;
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static readonly List<KeyValuePair<string, float>> Sounds = new List<KeyValuePair<string, float>>();

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Component> components = new List<Component>();
		static readonly List<Object> doomed = new List<Object>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static bool loading, inFrame;
		static string levelToLoad;
		static AsyncOperation pendingAsync;
		static double fixedAccumulator;

		class Invocation { public MonoBehaviour mb; public string method; public double due; public float rate; }

		public class Routine
		{
			public MonoBehaviour mb; public string method; public bool done;
			public Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public object wait; public double until; public int frame;
		}

		// Forgets every object, scene and setting, as a new start of the player would.
		public static void Reset()
		{
			foreach (GameObject go in objects) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
			objects.Clear(); components.Clear(); doomed.Clear(); invokes.Clear(); routines.Clear();
			Scenes.Clear(); Sounds.Clear(); Resources.registry.Clear();
			loading = inFrame = QuitRequested = PrefabMode = false; levelToLoad = null; pendingAsync = null;
			fixedAccumulator = 0; Time.Reset(); Input.Reset();
		}

		internal static void Register(GameObject go)
		{
			go.prefab = PrefabMode;
			if (!go.prefab) objects.Add(go);
		}

		public static IEnumerable<GameObject> Objects() { return objects.Where(o => o).ToArray(); }
		internal static IEnumerable<T> All<T>() where T : Component
		{
			return components.OfType<T>().Where(c => c && c.gameObject.activeInHierarchy).ToArray();
		}

		public static T[] Instances<T>() where T : Component { return components.OfType<T>().Where(c => c).ToArray(); }

		internal static List<Transform> Subtree(Transform t)
		{
			var list = new List<Transform> { t };
			for (int i = 0; i < list.Count; i++) list.AddRange(list[i].children);
			return list;
		}

		internal static void Added(Component c)
		{
			if (c.gameObject.prefab) return;
			components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !loading && c.gameObject.activeInHierarchy) Wake(mb);
		}

		static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake", null); }
			if (mb && mb.on && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable", null);
		}

		internal static Dictionary<GameObject, bool> ActiveStates(GameObject go)
		{
			var d = new Dictionary<GameObject, bool>();
			foreach (Transform t in Subtree(go.transform)) d[t.gameObject] = t.gameObject.activeInHierarchy;
			return d;
		}

		internal static void ActivationChanged(Dictionary<GameObject, bool> before)
		{
			foreach (var kv in before)
			{
				GameObject go = kv.Key;
				bool now = go.activeInHierarchy;
				if (go.prefab || loading || now == kv.Value) continue;
				foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
				{
					if (now) Wake(mb);
					else
					{
						if (mb.awoken && mb.on) Call(mb, "OnDisable", null);
						foreach (Routine r in mb.routines) r.done = true;
					}
				}
			}
		}

		internal static void Activate(GameObject root)
		{
			if (loading) return;
			foreach (Transform t in Subtree(root.transform))
				if (t.gameObject.activeInHierarchy)
					foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>().ToArray()) if (!mb.awoken) Wake(mb);
		}

		internal static GameObject Clone(GameObject src, Dictionary<Object, Object> map)
		{
			var pairs = new List<Component[]>();
			GameObject copy = CloneTree(src, null, map, pairs);
			foreach (Component[] p in pairs) CopyFields(p[0], p[1], map);
			return copy;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component[]> pairs)
		{
			bool mode = PrefabMode; PrefabMode = false;
			GameObject go = new GameObject(src.name) { tag = src.tag, layer = src.layer, active = src.active };
			PrefabMode = mode;
			map[src] = go; map[src.transform] = go.transform;
			Transform t = go.transform;
			t.localPosition = src.transform.localPosition; t.localRotation = src.transform.localRotation; t.localScale = src.transform.localScale;
			if (parent != null) t.SetParentRaw(parent);
			foreach (Component c in src.components.Skip(1))
			{
				if (!c) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType());
				n.gameObject = go;
				go.components.Add(n);
				components.Add(n);
				map[c] = n;
				pairs.Add(new[] { c, n });
			}
			foreach (Transform child in src.transform.children) CloneTree(child.gameObject, t, map, pairs);
			return go;
		}

		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			if (src is Behaviour) ((Behaviour)dst).on = ((Behaviour)src).on;
			for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly) f.SetValue(dst, Remap(f.GetValue(src), map));
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			if (!ReferenceEquals(o, null)) return map.ContainsKey(o) ? map[o] : o;
			Array a = v as Array;
			if (a != null)
			{
				Array n = (Array)a.Clone();
				for (int i = 0; i < n.Length; i++) n.SetValue(Remap(n.GetValue(i), map), i);
				return n;
			}
			IList l = v as IList;
			if (l != null && v.GetType().IsGenericType)
			{
				IList n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in l) n.Add(Remap(e, map));
				return n;
			}
			return v;
		}

		public static void Destroy(Object o)
		{
			if (!o) return;
			// Unity always delays destruction to the end of the current frame. Here, an object
			// destroyed outside a frame or a scene load is killed at once.
			if (inFrame || loading) { if (!doomed.Contains(o)) doomed.Add(o); }
			else Kill(o);
		}

		/// <summary>
		/// Nothing killed here gets OnDestroy, unlike in Unity. A destroyed component also gets no
		/// OnDisable.
		/// </summary>
		static void Kill(Object o)
		{
			if (!o) return;
			Component c = o as Component;
			if (c != null)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			GameObject go = (GameObject)o;
			foreach (Transform t in Subtree(go.transform))
			{
				foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>().ToArray())
					if (mb.awoken && mb.on && t.gameObject.activeInHierarchy) Call(mb, "OnDisable", null);
			}
			foreach (Transform t in Subtree(go.transform))
			{
				t.gameObject.destroyed = true;
				foreach (Component k in t.gameObject.components) k.destroyed = true;
			}
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
		}

		static MethodInfo Method(Type type, string name, int args)
		{
			string key = type.FullName + "." + name + "/" + args;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= args).OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
			methods[key] = m;
			return m;
		}

		internal static MethodInfo Method(Type type, string name) { return Method(type, name, 0); }

		// Calls a message on one behaviour, as Unity does: any visibility, the most derived declaration.
		public static bool Call(MonoBehaviour mb, string name, object arg)
		{
			MethodInfo m = Method(mb.GetType(), name, 1);
			if (m == null) return false;
			object result;
			try { result = m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null); }
			catch (TargetInvocationException e)
			{
				// Unity catches an exception thrown by a script message, logs it and goes on with
				// the frame. Here the exception is rethrown with its original stack, unless
				// CatchErrors is set; only then is it printed as one line.
				if (!CatchErrors) ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				Console.WriteLine("error: " + e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + m.DeclaringType.Name + "." + name
					+ " " + e.InnerException.StackTrace.Split('\n')[0].Trim());
				return true;
			}
			if (result is IEnumerator) StartRoutine(mb, (IEnumerator)result, null);
			return true;
		}

		public static void Send(GameObject go, string name, object arg)
		{
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray()) if (mb) Call(mb, name, arg);
		}

		// Sends a message to every behaviour on an active object, as OnApplicationPause reaches all.
		public static void Broadcast(string name, object arg)
		{
			foreach (MonoBehaviour mb in All<MonoBehaviour>()) if (mb && mb.awoken) Call(mb, name, arg);
		}

		internal static void AddInvoke(MonoBehaviour mb, string method, float delay, float rate)
		{
			invokes.Add(new Invocation { mb = mb, method = method, due = Time.now + delay, rate = rate });
		}

		internal static void CancelInvoke(MonoBehaviour mb, string method)
		{
			invokes.RemoveAll(i => i.mb == (object)mb && (method == null || i.method == method));
		}

		internal static Coroutine StartRoutine(MonoBehaviour mb, IEnumerator e, string method)
		{
			Routine r = new Routine { mb = mb, method = method };
			r.stack.Push(e);
			mb.routines.Add(r);
			routines.Add(r);
			Advance(r);
			return new Coroutine { routine = r };
		}

		static bool Ready(Routine r)
		{
			if (r.wait is AsyncOperation) return ((AsyncOperation)r.wait).isDone;
			if (r.wait is Coroutine) return ((Coroutine)r.wait).routine.done;
			if (r.wait is WaitForSeconds) return Time.now >= r.until;
			return Time.frameCount > r.frame;
		}

		static void Advance(Routine r)
		{
			while (!r.done)
			{
				IEnumerator e = r.stack.Peek();
				if (!e.MoveNext())
				{
					r.stack.Pop();
					if (r.stack.Count == 0) { r.done = true; return; }
					continue;
				}
				object w = e.Current;
				if (w is IEnumerator) { r.stack.Push((IEnumerator)w); continue; }
				r.wait = w; r.frame = Time.frameCount;
				if (w is WaitForSeconds) r.until = Time.now + ((WaitForSeconds)w).seconds;
				return;
			}
		}

		// One frame of the player: fixed steps and physics, Update, invokes and coroutines, LateUpdate.
		public static void Frame(float dt)
		{
			if (pendingAsync != null && pendingAsync.allowSceneActivation && Time.frameCount > pendingAsync.frame)
			{
				AsyncOperation op = pendingAsync; pendingAsync = null;
				LoadScene(op.scene);
				op.isDone = true;
			}
			inFrame = true;
			Time.frameCount++;
			Time.unscaledDeltaTime = dt;
			float sdt = dt * Time.timeScale;
			Time.now += sdt;
			Time.deltaTime = sdt;
			RunStarts();
			fixedAccumulator += sdt;
			while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Phase("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
			}
			Time.deltaTime = sdt;
			RunStarts();
			Phase("Update");
			foreach (Animation a in All<Animation>()) a.Advance(sdt);
			foreach (Invocation i in invokes.ToArray())
			{
				int guard = 0;
				while (invokes.Contains(i) && i.due <= Time.now + 1e-6 && guard++ < 100)
				{
					if (!i.mb) { invokes.Remove(i); break; }
					if (i.rate < 0) invokes.Remove(i); else i.due += Math.Max(i.rate, 1e-4);
					Call(i.mb, i.method, null);
				}
			}
			foreach (Routine r in routines.ToArray())
			{
				if (!r.done && (!r.mb || !r.mb.gameObject.activeInHierarchy)) r.done = true;
				if (!r.done && Ready(r)) Advance(r);
			}
			routines.RemoveAll(r => r.done);
			foreach (MonoBehaviour mb in All<MonoBehaviour>()) mb.routines.RemoveAll(r => r.done);
			Phase("LateUpdate");
			inFrame = false;
			Sweep();
			if (levelToLoad != null) { string l = levelToLoad; levelToLoad = null; LoadScene(l); }
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour mb in All<MonoBehaviour>())
				if (mb && mb.on && mb.awoken && !mb.started && mb.gameObject.activeInHierarchy)
				{
					mb.started = true;
					Call(mb, "Start", null);
				}
		}

		static void Phase(string name)
		{
			foreach (MonoBehaviour mb in All<MonoBehaviour>())
				if (mb && mb.on && mb.started && mb.gameObject.activeInHierarchy) Call(mb, name, null);
		}

		public static void LoadLevel(string name)
		{
			if (inFrame) levelToLoad = name; else LoadScene(name);
		}

		internal static AsyncOperation LoadLevelAsync(string name)
		{
			pendingAsync = new AsyncOperation { scene = name, frame = Time.frameCount };
			return pendingAsync;
		}

		static void LoadScene(string name)
		{
			foreach (GameObject go in Objects().Where(o => o.transform.parent == null && !o.kept)) Kill(go);
			Sweep();
			invokes.RemoveAll(i => !i.mb);
			routines.RemoveAll(r => !r.mb);
			int first = objects.Count;
			loading = true;
			// A scene name missing from Scenes throws KeyNotFoundException here. Unity instead
			// logs an error and loads nothing.
			try { Scenes[name](); }
			finally { loading = false; }
			Application.loadedLevelName = name;
			foreach (GameObject go in objects.Skip(first).ToArray())
				if (go && go.activeInHierarchy)
					foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray()) if (mb && !mb.awoken) Wake(mb);
			Sweep();
		}

		// Destroys what was doomed during a frame or a load, and forgets every destroyed thing.
		static void Sweep()
		{
			foreach (Object o in doomed.ToArray()) Kill(o);
			doomed.Clear();
			objects.RemoveAll(o => !o);
			components.RemoveAll(c => !c);
		}
	}

	public static class Time
	{
		internal static double now;
		public static float time { get { return (float)now; } }
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;
		public static int frameCount { get; internal set; }
		internal static void Reset() { now = 0; deltaTime = unscaledDeltaTime = 0; timeScale = 1f; frameCount = 0; }
	}

	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public class AsyncOperation : YieldInstruction
	{
		internal string scene; internal int frame;
		public bool allowSceneActivation = true;
		public bool isDone { get; internal set; }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static string persistentDataPath
		{
			get
			{
				// The folder comes from the PERSISTENT_DATA_PATH environment variable, or else a
				// folder under the user's home, and it is created on every read. Unity sets this
				// path per platform.
				string p = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(p)) p = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".car-runner");
				System.IO.Directory.CreateDirectory(p);
				return p;
			}
		}
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.LoadLevelAsync(name); }
		/// <summary>
		/// This only sets QuitRequested for the host to read, whereas Unity's Quit ends the player.
		/// </summary>
		public static void Quit() { Engine.QuitRequested = true; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine("log: " + message); }
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> registry = new Dictionary<string, Object>();
		public static void Register(string path, Object asset) { registry[path] = asset; }
		/// <summary>
		/// Load finds only assets given to Register under the exact same path, not assets in
		/// Resources folders as in Unity. An unknown path gives null.
		/// </summary>
		public static Object Load(string path) { Object o; return registry.TryGetValue(path, out o) ? o : null; }
	}

	public static class PlayerPrefs
	{
		static string File { get { return System.IO.Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }
		static Dictionary<string, int> Read()
		{
			var d = new Dictionary<string, int>();
			if (System.IO.File.Exists(File))
				foreach (string line in System.IO.File.ReadAllLines(File))
				{
					int eq = line.LastIndexOf('=');
					if (eq > 0) d[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1));
				}
			return d;
		}
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { int v; return Read().TryGetValue(key, out v) ? v : defaultValue; }
		/// <summary>
		/// Every GetInt rereads the file and every SetInt rewrites it at once. Unity keeps the
		/// values in memory and writes them on Save or on quit.
		/// </summary>
		public static void SetInt(string key, int value)
		{
			var d = Read();
			d[key] = value;
			System.IO.File.WriteAllLines(File, d.Select(kv => kv.Key + "=" + kv.Value));
		}
	}

	public static class SleepTimeout { public const int NeverSleep = -1; }

	public static class Screen
	{
		/// <summary>
		/// These are fixed sizes that the host may change, not the real screen as in Unity. Setting
		/// sleepTimeout has no effect here.
		/// </summary>
		public static int width = 800, height = 480;
		public static int sleepTimeout;
	}

	public enum KeyCode { None, Escape, Space, Return }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 deltaPosition;
	}

	// What the host sets each frame for the scripts to read.
	public static class Input
	{
		public static Vector3 acceleration;
		/// <summary>
		/// Frame never clears Down, MouseDown or MouseUp, so a key or button stays "down" until the
		/// host empties it. Unity's GetKeyDown and GetMouseButtonDown hold only for the frame the
		/// press happened.
		/// </summary>
		public static readonly HashSet<KeyCode> Held = new HashSet<KeyCode>(), Down = new HashSet<KeyCode>();
		public static readonly bool[] MouseDown = new bool[3], MouseUp = new bool[3];
		public static readonly List<Touch> Touches = new List<Touch>();
		public static bool GetKey(KeyCode k) { return Held.Contains(k); }
		public static bool GetKeyDown(KeyCode k) { return Down.Contains(k); }
		public static bool GetMouseButtonDown(int b) { return MouseDown[b]; }
		public static bool GetMouseButtonUp(int b) { return MouseUp[b]; }
		public static int touchCount { get { return Touches.Count; } }
		public static Touch GetTouch(int i) { return Touches[i]; }
		internal static void Reset()
		{
			acceleration = Vector3.zero; Held.Clear(); Down.Clear(); Touches.Clear();
			for (int i = 0; i < 3; i++) MouseDown[i] = MouseUp[i] = false;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
}
