/*
 * Holds one record's two values, a bool and a string, and keeps each field in step with
 * GDEDataManager. A record is loaded by LoadFromDict, which reads the fields from the record
 * dictionary and then lays saved values over them through LoadFromSavedData. Each setter writes a
 * changed value back under the record key plus a suffix. Each Reset_ method resets one stored
 * field and rereads it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GameDataEditor 
{
	[System.Serializable]
	public class GDESceneData : IGDEData
		, IGDEPropertyIsunlcok
		, IGDEPropertyPaykey
	{
		public GDESceneData()
		{
			_key = string.Empty;
		}
		/// <summary>
		/// This suffix is joined to _key with an underscore: for example, record key Scene1 gives
		/// the stored key Scene1_isunlcok.
		/// </summary>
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
				// Only a changed value is written, so assigning the same value makes no storage
				// call.
				if (_isunlcok != value)
				{
					_isunlcok = value;
					GDEDataManager.SetBool(_key + "_" + isunlcokKey, _isunlcok);
				}
			}
		}
		static string paykeyKey = "paykey";
		[SerializeField]
		string _paykey;
		public string paykey
		{
			get
			{
				return _paykey;
			}
			set
			{
				if (_paykey != value)
				{
					_paykey = value;
					GDEDataManager.SetString(_key + "_" + paykeyKey, _paykey);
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
				dict.TryGetBool(isunlcokKey, out _isunlcok);
				dict.TryGetString(paykeyKey, out _paykey);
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
			_paykey = GDEDataManager.GetString(_key + "_" + paykeyKey, _paykey);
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
		public void Reset_paykey()
		{
			GDEDataManager.ResetToDefault(_key, paykeyKey);
			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(paykeyKey, out _paykey);
		}
		#endregion
	}
}
