// Stand-in for the Unity engine: the host's frame loop, scene loading and asset registries.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UObject = UnityEngine.Object;

namespace Stubs
{
	public static class Engine
	{
		public static event Action Resetting;
		public static List<string> LoadedScenes { get; } = new List<string>();
		public static List<string> Log { get; } = new List<string>();
		public static string PersistentDataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "persistent");

		internal sealed class InvokeCall { public MonoBehaviour owner; public string method; public float due, repeat; }
		sealed class Load { public string name; public bool additive; public AsyncOperation op; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<UObject> pendingDestroy = new List<UObject>();
		internal static readonly List<InvokeCall> invokes = new List<InvokeCall>();
		internal static readonly List<UnityEngine.Coroutine> coroutines = new List<UnityEngine.Coroutine>();
		internal static readonly Dictionary<string, UObject> loaded = new Dictionary<string, UObject>();
		static readonly List<Load> pendingLoads = new List<Load>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<string, UObject> assets = new Dictionary<string, UObject>();
		static readonly List<string> sceneNames = new List<string>();
		internal static string currentScene = "";
		internal static int building;

		public static void RegisterScene(string name, Action build) { scenes[name] = build; SceneIndex(name); }
		public static void RegisterPrefab(string path, Func<GameObject> build) { prefabs[path] = build; assets.Remove(path); }
		public static void RegisterResource(string path, UObject obj) { assets[path] = obj; prefabs.Remove(path); }
		public static void PressKey(KeyCode key) => Input.pending.Add(key);

		public static void Run(float seconds, float deltaTime = 1f / 60f)
		{
			int n = (int)Math.Ceiling(seconds / deltaTime - 1e-4);
			for (int i = 0; i < n; i++) Frame(deltaTime);
		}

		public static void Frame(float deltaTime = 1f / 60f)
		{
			// No FixedUpdate or physics step runs in these frames, unlike Unity's player loop.
			Time.Advance(deltaTime);
			Input.NextFrame();
			var live = new List<Behaviour>();
			foreach (GameObject g in objects.ToArray())
				if (g.InScene && !g.silent && g.activeInHierarchy)
					foreach (Component c in g.components)
						if (c is Behaviour b && b.enabled) live.Add(b);
			foreach (Behaviour b in live)
				if (!b.started && b.isActiveAndEnabled) { b.started = true; Call(b, "Start", null, false); }
			foreach (Behaviour b in live)
				if (b.started && b.isActiveAndEnabled) Call(b, "Update", null, false);
			RunInvokes();
			RunCoroutines();
			foreach (Behaviour b in live)
				if (b.started && b.isActiveAndEnabled) Call(b, "LateUpdate", null, false);
			foreach (UObject d in pendingDestroy.ToArray()) { pendingDestroy.Remove(d); DestroyNow(d, true); }
			var loads = pendingLoads.FindAll(l => Time.unscaledTime + 1e-5f >= l.op.start + l.op.duration);
			pendingLoads.RemoveAll(loads.Contains);
			foreach (Load l in loads) DoLoad(l);
		}

		static void RunInvokes()
		{
			foreach (InvokeCall inv in invokes.ToArray())
			{
				if (!invokes.Contains(inv)) continue;
				if (!inv.owner) { invokes.Remove(inv); continue; }
				if (Time.time + 1e-5f < inv.due) continue;
				if (inv.repeat > 0f) inv.due += inv.repeat; else invokes.Remove(inv);
				if (!Call(inv.owner, inv.method, null, false))
					Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
			}
		}

