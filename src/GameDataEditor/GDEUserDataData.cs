/*
 * Holds one record of twelve values (two strings, five ints and five floats), each mirrored
 * between a private serialized field and GDEDataManager storage. A record is loaded by
 * LoadFromDict, which reads every field from the record dictionary and then calls
 * LoadFromSavedData, so stored values are applied last. Each setter writes only on change, under
 * _key, an underscore and the field's key string. Each Reset_ method resets one stored value and
 * rereads it from the record dictionary. LoadFromDict or LoadFromSavedData must run before any
 * setter so the stored keys carry the record key.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GameDataEditor 
{
	[System.Serializable]
	public class GDEUserDataData : IGDEData
		, IGDEPropertyNowcar
		, IGDEPropertyNowloader
		, IGDEPropertyNowlevel
		, IGDEPropertyMoney
		, IGDEPropertyForbiddenSkipLevelCount
		, IGDEPropertyGameOil
		, IGDEPropertyMaxOil
		, IGDEPropertyOilAddTime
		, IGDEPropertyOilUseEmptyTime
		, IGDEPropertyGamePP
		, IGDEPropertyMaxPP
		, IGDEPropertyPpAddTime
	{
		public GDEUserDataData()
		{
			_key = string.Empty;
		}
		/// <summary>
		/// Each static key string, not the property name, forms the stored key; changing one
		/// changes where that field is read and written.
		/// </summary>
		static string nowcarKey = "nowcar";
		[SerializeField]
		string _nowcar;
		public string nowcar
		{
			get
			{
				return _nowcar;
			}
			set
			{
				// Strings compare by value here, so assigning an equal string from elsewhere
				// writes nothing.
				if (_nowcar != value)
				{
					_nowcar = value;
					GDEDataManager.SetString(_key + "_" + nowcarKey, _nowcar);
				}
			}
		}
		static string nowloaderKey = "nowloader";
		[SerializeField]
		string _nowloader;
		public string nowloader
		{
			get
			{
				return _nowloader;
			}
			set
			{
				if (_nowloader != value)
				{
					_nowloader = value;
					GDEDataManager.SetString(_key + "_" + nowloaderKey, _nowloader);
				}
			}
		}
		static string nowlevelKey = "nowlevel";
		[SerializeField]
		int _nowlevel;
		public int nowlevel
		{
			get
			{
				return _nowlevel;
			}
			set
			{
				if (_nowlevel != value)
				{
					_nowlevel = value;
					// Ints are stored as given; nothing in the setter clamps the level, money or
					// counts to a range.
					GDEDataManager.SetInt(_key + "_" + nowlevelKey, _nowlevel);
				}
			}
		}
		static string moneyKey = "money";
		[SerializeField]
		int _money;
		public int money
		{
			get
			{
				return _money;
			}
			set
			{
				if (_money != value)
				{
					_money = value;
					// For record key Player, setting money from 100 to 250 writes 250 under
					// Player_money.
					GDEDataManager.SetInt(_key + "_" + moneyKey, _money);
				}
			}
		}
		static string forbiddenSkipLevelCountKey = "forbiddenSkipLevelCount";
		[SerializeField]
		int _forbiddenSkipLevelCount;
		public int forbiddenSkipLevelCount
		{
			get
			{
				return _forbiddenSkipLevelCount;
			}
			set
			{
				if (_forbiddenSkipLevelCount != value)
				{
					_forbiddenSkipLevelCount = value;
					// With record key Player, setting forbiddenSkipLevelCount from 0 to 1 writes 1
					// under Player_forbiddenSkipLevelCount; setting 1 again does nothing.
					GDEDataManager.SetInt(_key + "_" + forbiddenSkipLevelCountKey, _forbiddenSkipLevelCount);
				}
			}
		}
		static string gameOilKey = "gameOil";
		[SerializeField]
		float _gameOil;
		public float gameOil
		{
			get
			{
				return _gameOil;
			}
			set
			{
				// Floats compare exactly; NaN never equals itself, so assigning NaN writes on
				// every set.
				if (_gameOil != value)
				{
					_gameOil = value;
					GDEDataManager.SetFloat(_key + "_" + gameOilKey, _gameOil);
				}
			}
		}
		/// <summary>
		/// This key is capitalised, unlike the others, and the stored key keeps that case, as in
		/// Player_MaxOil.
		/// </summary>
		static string MaxOilKey = "MaxOil";
		[SerializeField]
		float _MaxOil;
		public float MaxOil
		{
			get
			{
				return _MaxOil;
			}
			set
			{
				if (_MaxOil != value)
				{
					_MaxOil = value;
					GDEDataManager.SetFloat(_key + "_" + MaxOilKey, _MaxOil);
				}
			}
		}
		static string oilAddTimeKey = "oilAddTime";
		[SerializeField]
		float _oilAddTime;
		public float oilAddTime
		{
			get
			{
				return _oilAddTime;
			}
			set
			{
				if (_oilAddTime != value)
				{
					_oilAddTime = value;
					GDEDataManager.SetFloat(_key + "_" + oilAddTimeKey, _oilAddTime);
				}
			}
		}
		static string oilUseEmptyTimeKey = "oilUseEmptyTime";
		[SerializeField]
		float _oilUseEmptyTime;
		public float oilUseEmptyTime
		{
			get
			{
				return _oilUseEmptyTime;
			}
			set
			{
				if (_oilUseEmptyTime != value)
				{
					_oilUseEmptyTime = value;
					GDEDataManager.SetFloat(_key + "_" + oilUseEmptyTimeKey, _oilUseEmptyTime);
				}
			}
		}
		static string gamePPKey = "gamePP";
		[SerializeField]
		int _gamePP;
		public int gamePP
		{
			get
			{
				return _gamePP;
			}
			set
			{
				if (_gamePP != value)
				{
					_gamePP = value;
					GDEDataManager.SetInt(_key + "_" + gamePPKey, _gamePP);
				}
			}
		}
		static string maxPPKey = "maxPP";
		[SerializeField]
		int _maxPP;
		public int maxPP
		{
			get
			{
				return _maxPP;
			}
			set
			{
				if (_maxPP != value)
				{
					_maxPP = value;
					GDEDataManager.SetInt(_key + "_" + maxPPKey, _maxPP);
				}
			}
		}
		static string ppAddTimeKey = "ppAddTime";
		[SerializeField]
		float _ppAddTime;
		public float ppAddTime
		{
			get
			{
				return _ppAddTime;
			}
			set
			{
				if (_ppAddTime != value)
				{
					_ppAddTime = value;
					// As in every setter here, the field is updated before the write, so the
					// stored value and the field agree on return.
					GDEDataManager.SetFloat(_key + "_" + ppAddTimeKey, _ppAddTime);
				}
			}
		}
		public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
		{
            _key = dataKey;
            // A null dictionary skips the dictionary reads, so the fields come from saved data
            // alone.
            if(dict == null)
            {
                LoadFromSavedData(dataKey);
            }
            else
            {
				#region retreive value from dictionary
				// Each read targets one field by its key string; the reads do not depend on each
				// other, so their order does not matter.
				dict.TryGetString(nowcarKey, out _nowcar);
				dict.TryGetString(nowloaderKey, out _nowloader);
				dict.TryGetInt(nowlevelKey, out _nowlevel);
				dict.TryGetInt(moneyKey, out _money);
				dict.TryGetInt(forbiddenSkipLevelCountKey, out _forbiddenSkipLevelCount);
				dict.TryGetFloat(gameOilKey, out _gameOil);
				dict.TryGetFloat(MaxOilKey, out _MaxOil);
				dict.TryGetFloat(oilAddTimeKey, out _oilAddTime);
				dict.TryGetFloat(oilUseEmptyTimeKey, out _oilUseEmptyTime);
				dict.TryGetInt(gamePPKey, out _gamePP);
				dict.TryGetInt(maxPPKey, out _maxPP);
				dict.TryGetFloat(ppAddTimeKey, out _ppAddTime);
				#endregion
                // This is called after the dictionary reads, so each saved getter gets the
                // dictionary value as its second argument and its result is assigned last.
                LoadFromSavedData(dataKey);
            }
		}
		public override void LoadFromSavedData(string dataKey)
		{
			// _key is set again because this method can also be called directly, without
			// LoadFromDict.
			_key = dataKey;
			
			#region load custom data from saved data
			// Primitive type
			_nowcar = GDEDataManager.GetString(_key + "_" + nowcarKey, _nowcar);
			_nowloader = GDEDataManager.GetString(_key + "_" + nowloaderKey, _nowloader);
			_nowlevel = GDEDataManager.GetInt(_key + "_" + nowlevelKey, _nowlevel);
			_money = GDEDataManager.GetInt(_key + "_" + moneyKey, _money);
			_forbiddenSkipLevelCount = GDEDataManager.GetInt(_key + "_" + forbiddenSkipLevelCountKey, _forbiddenSkipLevelCount);
			_gameOil = GDEDataManager.GetFloat(_key + "_" + gameOilKey, _gameOil);
			_MaxOil = GDEDataManager.GetFloat(_key + "_" + MaxOilKey, _MaxOil);
			_oilAddTime = GDEDataManager.GetFloat(_key + "_" + oilAddTimeKey, _oilAddTime);
			_oilUseEmptyTime = GDEDataManager.GetFloat(_key + "_" + oilUseEmptyTimeKey, _oilUseEmptyTime);
			_gamePP = GDEDataManager.GetInt(_key + "_" + gamePPKey, _gamePP);
			_maxPP = GDEDataManager.GetInt(_key + "_" + maxPPKey, _maxPP);
			_ppAddTime = GDEDataManager.GetFloat(_key + "_" + ppAddTimeKey, _ppAddTime);
			#endregion
		}
		#region Reset to default methods
		public void Reset_nowcar()
		{
			// The reset comes before the read, so the field is refreshed from the record
			// dictionary after the stored value has been reset.
			GDEDataManager.ResetToDefault(_key, nowcarKey);
			
			Dictionary<string, object> dict;
			// The dictionary is fetched by record key alone; the field is then picked from it by
			// its key string.
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(nowcarKey, out _nowcar);
		}
		public void Reset_nowloader()
		{
			GDEDataManager.ResetToDefault(_key, nowloaderKey);
			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(nowloaderKey, out _nowloader);
		}
		public void Reset_nowlevel()
		{
			GDEDataManager.ResetToDefault(_key, nowlevelKey);
			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(nowlevelKey, out _nowlevel);
		}
		/// <summary>
		/// Only money changes here; the other fields keep their current values.
		/// </summary>
		public void Reset_money()
		{
			GDEDataManager.ResetToDefault(_key, moneyKey);
			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(moneyKey, out _money);
		}
		public void Reset_forbiddenSkipLevelCount()
		{
			GDEDataManager.ResetToDefault(_key, forbiddenSkipLevelCountKey);
			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(forbiddenSkipLevelCountKey, out _forbiddenSkipLevelCount);
		}
		public void Reset_gameOil()
		{
			GDEDataManager.ResetToDefault(_key, gameOilKey);
			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(gameOilKey, out _gameOil);
		}
		public void Reset_MaxOil()
		{
			GDEDataManager.ResetToDefault(_key, MaxOilKey);
			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(MaxOilKey, out _MaxOil);
		}
		public void Reset_oilAddTime()
		{
			GDEDataManager.ResetToDefault(_key, oilAddTimeKey);
			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(oilAddTimeKey, out _oilAddTime);
		}
		public void Reset_oilUseEmptyTime()
		{
			GDEDataManager.ResetToDefault(_key, oilUseEmptyTimeKey);
			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(oilUseEmptyTimeKey, out _oilUseEmptyTime);
		}
		/// <summary>
		/// Each reset touches one field, so resetting several means calling each Reset_ method in
		/// turn; this class has no ResetAll.
		/// </summary>
		public void Reset_gamePP()
		{
			GDEDataManager.ResetToDefault(_key, gamePPKey);
			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(gamePPKey, out _gamePP);
		}
		public void Reset_maxPP()
		{
			GDEDataManager.ResetToDefault(_key, maxPPKey);
			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(maxPPKey, out _maxPP);
		}
		public void Reset_ppAddTime()
		{
			GDEDataManager.ResetToDefault(_key, ppAddTimeKey);
			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			// TryGetFloat fills the out field directly, so the field is overwritten by whatever
			// that call outputs for ppAddTime.
			dict.TryGetFloat(ppAddTimeKey, out _ppAddTime);
		}
		#endregion
	}
}
