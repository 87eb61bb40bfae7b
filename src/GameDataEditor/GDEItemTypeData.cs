/*
 * Holds one string, TypeName, for a data entry identified by _key, and writes changes through to
 * GDEDataManager under _key + "_TypeName". Loading fills the field from the entry's dictionary and
 * then lets any saved value override it. The reset methods restore the default value and reload
 * it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GameDataEditor 
{
	[System.Serializable]
	public class GDEItemTypeData : IGDEData
		, IGDEPropertyTypeName
	{
		public GDEItemTypeData()
		{
			_key = string.Empty;
		}


		public GDEItemTypeData(string key)
		{
			_key = key;
		}
		static string TypeNameKey = "TypeName";
		[SerializeField]
		string _TypeName;
		public string TypeName
		{
			get
			{
				return _TypeName;
			}
			set
			{
				// Writes only when the value changes, so assigning the same name twice stores
				// nothing the second time. With a _key of type1, the stored key is type1_TypeName.
				if (_TypeName != value)
				{
					_TypeName = value;
					GDEDataManager.SetString(_key + "_" + TypeNameKey, _TypeName);
				}
			}
		}
		public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
		{
            _key = dataKey;
            // A null dictionary skips the defaults and reads only saved data, keeping the field's
            // current value as the fallback.
            if(dict == null)
            {
                LoadFromSavedData(dataKey);
            }
            else
            {
				#region retreive value from dictionary
				// Retrieve _TypeName Value from dictionary
				dict.TryGetString(TypeNameKey, out _TypeName);
				#endregion
                // Saved data is read after the dictionary, so a saved value wins. With no saved
                // value, GetString receives the dictionary value as its fallback, and that value
                // stays.
                LoadFromSavedData(dataKey);
            }
		}
		public override void LoadFromSavedData(string dataKey)
		{
			_key = dataKey;
			
			#region load custom data from saved data
			// Primitive type
			_TypeName = GDEDataManager.GetString(_key + "_" + TypeNameKey, _TypeName);
			#endregion
		}
		#region Reset to default methods
		public void Reset_TypeName()
		{
			// Reset savedData to default value if exists
			GDEDataManager.ResetToDefault(_key, TypeNameKey);
			
			// Load default saved value
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(TypeNameKey, out _TypeName);
		}
		#endregion
		public void ResetAll()
		{
			// reset to default all value in data
			GDEDataManager.ResetToDefault(_key, TypeNameKey);

			// Load default savedData
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			LoadFromDict(_key, dict);
		}
	}
}
