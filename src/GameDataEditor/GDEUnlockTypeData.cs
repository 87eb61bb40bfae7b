/*
 * A record type with no fields, referenced by GDEUnLockItemData; loading only records the key in
 * _key.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GameDataEditor 
{
	[System.Serializable]
	public class GDEUnlockTypeData : IGDEData
	{
		public GDEUnlockTypeData()
		{
			_key = string.Empty;
		}
		public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
		{
			_key = dataKey;
		}
		public override void LoadFromSavedData(string dataKey)
		{
			_key = dataKey;
		}
		public void ResetAll()
		{
			// Load default savedData
			Dictionary<string, object> dict;
			// Fetches the record dictionary and reloads through LoadFromDict, which here only sets
			// _key.
			GDEDataManager.Get(_key, out dict);
			LoadFromDict(_key, dict);
		}
	}
}
