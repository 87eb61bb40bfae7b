using UnityEngine;
using System.Collections.Generic;

namespace GameDataEditor 
{
	/// <summary>
	/// Level record with twelve persisted fields. Each setter writes to saved data under
	/// "&lt;key&gt;_&lt;fieldKey&gt;", for example "level3_best" for best on level3.
	/// </summary>
	[System.Serializable]
	public class GDELevelData : IGDEData
		, IGDEPropertyIsunlcok
		, IGDEPropertyHp
		, IGDEPropertyNowStars
		, IGDEPropertyMoney
		, IGDEPropertyFreeModeRewarRatio
		, IGDEPropertyTime
		, IGDEPropertyG3st
		, IGDEPropertyG2st
		, IGDEPropertyG1st
		, IGDEPropertyBest
		, IGDEPropertyBounsRatio
		, IGDEPropertyBelongscene
	{
		public GDELevelData()
		{
			_key = string.Empty;
		}


		public GDELevelData(string key)
		{
			_key = key;
		}
		/// <summary>
		/// The spelling "isunlcok" is the actual stored key. Correcting the field or key spelling
		/// would change the saved-data key and lose what is already saved.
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
				if (_isunlcok != value)
				{
					_isunlcok = value;
					GDEDataManager.SetBool(_key + "_" + isunlcokKey, _isunlcok);
				}
			}
		}
		static string hpKey = "hp";
		[SerializeField]
		int _hp;
		public int hp
		{
			get
			{
				return _hp;
			}
			set
			{
				if (_hp != value)
				{
					_hp = value;
					GDEDataManager.SetInt(_key + "_" + hpKey, _hp);
				}
			}
		}
		static string nowStarsKey = "nowStars";
		[SerializeField]
		int _nowStars;
		public int nowStars
		{
			get
			{
				return _nowStars;
			}
			set
			{
				if (_nowStars != value)
				{
					_nowStars = value;
					GDEDataManager.SetInt(_key + "_" + nowStarsKey, _nowStars);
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
					GDEDataManager.SetInt(_key + "_" + moneyKey, _money);
				}
			}
		}
		static string freeModeRewarRatioKey = "freeModeRewarRatio";
		[SerializeField]
		int _freeModeRewarRatio;
		public int freeModeRewarRatio
		{
			get
			{
				return _freeModeRewarRatio;
			}
			set
			{
				if (_freeModeRewarRatio != value)
				{
					_freeModeRewarRatio = value;
					GDEDataManager.SetInt(_key + "_" + freeModeRewarRatioKey, _freeModeRewarRatio);
				}
			}
		}
		static string TimeKey = "Time";
		[SerializeField]
		float _Time;
		public float Time
		{
			get
			{
				return _Time;
			}
			set
			{
				// The exact float comparison means any change, however small, triggers a write.
				if (_Time != value)
				{
					_Time = value;
					GDEDataManager.SetFloat(_key + "_" + TimeKey, _Time);
				}
			}
		}
		static string g3stKey = "g3st";
		[SerializeField]
		float _g3st;
		public float g3st
		{
			get
			{
				return _g3st;
			}
			set
			{
				if (_g3st != value)
				{
					_g3st = value;
					GDEDataManager.SetFloat(_key + "_" + g3stKey, _g3st);
				}
			}
		}
		static string g2stKey = "g2st";
		[SerializeField]
		float _g2st;
		public float g2st
		{
			get
			{
				return _g2st;
			}
			set
			{
				if (_g2st != value)
				{
					_g2st = value;
					GDEDataManager.SetFloat(_key + "_" + g2stKey, _g2st);
				}
			}
		}
		static string g1stKey = "g1st";
		[SerializeField]
		float _g1st;
		public float g1st
		{
			get
			{
				return _g1st;
			}
			set
			{
				if (_g1st != value)
				{
					_g1st = value;
					GDEDataManager.SetFloat(_key + "_" + g1stKey, _g1st);
				}
			}
		}
		static string bestKey = "best";
		[SerializeField]
		float _best;
		public float best
		{
			get
			{
				return _best;
			}
			set
			{
				if (_best != value)
				{
					_best = value;
					GDEDataManager.SetFloat(_key + "_" + bestKey, _best);
				}
			}
		}
		static string bounsRatioKey = "bounsRatio";
		[SerializeField]
		float _bounsRatio;
		public float bounsRatio
		{
			get
			{
				return _bounsRatio;
			}
			set
			{
				if (_bounsRatio != value)
				{
					_bounsRatio = value;
					GDEDataManager.SetFloat(_key + "_" + bounsRatioKey, _bounsRatio);
				}
			}
		}
		static string belongsceneKey = "belongscene";
		[SerializeField]
		string _belongscene;
		public string belongscene
		{
			get
			{
				return _belongscene;
			}
			set
			{
				if (_belongscene != value)
				{
					_belongscene = value;
					GDEDataManager.SetString(_key + "_" + belongsceneKey, _belongscene);
				}
			}
		}
		/// <summary>
		/// Defaults are read first and saved data second, so saved player values win. A field
		/// absent from both keeps its earlier in-memory value.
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
				// Retrieve _isunlcok Value from dictionary
				dict.TryGetBool(isunlcokKey, out _isunlcok);

				// Retrieve _hp Value from dictionary
				dict.TryGetInt(hpKey, out _hp);

				// Retrieve _nowStars Value from dictionary
				dict.TryGetInt(nowStarsKey, out _nowStars);

				// Retrieve _money Value from dictionary
				dict.TryGetInt(moneyKey, out _money);

				// Retrieve _freeModeRewarRatio Value from dictionary
				dict.TryGetInt(freeModeRewarRatioKey, out _freeModeRewarRatio);

				// Retrieve _Time Value from dictionary
				dict.TryGetFloat(TimeKey, out _Time);

				// Retrieve _g3st Value from dictionary
				dict.TryGetFloat(g3stKey, out _g3st);

				// Retrieve _g2st Value from dictionary
				dict.TryGetFloat(g2stKey, out _g2st);

				// Retrieve _g1st Value from dictionary
				dict.TryGetFloat(g1stKey, out _g1st);

				// Retrieve _best Value from dictionary
				dict.TryGetFloat(bestKey, out _best);

				// Retrieve _bounsRatio Value from dictionary
				dict.TryGetFloat(bounsRatioKey, out _bounsRatio);

				// Retrieve _belongscene Value from dictionary
				dict.TryGetString(belongsceneKey, out _belongscene);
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
			_hp = GDEDataManager.GetInt(_key + "_" + hpKey, _hp);
			_nowStars = GDEDataManager.GetInt(_key + "_" + nowStarsKey, _nowStars);
			_money = GDEDataManager.GetInt(_key + "_" + moneyKey, _money);
			_freeModeRewarRatio = GDEDataManager.GetInt(_key + "_" + freeModeRewarRatioKey, _freeModeRewarRatio);
			_Time = GDEDataManager.GetFloat(_key + "_" + TimeKey, _Time);
			_g3st = GDEDataManager.GetFloat(_key + "_" + g3stKey, _g3st);
			_g2st = GDEDataManager.GetFloat(_key + "_" + g2stKey, _g2st);
			_g1st = GDEDataManager.GetFloat(_key + "_" + g1stKey, _g1st);
			_best = GDEDataManager.GetFloat(_key + "_" + bestKey, _best);
			_bounsRatio = GDEDataManager.GetFloat(_key + "_" + bounsRatioKey, _bounsRatio);
			_belongscene = GDEDataManager.GetString(_key + "_" + belongsceneKey, _belongscene);
			#endregion
		}
		#region Reset to default methods
		/// <summary>
		/// Each Reset_ method clears one saved value and then reloads that field's default. The
		/// reload does not guard against a missing default entry.
		/// </summary>
		public void Reset_isunlcok()
		{
			// Reset savedData to default value if exists
			GDEDataManager.ResetToDefault(_key, isunlcokKey);
			
			// Load default saved value
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetBool(isunlcokKey, out _isunlcok);
		}
		public void Reset_hp()
		{
			// Reset savedData to default value if exists
			GDEDataManager.ResetToDefault(_key, hpKey);
			
			// Load default saved value
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(hpKey, out _hp);
		}
		public void Reset_nowStars()
		{
			// Reset savedData to default value if exists
			GDEDataManager.ResetToDefault(_key, nowStarsKey);
			
			// Load default saved value
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(nowStarsKey, out _nowStars);
		}
		public void Reset_money()
		{
			// Reset savedData to default value if exists
			GDEDataManager.ResetToDefault(_key, moneyKey);
			
			// Load default saved value
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(moneyKey, out _money);
		}
		public void Reset_freeModeRewarRatio()
		{
			// Reset savedData to default value if exists
			GDEDataManager.ResetToDefault(_key, freeModeRewarRatioKey);
			
			// Load default saved value
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(freeModeRewarRatioKey, out _freeModeRewarRatio);
		}
		public void Reset_Time()
		{
			// Reset savedData to default value if exists
			GDEDataManager.ResetToDefault(_key, TimeKey);
			
			// Load default saved value
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(TimeKey, out _Time);
		}
		public void Reset_g3st()
		{
			// Reset savedData to default value if exists
			GDEDataManager.ResetToDefault(_key, g3stKey);
			
			// Load default saved value
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(g3stKey, out _g3st);
		}
		public void Reset_g2st()
		{
			// Reset savedData to default value if exists
			GDEDataManager.ResetToDefault(_key, g2stKey);
			
			// Load default saved value
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(g2stKey, out _g2st);
		}
		public void Reset_g1st()
		{
			// Reset savedData to default value if exists
			GDEDataManager.ResetToDefault(_key, g1stKey);
			
			// Load default saved value
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(g1stKey, out _g1st);
		}
		public void Reset_best()
		{
			// Reset savedData to default value if exists
			GDEDataManager.ResetToDefault(_key, bestKey);
			
			// Load default saved value
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(bestKey, out _best);
		}
		public void Reset_bounsRatio()
		{
			// Reset savedData to default value if exists
			GDEDataManager.ResetToDefault(_key, bounsRatioKey);
			
			// Load default saved value
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(bounsRatioKey, out _bounsRatio);
		}
		public void Reset_belongscene()
		{
			// Reset savedData to default value if exists
			GDEDataManager.ResetToDefault(_key, belongsceneKey);
			
			// Load default saved value
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(belongsceneKey, out _belongscene);
		}
		#endregion
		/// <summary>
		/// The order of these calls does not matter, but all twelve keys must appear; a key left
		/// out here would keep its saved value, because the LoadFromDict call below re-applies
		/// saved data.
		/// </summary>
		public void ResetAll()
		{
			// reset to default all value in data
			GDEDataManager.ResetToDefault(_key, isunlcokKey);
			GDEDataManager.ResetToDefault(_key, belongsceneKey);
			GDEDataManager.ResetToDefault(_key, TimeKey);
			GDEDataManager.ResetToDefault(_key, g3stKey);
			GDEDataManager.ResetToDefault(_key, g2stKey);
			GDEDataManager.ResetToDefault(_key, g1stKey);
			GDEDataManager.ResetToDefault(_key, hpKey);
			GDEDataManager.ResetToDefault(_key, nowStarsKey);
			GDEDataManager.ResetToDefault(_key, moneyKey);
			GDEDataManager.ResetToDefault(_key, bestKey);
			GDEDataManager.ResetToDefault(_key, bounsRatioKey);
			GDEDataManager.ResetToDefault(_key, freeModeRewarRatioKey);

			// Load default savedData
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			LoadFromDict(_key, dict);
		}
	}
}
