/*
 * Holds one record of six values: two ints, a float, two strings and a reference to a
 * GDEUnlockTypeData record. Loading reads the fields from the record dictionary and then lays
 * saved values over them. Setters write changed values under _key, an underscore and the field's
 * key. The reference is kept in the dictionary as the other record's key and is resolved through
 * GDEDataManager.DataDictionary. ResetAll resets every field, resets the referenced record too,
 * and reloads from the record dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GameDataEditor 
{
	[System.Serializable]
	public class GDEUnLockItemData : IGDEData
		, IGDEPropertyCoin
		, IGDEPropertyUsd
		, IGDEPropertyGoodcount
		, IGDEPropertyFirstPurchaseUnlock
		, IGDEPropertyPurchaseId
		, IGDEPropertyUnlockType
	{
		public GDEUnLockItemData()
		{
			_key = string.Empty;
		}
		static string coinKey = "coin";
		[SerializeField]
		int _coin;
		public int coin
		{
			get
			{
				return _coin;
			}
			set
			{
				if (_coin != value)
				{
					_coin = value;
					// With record key Item1, setting coin from 5 to 8 writes 8 under Item1_coin;
					// setting 8 again writes nothing.
					GDEDataManager.SetInt(_key + "_" + coinKey, _coin);
				}
			}
		}
		static string usdKey = "usd";
		[SerializeField]
		float _usd;
		public float usd
		{
			get
			{
				return _usd;
			}
			set
			{
				// Floats are compared exactly, so any difference, however small, counts as a
				// change and is written.
				if (_usd != value)
				{
					_usd = value;
					GDEDataManager.SetFloat(_key + "_" + usdKey, _usd);
				}
			}
		}
		static string goodcountKey = "goodcount";
		[SerializeField]
		int _goodcount;
		public int goodcount
		{
			get
			{
				return _goodcount;
			}
			set
			{
				if (_goodcount != value)
				{
					_goodcount = value;
					GDEDataManager.SetInt(_key + "_" + goodcountKey, _goodcount);
				}
			}
		}
		static string firstPurchaseUnlockKey = "firstPurchaseUnlock";
		[SerializeField]
		string _firstPurchaseUnlock;
		public string firstPurchaseUnlock
		{
			get
			{
				return _firstPurchaseUnlock;
			}
			set
			{
				if (_firstPurchaseUnlock != value)
				{
					_firstPurchaseUnlock = value;
					GDEDataManager.SetString(_key + "_" + firstPurchaseUnlockKey, _firstPurchaseUnlock);
				}
			}
		}
		static string purchaseIdKey = "purchaseId";
		[SerializeField]
		string _purchaseId;
		public string purchaseId
		{
			get
			{
				return _purchaseId;
			}
			set
			{
				if (_purchaseId != value)
				{
					_purchaseId = value;
					GDEDataManager.SetString(_key + "_" + purchaseIdKey, _purchaseId);
				}
			}
		}
		static string unlockTypeKey = "unlockType";
		[SerializeField]
		GDEUnlockTypeData _unlockType;
		public GDEUnlockTypeData unlockType
		{
			get
			{
				return _unlockType;
			}
			set
			{
				// This compares references unless the type defines its own equality, so a
				// different object with the same content is still written.
				if (_unlockType != value)
				{
					_unlockType = value;
					GDEDataManager.SetCustom<GDEUnlockTypeData>(_key + "_" + unlockTypeKey, _unlockType);
				}
			}
		}
		public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
		{
            _key = dataKey;
            // With a null dictionary, the fields are filled from saved data alone.
            if(dict == null)
            {
                LoadFromSavedData(dataKey);
            }
            else
            {
				#region retreive value from dictionary
				dict.TryGetInt(coinKey, out _coin);
				dict.TryGetFloat(usdKey, out _usd);
				dict.TryGetInt(goodcountKey, out _goodcount);
				dict.TryGetString(firstPurchaseUnlockKey, out _firstPurchaseUnlock);
				dict.TryGetString(purchaseIdKey, out _purchaseId);
				// The dictionary holds the referenced record's key, not the record itself; that
				// key is read first and then looked up in the full data dictionary.
				string unlockTypeKey1 = string.Empty;
				dict.TryGetString(unlockTypeKey, out unlockTypeKey1);
				dict.TryGetCustom<GDEUnlockTypeData>(GDEDataManager.DataDictionary, unlockTypeKey1, out _unlockType);
				#endregion
                // This runs after the dictionary reads, so saved values are applied last, over
                // what the dictionary gave; each getter gets the dictionary value as its second
                // argument.
                LoadFromSavedData(dataKey);
            }
		}
		public override void LoadFromSavedData(string dataKey)
		{
			_key = dataKey;
			
			#region load custom data from saved data
			// Primitive type
			_coin = GDEDataManager.GetInt(_key + "_" + coinKey, _coin);
			_usd = GDEDataManager.GetFloat(_key + "_" + usdKey, _usd);
			_goodcount = GDEDataManager.GetInt(_key + "_" + goodcountKey, _goodcount);
			_firstPurchaseUnlock = GDEDataManager.GetString(_key + "_" + firstPurchaseUnlockKey, _firstPurchaseUnlock);
			_purchaseId = GDEDataManager.GetString(_key + "_" + purchaseIdKey, _purchaseId);

			// Custom Class object
			_unlockType = GDEDataManager.GetCustom<GDEUnlockTypeData>(_key + "_" + unlockTypeKey, _unlockType);
			#endregion
		}
		#region Reset to default methods
		public void Reset_coin()
		{
			// The stored value is reset first and the record dictionary is read after, so the
			// field is refreshed once the reset has happened.
			GDEDataManager.ResetToDefault(_key, coinKey);
			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(coinKey, out _coin);
		}
		public void Reset_usd()
		{
			GDEDataManager.ResetToDefault(_key, usdKey);
			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(usdKey, out _usd);
		}
		public void Reset_goodcount()
		{
			GDEDataManager.ResetToDefault(_key, goodcountKey);
			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(goodcountKey, out _goodcount);
		}
		public void Reset_firstPurchaseUnlock()
		{
			GDEDataManager.ResetToDefault(_key, firstPurchaseUnlockKey);
			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(firstPurchaseUnlockKey, out _firstPurchaseUnlock);
		}
		public void Reset_purchaseId()
		{
			GDEDataManager.ResetToDefault(_key, purchaseIdKey);
			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(purchaseIdKey, out _purchaseId);
		}
		public void Reset_unlockType()
		{
			GDEDataManager.ResetToDefault(_key, unlockTypeKey);
			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			string unlockTypeKey1;
			dict.TryGetString(unlockTypeKey, out unlockTypeKey1);
			dict.TryGetCustom<GDEUnlockTypeData>(GDEDataManager.DataDictionary, unlockTypeKey1, out _unlockType);
			// The referenced record may not resolve, so it is reset only when it is found.
			if (_unlockType != null)
			{
				_unlockType.ResetAll();
			}
		}
		#endregion
		public void ResetAll()
		{
			// reset to default all value in data
			GDEDataManager.ResetToDefault(_key, coinKey);
			GDEDataManager.ResetToDefault(_key, usdKey);
			GDEDataManager.ResetToDefault(_key, goodcountKey);
			GDEDataManager.ResetToDefault(_key, firstPurchaseUnlockKey);
			GDEDataManager.ResetToDefault(_key, purchaseIdKey);
			GDEDataManager.ResetToDefault(_key, unlockTypeKey);

			// reset to default all custom data types
			Reset_unlockType();

			// Load default savedData
			Dictionary<string, object> dict;
			// Once the stored values are reset, the whole record is reloaded through LoadFromDict,
			// which also reads saved data; Reset_unlockType above has already reset the referenced
			// record's own data.
			GDEDataManager.Get(_key, out dict);
			LoadFromDict(_key, dict);
		}
	}
}
