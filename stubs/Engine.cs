// Stand-in for the Unity engine (nothing is drawn): the host side (not Unity API) that loads scenes, plays frames and calls the scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<(Object obj, float due)> destroyQueue = new List<(Object, float)>();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly List<(int index, string name, Action build)> scenes = new List<(int, string, Action)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static object pendingLoad;
		static bool loading, loadedOnce;
		static float fixedTime;
		static string dataPath;

		public static IReadOnlyList<GameObject> Objects => objects;
		public static int FrameCount { get; private set; }
		public static string ResourcesPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");
		/// <summary>
		/// Unlike Unity, where persistentDataPath is read-only and fixed for each platform, this
		/// path can be set, is otherwise read from GAME_DATA_PATH or falls back to a folder under
		/// the home directory, and is created on every read.
		/// </summary>
		public static string PersistentDataPath
		{
			get
			{
				var p = dataPath ?? Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				if (string.IsNullOrEmpty(p)) p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "swimmer-game");
				Directory.CreateDirectory(p);
				return p;
			}
			set => dataPath = value;
		}

		public static void RegisterScene(int index, string name, Action build) { scenes.RemoveAll(s => s.index == index); scenes.Add((index, name, build)); }
		public static void ClearScenes() => scenes.Clear();
		public static void RegisterPrefab(string path, GameObject prefab) => prefabs[path] = MakeAsset(prefab);

		public static GameObject MakeAsset(GameObject go)
		{
			foreach (var g in go.Tree()) { g.asset = true; objects.Remove(g); }
			return go;
		}

		public static void LoadLevel(int index) { var s = scenes.FirstOrDefault(x => x.index == index); Load(index, s.name ?? "", s.build); }
		public static void LoadLevel(string name) { var s = scenes.FirstOrDefault(x => x.name == name); Load(s.name == null ? -1 : s.index, name, s.build); }

		static void Load(int index, string name, Action build)
		{
			if (build == null) { Debug.LogWarning("Scene " + index + " (" + name + ") is not built yet"); return; }
			Application.isLoadingLevel = true;
			foreach (var g in objects.ToArray()) if (g.transform.par == null && !g.keep) DestroyNow(g);
			Application.isLoadingLevel = false;
			var survivors = objects.ToArray();
			Application.loadedLevel = index;
			Application.loadedLevelName = name;
			Time.LevelLoaded();
			loading = true;
			try { build(); }
			finally { loading = false; }
			foreach (var g in objects.ToArray()) foreach (var b in g.comps.OfType<MonoBehaviour>().ToArray()) Activate(b);
			// As in Unity, every active object hears of a load, those of the new scene too; the first scene at start is not a load.
			if (loadedOnce) foreach (var g in objects.ToArray()) if (!g.destroyed && g.activeInHierarchy) g.SendMessage("OnLevelWasLoaded", index);
			loadedOnce = true;
		}

		public static void Frame(float dt)
		{
			FrameCount++;
			Time.Advance(dt);
			Starts();
			fixedTime += Time.deltaTime;
			// At most five FixedUpdate steps run in one frame, and any backlog of a whole step or
			// more is then dropped. Unity instead bounds the catch-up with Time.maximumDeltaTime,
			// which is a third of a second by default.
			for (int n = 0; n < 5 && fixedTime >= Time.fixedDeltaTime - 1e-6f; n++)
			{
				fixedTime -= Time.fixedDeltaTime;
				Time.inFixedStep = true;
				Each("FixedUpdate");
				Time.inFixedStep = false;
			}
			if (fixedTime >= Time.fixedDeltaTime) fixedTime = 0;
			Physics.Triggers();
			Starts();
			Each("Update");
			foreach (var co in coroutines.ToArray()) if (!co.done && Ready(co)) Step(co);
			coroutines.RemoveAll(c => c.done);
			Each("LateUpdate");
			Each("OnGUI");
			Input.EndFrame();
			while (destroyQueue.Any(d => d.due <= Time.time))
			{
				var due = destroyQueue.Where(d => d.due <= Time.time).ToArray();
				destroyQueue.RemoveAll(d => d.due <= Time.time);
				foreach (var d in due) DestroyNow(d.obj);
			}
			var p = pendingLoad;
			pendingLoad = null;
			if (p is int i) LoadLevel(i);
			else if (p is string s) LoadLevel(s);
		}

		public static void Run(float seconds, float dt = 1 / 30f) { for (int n = (int)Math.Ceiling(seconds / dt - 1e-3); n > 0; n--) Frame(dt); }

		public static void Quit() => Broadcast("OnApplicationQuit", null);
		// Going to the background also takes the focus away, as on a phone.
		public static void Pause(bool paused) { Broadcast("OnApplicationPause", paused); Broadcast("OnApplicationFocus", !paused); }

		public static void Reset()
		{
			foreach (var g in objects) { g.destroyed = true; g.comps.ForEach(c => c.destroyed = true); }
			objects.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			pendingLoad = null;
			loading = loadedOnce = false;
			fixedTime = 0;
			FrameCount = 0;
			Physics.Reset();
			Time.ResetAll();
			Input.ResetAll();
			Application.loadedLevel = -1;
			Application.loadedLevelName = "";
		}

		static void Broadcast(string name, object arg)
		{
			foreach (var g in objects.ToArray()) if (g.activeInHierarchy) g.SendMessage(name, arg);
		}

		static IEnumerable<MonoBehaviour> Behaviours() => objects.ToArray().SelectMany(g => g.comps.ToArray().OfType<MonoBehaviour>());

		static void Each(string name)
		{
			foreach (var b in Behaviours()) if (b.live && b.started) Call(b, name, null);
		}

		static void Starts()
		{
			foreach (var b in Behaviours())
				if (b.live && !b.started)
				{
					b.started = true;
					if (Call(b, "Start", null) is IEnumerator e) b.StartCoroutine(e);
				}
		}

		// Calls a method of that name with no or one parameter, of any visibility, declared by the script or its bases.
		internal static object Call(MonoBehaviour b, string name, object arg)
		{
			if (!methods.TryGetValue((b.GetType(), name), out var m))
			{
				for (var t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length < 2);
				methods[(b.GetType(), name)] = m;
			}
			if (m == null) return null;
			try { return m.Invoke(b, m.GetParameters().Length == 1 ? new[] { arg } : null); }
			catch (Exception e) { Debug.LogException(e is TargetInvocationException t ? t.InnerException : e); return null; }
		}

		// Brings a behaviour's callbacks in line with its state: Awake once active, OnEnable/OnDisable as it goes live or not.
		internal static void Activate(MonoBehaviour b)
		{
			var g = b.go;
			if (loading || g.asset || b.destroyed) return;
			if (!b.awoken && g.activeInHierarchy) { b.awoken = true; Call(b, "Awake", null); }
			bool want = b.awoken && b.enabled && g.activeInHierarchy && !b.destroyed;
			if (want != b.live) { b.live = want; Call(b, want ? "OnEnable" : "OnDisable", null); }
			if (!g.activeInHierarchy) Stop(b);
		}

		internal static void Sync(GameObject go)
		{
			foreach (var g in go.Tree()) foreach (var b in g.comps.OfType<MonoBehaviour>().ToArray()) Activate(b);
		}

		static void Stop(MonoBehaviour b) { foreach (var c in coroutines) if (c.owner == b) c.done = true; }

		internal static void Step(Coroutine co)
		{
			try
			{
				if (!co.routine.MoveNext()) { co.done = true; return; }
			}
			catch (Exception e) { Debug.LogException(e); co.done = true; return; }
			co.frame = FrameCount;
			co.since = Time.time;
			co.wait = co.routine.Current is IEnumerator e2 ? co.owner.StartCoroutine(e2) : co.routine.Current;
		}

		static bool Ready(Coroutine c) => FrameCount > c.frame &&
			(c.wait is WaitForSeconds w ? Time.time >= c.since + w.seconds - 1e-4f : !(c.wait is Coroutine k) || k.done);

		internal static void DestroyNow(Object o)
		{
			// Destroying a Transform is silently ignored here, whereas Unity logs an error for it.
			if (o is null || o.destroyed || o is Transform) return;
			if (o is GameObject g)
			{
				g.transform.par?.children.Remove(g.transform);
				Kill(g);
				objects.RemoveAll(x => x.destroyed);
			}
			else if (o is Component c) { Kill(c); c.go.comps.Remove(c); }
			else o.destroyed = true;
		}

		static void Kill(GameObject g)
		{
			foreach (var c in g.comps.ToArray()) Kill(c);
			g.destroyed = true;
			foreach (var t in g.transform.children.ToArray()) Kill(t.go);
		}

		static void Kill(Component c)
		{
			if (c is MonoBehaviour b)
			{
				if (b.live) { b.live = false; Call(b, "OnDisable", null); }
				if (b.awoken) Call(b, "OnDestroy", null);
				Stop(b);
			}
			c.destroyed = true;
		}
	}
}