		static void RunCoroutines()
		{
			foreach (UnityEngine.Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (!co.owner || !co.owner.gameObject.activeInHierarchy) { co.Finish(); continue; }
				if (co.Ready()) co.Step();
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (UnityEngine.Coroutine co in coroutines.ToArray())
				if (co.owner == (object)owner) co.Finish();
		}

		// Scenes
		internal static int SceneIndex(string name)
		{
			int i = sceneNames.IndexOf(name);
			if (i < 0 && !string.IsNullOrEmpty(name)) { sceneNames.Add(name); i = sceneNames.Count - 1; }
			return i;
		}

		// An async load takes AsyncLoadTime seconds of real time, its progress rising meanwhile.
		public const float AsyncLoadTime = 0.5f;

		internal static AsyncOperation QueueLoad(string name, bool additive, bool async = false)
		{
			var l = new Load { name = name, additive = additive, op = new AsyncOperation { start = Time.unscaledTime, duration = async ? AsyncLoadTime : 0f } };
			pendingLoads.Add(l);
			return l.op;
		}

		static void DoLoad(Load l)
		{
			if (!l.additive)
			{
				foreach (GameObject g in objects.ToArray())
					if (g.InScene && g.transform.m_Parent == null && !g.keepOnLoad) DestroyNow(g, true);
				currentScene = l.name;
			}
			// The index is the order in which scene names were first registered or loaded, not the
			// build-settings index Unity passes to OnLevelWasLoaded.
			int index = SceneIndex(l.name);
			LoadedScenes.Add(l.name);
			// A name with no registered contents still clears the scene and becomes current with
			// only a warning, where Unity refuses to load a scene that is not in the build
			// settings.
			if (scenes.TryGetValue(l.name, out Action build)) build();
			else if (!l.additive) Debug.LogWarning("Scene '" + l.name + "' has no registered contents.");
			l.op.done = true;
			if (l.additive) return;
			foreach (GameObject g in objects.ToArray())
				if (g.InScene && !g.silent && g.activeInHierarchy)
					foreach (Component c in g.components.ToArray())
						if (c is MonoBehaviour mb && mb.isActiveAndEnabled) Call(mb, "OnLevelWasLoaded", index, true);
		}

		// Assets
		internal static UObject GetAsset(string path)
		{
			if (assets.TryGetValue(path, out UObject o) && o) return o;
			if (!prefabs.TryGetValue(path, out Func<GameObject> build)) return null;
			GameObject g;
			building++;
			try { g = build(); }
			finally { building--; }
			if (g == null) return null;
			MarkAsset(g.transform);
			assets[path] = g;
			return g;
		}

		static void MarkAsset(Transform t) { t.gameObject.isAsset = true; foreach (Transform c in t.children) MarkAsset(c); }

		internal static IEnumerable<UObject> FindAll(Type type)
		{
			foreach (GameObject g in objects.ToArray())
			{
				if (!g.InScene || g.silent || !g.activeInHierarchy) continue;
				if (type.IsInstanceOfType(g)) yield return g;
				foreach (Component c in g.components.ToArray())
					if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
			}
		}

		// Lifetime
		internal static void Refresh(GameObject g)
		{
			foreach (Component c in g.components.ToArray())
				if (c is Behaviour b) UpdateState(b);
			foreach (Transform child in g.transform.children.ToArray())
				if (!child.destroyed) Refresh(child.gameObject);
		}

		internal static void UpdateState(Behaviour b)
		{
			GameObject g = b.gameObject;
			if (b.destroyed || g == null || g.destroyed || g.isAsset || g.silent) return;
			bool active = g.activeInHierarchy;
			if (active && !b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake", null, false);
				if (b.destroyed) return;
				active = g.activeInHierarchy;
			}
			bool shouldLive = active && b.enabled;
			if (shouldLive && !b.live) { b.live = true; Call(b, "OnEnable", null, false); }
			else if (!shouldLive && b.live) { b.live = false; Call(b, "OnDisable", null, false); }
			if (!active && b is MonoBehaviour mb) StopCoroutines(mb);
		}

		internal static void DestroyNow(UObject obj, bool messages)
		{
			if (!UObject.Alive(obj)) return;
			if (obj is GameObject g)
			{
				var all = new List<GameObject>();
				Gather(g.transform, all);
				if (messages && !g.isAsset)
				{
					foreach (GameObject x in all) foreach (Component c in x.components.ToArray()) if (c is Behaviour b && b.live) { b.live = false; Call(b, "OnDisable", null, false); }
					foreach (GameObject x in all) foreach (Component c in x.components.ToArray()) if (c is Behaviour b && b.awoken) Call(b, "OnDestroy", null, false);
				}
				g.transform.AttachTo(null);
				foreach (GameObject x in all)
				{
					foreach (Component c in x.components) Forget(c);
					x.destroyed = true;
					objects.Remove(x);
				}
			}
			else if (obj is Component comp)
			{
				if (comp is Transform) { Debug.LogError("Destroying the transform component is not allowed."); return; }
				if (messages && comp is Behaviour b && !comp.gameObject.isAsset)
				{
					if (b.live) { b.live = false; Call(b, "OnDisable", null, false); }
					if (b.awoken) Call(b, "OnDestroy", null, false);
				}
				comp.gameObject.components.Remove(comp);
				Forget(comp);
			}
			else obj.destroyed = true;
		}

		static void Gather(Transform t, List<GameObject> into)
		{
			into.Add(t.gameObject);
			foreach (Transform c in t.children) Gather(c, into);
		}

		static void Forget(Component c)
		{
			c.destroyed = true;
			if (c is MonoBehaviour mb)
			{
				StopCoroutines(mb);
				invokes.RemoveAll(i => i.owner == (object)mb);
			}
		}

		// Messages, found by reflection at any access level on the type and its bases.
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

		static MethodInfo[] Methods(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo[] found)) return found;
			var list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(Any))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1 && !list.Any(x => x.GetBaseDefinition() == m.GetBaseDefinition()))
						list.Add(m);
			return methods[(type, name)] = list.ToArray();
		}

		internal static bool Call(Behaviour target, string name, object arg, bool hasArg)
		{
			MethodInfo[] ms = Methods(target.GetType(), name);
			MethodInfo pick = null;
			object[] args = null;
			if (hasArg && arg != null) pick = ms.FirstOrDefault(m => m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsInstanceOfType(arg));
			if (pick != null) args = new[] { arg };
			else pick = ms.FirstOrDefault(m => m.GetParameters().Length == 0);
			if (pick == null && hasArg && arg == null)
			{
				pick = ms.FirstOrDefault(m => m.GetParameters().Length == 1 && !m.GetParameters()[0].ParameterType.IsValueType);
				args = new object[] { null };
			}
			if (pick == null) return false;
			try
			{
				object result = pick.Invoke(target, args);
				// Any message that returns an IEnumerator is started as a coroutine, Update and
				// Awake included, whereas Unity does not run Update or Awake as coroutines.
				if (result is IEnumerator routine && target is MonoBehaviour mb) mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e) { Report(e.InnerException ?? e); }
			return true;
		}

		internal static void Report(Exception e) => Debug.Write("Error: ", e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);

		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray())
			{
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
			}
			objects.Clear();
			foreach (UObject o in assets.Values.Concat(loaded.Values)) if ((object)o != null) o.destroyed = true;
			pendingDestroy.Clear(); invokes.Clear(); coroutines.Clear(); pendingLoads.Clear();
			loaded.Clear(); scenes.Clear(); prefabs.Clear(); assets.Clear(); sceneNames.Clear();
			currentScene = "";
			building = 0;
			LoadedScenes.Clear();
			Log.Clear();
			Time.Reset();
			Input.Reset();
			Resetting?.Invoke();
		}
	}
}
