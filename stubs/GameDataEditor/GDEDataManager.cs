// Stand-in for the Game Data Editor runtime: the data store (records from the data file, saved values in PlayerPrefs).
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace GameDataEditor
{
	public static class GDEDataManager
	{
		public const string SchemaField = "_gdeSchema";

		public static Dictionary<string, object> DataDictionary { get; private set; } = new Dictionary<string, object>();

		public static bool Init(string dataFilePath)
		{
			TextAsset asset = Resources.Load(dataFilePath) as TextAsset;
			if (asset == null)
			{
				Debug.LogError("GDEDataManager: no data file at Resources/" + dataFilePath);
				return false;
			}
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(asset.text))
				{
					if (!(Convert(doc.RootElement) is Dictionary<string, object> data))
					{
						Debug.LogError("GDEDataManager: " + dataFilePath + " is not a JSON object");
						return false;
					}
					DataDictionary = data;
				}
				return true;
			}
			catch (JsonException e)
			{
				Debug.LogError("GDEDataManager: cannot parse " + dataFilePath + ": " + e.Message);
				return false;
			}
		}

		static object Convert(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					var dict = new Dictionary<string, object>();
					foreach (JsonProperty p in e.EnumerateObject()) dict[p.Name] = Convert(p.Value);
					return dict;
				case JsonValueKind.Array:
					var list = new List<object>();
					foreach (JsonElement item in e.EnumerateArray()) list.Add(Convert(item));
					return list;
				case JsonValueKind.Number:
					return e.TryGetInt32(out int i) ? i : (object)(float)e.GetDouble();
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}

		public static bool GetAllDataKeysBySchema(string schema, out List<string> keys)
		{
			keys = new List<string>();
			foreach (KeyValuePair<string, object> pair in DataDictionary)
				if (pair.Value is Dictionary<string, object> fields && fields.TryGetValue(SchemaField, out object s) && (s as string) == schema)
					keys.Add(pair.Key);
			return keys.Count > 0;
		}

		public static bool Get(string key, out Dictionary<string, object> data)
		{
			data = null;
			return key != null && DataDictionary.TryGetValue(key, out object value) && (data = value as Dictionary<string, object>) != null;
		}

		public static void SetBool(string savedKey, bool value) { PlayerPrefs.SetInt(savedKey, value ? 1 : 0); }
		public static void SetInt(string savedKey, int value) { PlayerPrefs.SetInt(savedKey, value); }
		public static void SetFloat(string savedKey, float value) { PlayerPrefs.SetFloat(savedKey, value); }
		public static void SetString(string savedKey, string value) { PlayerPrefs.SetString(savedKey, value ?? string.Empty); }

		public static bool GetBool(string savedKey, bool defaultValue) { return PlayerPrefs.HasKey(savedKey) ? PlayerPrefs.GetInt(savedKey, 0) != 0 : defaultValue; }
		public static int GetInt(string savedKey, int defaultValue) { return PlayerPrefs.HasKey(savedKey) ? PlayerPrefs.GetInt(savedKey, defaultValue) : defaultValue; }
		public static float GetFloat(string savedKey, float defaultValue) { return PlayerPrefs.HasKey(savedKey) ? PlayerPrefs.GetFloat(savedKey, defaultValue) : defaultValue; }
		public static string GetString(string savedKey, string defaultValue) { return PlayerPrefs.HasKey(savedKey) ? PlayerPrefs.GetString(savedKey, defaultValue) : defaultValue; }

		// A record is saved as its key and loaded again from the data file (with its own saved values).
		public static void SetCustom<T>(string savedKey, T value) where T : IGDEData
		{
			SetString(savedKey, value == null ? string.Empty : value.Key);
		}

		public static T GetCustom<T>(string savedKey, T defaultValue) where T : IGDEData, new()
		{
			T record;
			if (PlayerPrefs.HasKey(savedKey) && DataDictionary.TryGetCustom(PlayerPrefs.GetString(savedKey, string.Empty), out record))
				return record;
			return defaultValue;
		}

		// A list of records is saved as its keys, comma separated.
		public static void SetCustomList<T>(string savedKey, List<T> value) where T : IGDEData
		{
			var keys = new List<string>();
			if (value != null) foreach (T item in value) if (item != null) keys.Add(item.Key);
			SetString(savedKey, string.Join(",", keys));
		}

		public static List<T> GetCustomList<T>(string savedKey, List<T> defaultValue) where T : IGDEData, new()
		{
			if (!PlayerPrefs.HasKey(savedKey)) return defaultValue;
			var list = new List<T>();
			foreach (string key in PlayerPrefs.GetString(savedKey, string.Empty).Split(','))
			{
				T record;
				if (DataDictionary.TryGetCustom(key, out record)) list.Add(record);
			}
			return list;
		}

		public static void ResetToDefault(string key, string field)
		{
			PlayerPrefs.DeleteKey(key + "_" + field);
		}
	}
}
