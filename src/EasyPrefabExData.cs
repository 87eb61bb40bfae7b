using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// A component whose inspector values can be read out as named strings (GetExData) and set back
/// from them (SetExData), so an EasyPrefabNode can give each loaded instance its own values.
/// </summary>
public class EasyPrefabExData : MonoBehaviour
{
	public List<EasyPrefabsStringData> exDataList = new List<EasyPrefabsStringData>();

	// Overrides call this first, then RegisterValue for each of their values.
	public virtual void GetExData()
	{
		exDataList.Clear();
	}

	// Overrides call this first, then read the values they know from the list.
	public virtual void SetExData(List<EasyPrefabsStringData> list)
	{
		exDataList = new List<EasyPrefabsStringData>(list);
	}

	public void RegisterValue<T>(T value, string name)
	{
		exDataList.RemoveAll(d => d.Name == name);
		EasyPrefabsStringData data = new EasyPrefabsStringData();
		data.Name = name;
		data.value = System.Convert.ToString(value, CultureInfo.InvariantCulture);
		exDataList.Add(data);
	}
}
