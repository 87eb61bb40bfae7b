/*
 * Keeps one item record, holding an unlock flag, a resouce text and a nested unlock item, with the
 * same write-through setters, loaders and Reset_ methods as the vehicle record. CarItemsView shows
 * its lock flag while isunlcok is false. ResetAll resets every field, cascades into the nested
 * unlock item and reloads the whole object. The vehicle record's item slots and lists call it when
 * they are reset.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GameDataEditor 
{
	[System.Serializable]
	public class GDEItemData : IGDEData
		, IGDEPropertyIsunlcok
		, IGDEPropertyResouce
		, IGDEPropertyUnLockItem
	{
		public GDEItemData()
		{
			_key = string.Empty;
		}
		static string isunlcokKey = "isunlcok";
		[SerializeField]
		bool _isunlcok;
		public bool isunlcok
		{
			get
			{
				return _isunlcok;
			}
			set
			{
				if (_isunlcok != value)
				{
					_isunlcok = value;
					GDEDataManager.SetBool(_key + "_" + isunlcokKey, _isunlcok);
				}
			}
		}
		static string resouceKey = "resouce";
		[SerializeField]
		string _resouce;
		public string resouce
		{
			get
			{
				return _resouce;
			}
			set
			{
				if (_resouce != value)
				{
					_resouce = value;
					GDEDataManager.SetString(_key + "_" + resouceKey, _resouce);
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
					GDEDataManager.SetCustom<GDEUnLockItemData>(_key + "_" + unLockItemKey, _unLockItem);
				}
			}
		}
		/// <summary>
		/// Follows the same order as the vehicle record: key first, then dictionary values into the
		/// backing fields, then saved data through LoadFromSavedData.
		/// </summary>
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
				dict.TryGetBool(isunlcokKey, out _isunlcok);
				dict.TryGetString(resouceKey, out _resouce);
				string unLockItemKey1 = string.Empty;
				dict.TryGetString(unLockItemKey, out unLockItemKey1);
				dict.TryGetCustom<GDEUnLockItemData>(GDEDataManager.DataDictionary, unLockItemKey1, out _unLockItem);
				#endregion
                LoadFromSavedData(dataKey);
            }
		}
		public override void LoadFromSavedData(string dataKey)
		{
			_key = dataKey;
			
			#region load custom data from saved data
			// Primitive type
			_isunlcok = GDEDataManager.GetBool(_key + "_" + isunlcokKey, _isunlcok);
			// resouce comes back under its composed key, with the current text as the second
			// argument.
			_resouce = GDEDataManager.GetString(_key + "_" + resouceKey, _resouce);

			// Custom Class object
			_unLockItem = GDEDataManager.GetCustom<GDEUnLockItemData>(_key + "_" + unLockItemKey, _unLockItem);
			#endregion
		}
		#region Reset to default methods
		public void Reset_isunlcok()
		{
			GDEDataManager.ResetToDefault(_key, isunlcokKey);
			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetBool(isunlcokKey, out _isunlcok);
		}
		public void Reset_resouce()
		{
			GDEDataManager.ResetToDefault(_key, resouceKey);
			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(resouceKey, out _resouce);
		}
		public void Reset_unLockItem()
		{
			GDEDataManager.ResetToDefault(_key, unLockItemKey);
			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			string unLockItemKey1;
			dict.TryGetString(unLockItemKey, out unLockItemKey1);
			dict.TryGetCustom<GDEUnLockItemData>(GDEDataManager.DataDictionary, unLockItemKey1, out _unLockItem);
			if (_unLockItem != null)
			{
				_unLockItem.ResetAll();
			}
		}
		#endregion
		/// <summary>
		/// Calls ResetToDefault for each of the three fields, then Reset_unLockItem, which repeats
		/// the unlock item's ResetToDefault and cascades into that item's own ResetAll. Last, the
		/// record dictionary is fetched and LoadFromDict reloads every field.
		/// </summary>
		public void ResetAll()
		{
			// reset to default all value in data
			GDEDataManager.ResetToDefault(_key, isunlcokKey);
			GDEDataManager.ResetToDefault(_key, resouceKey);
			GDEDataManager.ResetToDefault(_key, unLockItemKey);

			// reset to default all custom data types
			Reset_unLockItem();

			// Load default savedData
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			// Reloading through LoadFromDict, rather than rereading single fields as the Reset_
			// methods do, also runs LoadFromSavedData, so saved entries are applied again after
			// the reset.
			LoadFromDict(_key, dict);
		}
	}
}
