/*
 * A record type with no fields: both load methods only remember the record key in _key.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GameDataEditor 
{
	[System.Serializable]
	public class GDETrashmasterData : IGDEData
	{
		public GDETrashmasterData()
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
	}
}
