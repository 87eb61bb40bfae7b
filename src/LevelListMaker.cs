using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds a list of buttons by cloning itemPrefab under parent (this object when unset).
/// </summary>
public class LevelListMaker : MonoBehaviour {

	public GameObject itemPrefab;
	public Transform parent;

	public List<GameObject> MakeList(int count)
	{
		List<GameObject> list = new List<GameObject>();
		for (int i = 0; i < count; i++)
		{
			GameObject item = Instantiate(itemPrefab);
			item.name = itemPrefab.name + i;
			item.transform.SetParent(parent != null ? parent : transform, false);
			item.SetActive(true);
			list.Add(item);
		}
		return list;
	}
}
