// Stand-in for the Unity engine: time, input, application, scenes by level, resources, prefs, logging and attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;
using Stubs;

namespace UnityEngine
{
	public static class Time
	{
		internal static float dt, udt, t, ut, scale = 1f;
		internal static int frames;
		public static float deltaTime => dt;
		public static float unscaledDeltaTime => udt;
		public static float time => t;
		public static float unscaledTime => ut;
		public static float realtimeSinceStartup => ut;
		public static int frameCount => frames;
		public static float timeScale { get => scale; set => scale = Math.Max(0f, value); }

		internal static void Advance(float delta)
		{
			udt = delta; dt = delta * scale; t += dt; ut += delta; frames++;
		}
		internal static void Reset() { dt = udt = t = ut = 0f; scale = 1f; frames = 0; }
	}

	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space, Delete,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow, LeftShift, RightShift, LeftControl, RightControl,
	}

	public static class Input
	{
		internal static HashSet<KeyCode> pending = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetKey(KeyCode key) => down.Contains(key);
		public static bool GetKeyUp(KeyCode key) => up.Contains(key);
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;

		internal static void NextFrame() { up = down; down = pending; pending = new HashSet<KeyCode>(); }
		internal static void Reset() { pending.Clear(); down.Clear(); up.Clear(); axes.Clear(); }
	}

	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public static event LogCallback logMessageReceived;
		internal static void RaiseLog(string condition, LogType type) => logMessageReceived?.Invoke(condition, "", type);

		public static bool isPlaying => true;
		public static string persistentDataPath => Engine.PersistentDataPath;
		public static string loadedLevelName => Engine.currentScene;

		public static void LoadLevel(string name) => Engine.QueueLoad(name, false);
		public static void LoadLevel(int index) => Engine.QueueLoad(Engine.SceneName(index), false);
		public static AsyncOperation LoadLevelAsync(string name) => Engine.QueueLoad(name, false, true);
		public static void LoadLevelAdditive(string name) => Engine.QueueLoad(name, true);
		public static AsyncOperation LoadLevelAdditiveAsync(string name) => Engine.QueueLoad(name, true, true);
		public static void Quit() => Debug.Log("Application.Quit");
		public static void OpenURL(string url) => Debug.Log("Application.OpenURL " + url);
	}

	public class YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		internal bool done;
		internal float start, duration;
		public bool isDone => done;
		public float progress => done ? 1f : duration > 0f ? Mathf.Min(0.9f, 0.9f * (Time.unscaledTime - start) / duration) : 0f;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForSecondsRealtime : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSecondsRealtime(float time) { seconds = time; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum Space { World, Self }

	public class TextAsset : Object
	{
		readonly byte[] data;
		public TextAsset() : this("") { }
		public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text ?? ""); }
		internal TextAsset(byte[] bytes) { data = bytes; }
		public string text
		{
			get
			{
				bool bom = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF;
				return bom ? Encoding.UTF8.GetString(data, 3, data.Length - 3) : Encoding.UTF8.GetString(data);
			}
		}
		public byte[] bytes => data;
		public override string ToString() => text;
	}

	public static class Resources
	{
		public static Object Load(string path) => Load(path, typeof(Object));
		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

		public static Object Load(string path, Type systemTypeInstance)
		{
			Type type = systemTypeInstance ?? typeof(Object);
			string key = path + "|" + type.FullName;
			if (Engine.loaded.TryGetValue(key, out Object cached) && cached) return cached;

			Object found = null;
			if (type.IsAssignableFrom(typeof(TextAsset)))
			{
				string file = FindFile(path);
				if (file != null) found = new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileNameWithoutExtension(file) };
			}
			if (found == null)
			{
				Object asset = Engine.GetAsset(path);
				if (asset && type.IsInstanceOfType(asset)) found = asset;
				else if (asset is GameObject g && typeof(Component).IsAssignableFrom(type)) found = g.GetComponent(type);
			}
			if (found == null) found = Placeholder(path, type);
			if (found) Engine.loaded[key] = found;
			return found;
		}

		static string FindFile(string path)
		{
			string full = Path.Combine(AppContext.BaseDirectory, "Resources", path.Replace('/', Path.DirectorySeparatorChar));
			string dir = Path.GetDirectoryName(full), file = Path.GetFileName(full);
			if (!Directory.Exists(dir)) return null;
			foreach (string f in Directory.GetFiles(dir, file + ".*"))
				if (Path.GetFileNameWithoutExtension(f) == file && !f.EndsWith(".meta")) return f;
			return null;
		}

		static Object Placeholder(string path, Type type)
		{
			string last = path.Substring(path.LastIndexOf('/') + 1);
			if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				GameObject go;
				Engine.building++;
				try { go = new GameObject(last); }
				finally { Engine.building--; }
				if (type == typeof(Object) || type == typeof(GameObject)) return go;
				if (type.IsAbstract) return null;
				return go.GetComponent(type) ?? go.AddComponent(type);
			}
			if (type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null) return null;
			Object o = (Object)Activator.CreateInstance(type);
			o.name = last;
			return o;
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> store;
		static string loadedFrom;

		sealed class Doc
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static string FilePath => Path.Combine(Engine.PersistentDataPath, "playerprefs.json");

		static Dictionary<string, object> Store
		{
			get
			{
				if (store != null && loadedFrom == Engine.PersistentDataPath) return store;
				loadedFrom = Engine.PersistentDataPath;
				store = new Dictionary<string, object>();
				if (File.Exists(FilePath))
				{
					Doc d = JsonSerializer.Deserialize<Doc>(File.ReadAllText(FilePath)) ?? new Doc();
					foreach (var kv in d.ints) store[kv.Key] = kv.Value;
					foreach (var kv in d.floats) store[kv.Key] = kv.Value;
					foreach (var kv in d.strings) store[kv.Key] = kv.Value;
				}
				return store;
			}
		}

		static void Write()
		{
			Doc d = new Doc();
			foreach (var kv in Store)
			{
				if (kv.Value is int i) d.ints[kv.Key] = i;
				else if (kv.Value is float f) d.floats[kv.Key] = f;
				else d.strings[kv.Key] = (string)kv.Value;
			}
			Directory.CreateDirectory(Engine.PersistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(d, new JsonSerializerOptions { WriteIndented = true }));
		}

		static void Set(string key, object value) { Store[key] = value; Write(); }
		static T Get<T>(string key, T def) => Store.TryGetValue(key, out object v) && v is T t ? t : def;

		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value ?? "");
		public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
		public static float GetFloat(string key, float defaultValue = 0f) => Get(key, defaultValue);
		public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
		public static bool HasKey(string key) => Store.ContainsKey(key);
		public static void DeleteKey(string key) { if (Store.Remove(key)) Write(); }
		public static void DeleteAll() { Store.Clear(); Write(); }
		public static void Save() => Write();
	}

	public static class Debug
	{
		public static void Log(object message) => Write(LogType.Log, message);
		public static void Log(object message, Object context) => Write(LogType.Log, message);
		public static void LogWarning(object message) => Write(LogType.Warning, message);
		public static void LogWarning(object message, Object context) => Write(LogType.Warning, message);
		public static void LogError(object message) => Write(LogType.Error, message);
		public static void LogError(object message, Object context) => Write(LogType.Error, message);

		internal static void Write(LogType type, object message)
		{
			string text = message == null ? "Null" : message.ToString();
			string prefix = type == LogType.Log ? "" : type == LogType.Warning ? "Warning: " : "Error: ";
			Console.WriteLine(prefix + text);
			Engine.Log.Add(prefix + text);
			Application.RaiseLog(text, type);
		}
	}

	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute { public readonly float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class MultilineAttribute : Attribute { public MultilineAttribute() { } public MultilineAttribute(int lines) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type[] types;
		public RequireComponent(Type requiredComponent) { types = new[] { requiredComponent }; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { types = new[] { requiredComponent, requiredComponent2 }; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) { types = new[] { requiredComponent, requiredComponent2, requiredComponent3 }; }
	}
}
