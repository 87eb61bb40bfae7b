// Stand-in for the Game Data Editor runtime: reading typed fields and records out of record dictionaries.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace GameDataEditor
{
	public static class DictionaryExtensions
	{
		public static bool TryGetBool(this Dictionary<string, object> dict, string key, out bool value) { return TryGet(dict, key, out value); }
		public static bool TryGetInt(this Dictionary<string, object> dict, string key, out int value) { return TryGet(dict, key, out value); }
		public static bool TryGetFloat(this Dictionary<string, object> dict, string key, out float value) { return TryGet(dict, key, out value); }
		public static bool TryGetString(this Dictionary<string, object> dict, string key, out string value) { return TryGet(dict, key, out value); }

		static bool TryGet<T>(Dictionary<string, object> dict, string key, out T value)
		{
			value = default(T);
			if (dict == null || key == null || !dict.TryGetValue(key, out object raw) || raw == null) return false;
			try
			{
				value = (T)System.Convert.ChangeType(raw, typeof(T), CultureInfo.InvariantCulture);
				return true;
			}
			catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
			{
				return false;
			}
		}

		// The entry under key is either a record's field dictionary (key is then the record key)
		// or a record key naming a record of the data file. The record must belong to T's schema
		// (GDE<Schema>Data).
		public static bool TryGetCustom<TKey, TValue, T>(this Dictionary<TKey, TValue> dict, TKey key, out T value) where T : IGDEData, new()
		{
			value = null;
			if (dict == null || key == null || !dict.TryGetValue(key, out TValue raw)) return false;
			string recordKey = key as string;
			Dictionary<string, object> fields = raw as Dictionary<string, object>;
			if (fields == null && raw is string named)
			{
				recordKey = named;
				GDEDataManager.Get(named, out fields);
			}
			if (fields == null || recordKey == null || !IsOfSchema<T>(fields)) return false;
			value = new T();
			value.LoadFromDict(recordKey, fields);
			return true;
		}

		public static bool TryGetCustom<T>(this Dictionary<string, object> dict, Dictionary<string, object> data, string key, out T value) where T : IGDEData, new()
		{
			value = null;
			return data != null && !string.IsNullOrEmpty(key) && data.TryGetCustom<string, object, T>(key, out value);
		}

		// The field holds a list of record keys; each is loaded from the data file.
		public static bool TryGetCustomList<T>(this Dictionary<string, object> dict, string key, out List<T> value) where T : IGDEData, new()
		{
			value = null;
			if (dict == null || key == null || !dict.TryGetValue(key, out object raw) || !(raw is List<object> keys)) return false;
			value = new List<T>();
			foreach (object recordKey in keys)
			{
				T record;
				if (recordKey is string k && GDEDataManager.DataDictionary.TryGetCustom(k, out record)) value.Add(record);
			}
			return true;
		}

		static bool IsOfSchema<T>(Dictionary<string, object> fields)
		{
			string name = typeof(T).Name;
			if (!fields.TryGetValue(GDEDataManager.SchemaField, out object schema) || !name.StartsWith("GDE") || !name.EndsWith("Data")) return true;
			return (schema as string) == name.Substring(3, name.Length - 7);
		}
	}
}
