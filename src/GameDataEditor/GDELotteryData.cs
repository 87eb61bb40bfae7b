/*
 * Describes one lottery entry: a repeat count, a probability, an info text, a backup unlock item
 * key and a reference to a GDEUnLockItemData. Every setter stores its value through GDEDataManager
 * under _key, an underscore and the field key, but only when the value changes. LoadFromDict takes
 * defaults from the entry's dictionary, resolving the unlock item through the key string stored
 * there, and then overlays saved data. The reset methods restore defaults, and the unlock item
 * reset cascades into that item's own ResetAll.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GameDataEditor 
{
	[System.Serializable]
	public class GDELotteryData : IGDEData
		, IGDEPropertyRepeatability
		, IGDEPropertyProbability
		, IGDEPropertyInfo
		, IGDEPropertyBackupUnlockItemKey
		, IGDEPropertyUnLockItem
	{
		public GDELotteryData()
		{
			_key = string.Empty;
		}


		public GDELotteryData(string key)
		{
			_key = key;
		}
		static string repeatabilityKey = "repeatability";
		[SerializeField]
		int _repeatability;
		public int repeatability
		{
			get
			{
				return _repeatability;
			}
			set
			{
				if (_repeatability != value)
				{
					_repeatability = value;
					// With a _key of Lottery3, this stores under Lottery3_repeatability. Every
					// setter and LoadFromSavedData use the same join, so changing it in one place
					// alone would split reads from writes.
					GDEDataManager.SetInt(_key + "_" + repeatabilityKey, _repeatability);
				}
			}
		}
		static string probabilityKey = "probability";
		[SerializeField]
		float _probability;
		public float probability
		{
			get
			{
				return _probability;
			}
			set
			{
				if (_probability != value)
				{
					_probability = value;
					GDEDataManager.SetFloat(_key + "_" + probabilityKey, _probability);
				}
			}
		}
		static string infoKey = "info";
		[SerializeField]
		string _info;
		public string info
		{
			get
			{
				return _info;
			}
			set
			{
				if (_info != value)
				{
					_info = value;
					GDEDataManager.SetString(_key + "_" + infoKey, _info);
				}
			}
		}
		static string backupUnlockItemKeyKey = "backupUnlockItemKey";
		[SerializeField]
		string _backupUnlockItemKey;
		public string backupUnlockItemKey
		{
			get
			{
				return _backupUnlockItemKey;
			}
			set
			{
				if (_backupUnlockItemKey != value)
				{
					_backupUnlockItemKey = value;
					GDEDataManager.SetString(_key + "_" + backupUnlockItemKeyKey, _backupUnlockItemKey);
				}
			}
		}
		static string unLockItemKey = "unLockItem";
		[SerializeField]
		GDEUnLockItemData _unLockItem;
		public GDEUnLockItemData unLockItem
		{
			get
			{
				return _unLockItem;
			}
			set
			{
				if (_unLockItem != value)
				{
					_unLockItem = value;
					// The object is stored with SetCustom under _key + "_unLockItem", whereas the
					// entry's dictionary holds the unlock item as a key string.
					GDEDataManager.SetCustom<GDEUnLockItemData>(_key + "_" + unLockItemKey, _unLockItem);
				}
			}
		}
		public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
		{
            _key = dataKey;
            if(dict == null)
            {
                LoadFromSavedData(dataKey);
            }
            else
            {
				#region retreive value from dictionary
				// Retrieve _repeatability Value from dictionary
				dict.TryGetInt(repeatabilityKey, out _repeatability);

				// Retrieve _probability Value from dictionary
				dict.TryGetFloat(probabilityKey, out _probability);

				// Retrieve _info Value from dictionary
				dict.TryGetString(infoKey, out _info);

				// Retrieve _backupUnlockItemKey Value from dictionary
				dict.TryGetString(backupUnlockItemKeyKey, out _backupUnlockItemKey);

				// Retrieve _unLockItem value from dictionary
				string unLockItemKey1 = string.Empty;
				// The dictionary holds the unlock item as the key of another entry, and that key
				// is then looked up in GDEDataManager.DataDictionary to get the object itself.
				dict.TryGetString(unLockItemKey, out unLockItemKey1);
				dict.TryGetCustom<GDEUnLockItemData>(GDEDataManager.DataDictionary, unLockItemKey1, out _unLockItem);
				#endregion
                // Runs after the dictionary values are in the fields, because LoadFromSavedData
                // uses each field's current value as the fallback when nothing is saved.
                LoadFromSavedData(dataKey);
            }
		}
		public override void LoadFromSavedData(string dataKey)
		{
			_key = dataKey;
			
			#region load custom data from saved data
			// Primitive type
			_repeatability = GDEDataManager.GetInt(_key + "_" + repeatabilityKey, _repeatability);
			_probability = GDEDataManager.GetFloat(_key + "_" + probabilityKey, _probability);
			_info = GDEDataManager.GetString(_key + "_" + infoKey, _info);
			_backupUnlockItemKey = GDEDataManager.GetString(_key + "_" + backupUnlockItemKeyKey, _backupUnlockItemKey);

            // UnityEngine Custom Class object
			_unLockItem = GDEDataManager.GetCustom<GDEUnLockItemData>(_key + "_" + unLockItemKey, _unLockItem);
			#endregion
		}
		#region Reset to default methods
		/// <summary>
		/// Each single-field reset re-reads the entry's default dictionary after ResetToDefault and
		/// updates only that one field, leaving the others as they are.
		/// </summary>
		public void Reset_repeatability()
		{
			// Reset savedData to default value if exists
			GDEDataManager.ResetToDefault(_key, repeatabilityKey);
			
			// Load default saved value
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(repeatabilityKey, out _repeatability);
		}
		public void Reset_probability()
		{
			// Reset savedData to default value if exists
			GDEDataManager.ResetToDefault(_key, probabilityKey);
			
			// Load default saved value
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(probabilityKey, out _probability);
		}
		public void Reset_info()
		{
			// Reset savedData to default value if exists
			GDEDataManager.ResetToDefault(_key, infoKey);
			
			// Load default saved value
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(infoKey, out _info);
		}
		public void Reset_backupUnlockItemKey()
		{
			// Reset savedData to default value if exists
			GDEDataManager.ResetToDefault(_key, backupUnlockItemKeyKey);
			
			// Load default saved value
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(backupUnlockItemKeyKey, out _backupUnlockItemKey);
		}
		public void Reset_unLockItem()
		{
			// Reset savedData to default value if exists
			GDEDataManager.ResetToDefault(_key, unLockItemKey);
			
			// Load default saved value
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			string unLockItemKey1;
			dict.TryGetString(unLockItemKey, out unLockItemKey1);
			dict.TryGetCustom<GDEUnLockItemData>(GDEDataManager.DataDictionary, unLockItemKey1, out _unLockItem);
			// Assigns through the property rather than the field, so when the default object
			// differs from the current one, the setter also stores it with SetCustom.
			unLockItem = GDEDataManager.GetCustom<GDEUnLockItemData>(_key + "_" + unLockItemKey, _unLockItem);
			if (unLockItem != null)
			{
				// Cascades the reset into the linked unlock item, so resetting a lottery entry
				// also resets that item's own values.
				unLockItem.ResetAll();
			}
		}
		#endregion
		public void ResetAll()
		{
			// reset to default all value in data
			GDEDataManager.ResetToDefault(_key, infoKey);
			GDEDataManager.ResetToDefault(_key, probabilityKey);
			GDEDataManager.ResetToDefault(_key, repeatabilityKey);
			// The unLockItem key is reset here and again inside Reset_unLockItem just below.
			GDEDataManager.ResetToDefault(_key, unLockItemKey);
			GDEDataManager.ResetToDefault(_key, backupUnlockItemKeyKey);

			// reset to default all custom data types
			Reset_unLockItem();

			// Load default savedData
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			// Reloads every field from the defaults and then from saved data. If Get leaves dict
			// null, LoadFromDict falls back to saved data alone.
			LoadFromDict(_key, dict);
		}
	}
}
