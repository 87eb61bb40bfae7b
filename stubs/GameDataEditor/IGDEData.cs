// Stand-in for the Game Data Editor runtime: the base of every generated data class.
using System.Collections.Generic;

namespace GameDataEditor
{
	public abstract class IGDEData
	{
		protected string _key;

		public string Key { get { return _key; } }

		public virtual void LoadFromDict(string dataKey, Dictionary<string, object> dict) { _key = dataKey; }

		public virtual void LoadFromSavedData(string dataKey) { _key = dataKey; }
	}
}
