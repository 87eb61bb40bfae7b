// Stand-in for the Unity engine: time, input, application, scenes by level, resources, prefs, logging and attributes.
using System;
using System.Collections.Generic;
using System.IO;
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
		/// <summary>
		/// Equals unscaledTime and moves only when a frame is stepped, unlike Unity, where it reads
		/// the real clock and changes within a frame.
		/// </summary>
		public static float realtimeSinceStartup => ut;
		public static int frameCount => frames;
		public static float timeScale { get => scale; set => scale = Math.Max(0f, value); }

		internal static void Advance(float delta)
		{
			udt = delta; dt = delta * scale; t += dt; ut += delta; frames++;
		}
		internal static void Reset() { dt = udt = t = ut = 0f; scale = 1f; frames = 0; }
	}

	public enum KeyCode { Escape, C, V }

	public static class Input
	{
		internal static HashSet<KeyCode> pending = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key) => down.Contains(key);

		internal static void NextFrame() { down = pending; pending = new HashSet<KeyCode>(); }
		internal static void Reset() { pending.Clear(); down.Clear(); }
	}

	public static class Application
	{
		public static bool isPlaying => true;
		public static string loadedLevelName => Engine.currentScene;

		public static void LoadLevel(string name) => Engine.QueueLoad(name, false);
		public static AsyncOperation LoadLevelAsync(string name) => Engine.QueueLoad(name, false, true);
		public static void LoadLevelAdditive(string name) => Engine.QueueLoad(name, true);
		public static AsyncOperation LoadLevelAdditiveAsync(string name) => Engine.QueueLoad(name, true, true);
	}

	public class AsyncOperation
	{
		internal bool done;
		internal float start, duration;
		public bool isDone => done;
		public float progress => done ? 1f : duration > 0f ? Mathf.Min(0.9f, 0.9f * (Time.unscaledTime - start) / duration) : 0f;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForSecondsRealtime
	{
		internal readonly float seconds;
		public WaitForSecondsRealtime(float time) { seconds = time; }
	}

	public sealed class WaitForFixedUpdate { }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum Space { Self }

	public class TextAsset : Object
	{
		internal TextAsset(string text) { this.text = text; }
		public string text { get; }
		public override string ToString() => text;
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			if (Engine.loaded.TryGetValue(path, out Object cached) && cached) return cached;
			string file = FindFile(path);
			// Any file of that name under Resources becomes a TextAsset of its text, whatever its
			// extension, where Unity would load an image as a texture.
			Object found = file != null ? new TextAsset(File.ReadAllText(file)) { name = Path.GetFileNameWithoutExtension(file) } : Engine.GetAsset(path);
			// Unlike Unity, which returns null when nothing is found, a missing path gives an
			// empty GameObject, and that is cached like a real asset.
			if (!found) found = Placeholder(path);
			Engine.loaded[path] = found;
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

		// A blank asset: an empty GameObject named after the path, kept out of the scene.
		static Object Placeholder(string path)
		{
			Engine.building++;
			try { return new GameObject(path.Substring(path.LastIndexOf('/') + 1)); }
			finally { Engine.building--; }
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

		/// <summary>
		/// Each change is written to disk at once, unlike Unity, which writes on PlayerPrefs.Save
		/// or when the application quits.
		/// </summary>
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
	}

	public static class Debug
	{
		public static void Log(object message) => Write("", message);
		/// <summary>
		/// The context is ignored here; Unity uses it to select that object from the console entry.
		/// </summary>
		public static void Log(object message, Object context) => Write("", message);
		public static void LogWarning(object message) => Write("Warning: ", message);
		public static void LogError(object message) => Write("Error: ", message);

		internal static void Write(string prefix, object message)
		{
			string line = prefix + (message == null ? "Null" : message.ToString());
			Console.WriteLine(line);
			Engine.Log.Add(line);
		}
	}

	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class MultilineAttribute : Attribute { public MultilineAttribute(int lines) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type type;
		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}
}
