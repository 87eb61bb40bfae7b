using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stands for a prefab in a bigger layout: LoadAsset puts an instance of the prefab at assetPath
/// (under Resources) under this node, gives its EasyPrefabExData components this node's values,
/// and then loads the nodes found beneath.
/// </summary>
public class EasyPrefabNode : MonoBehaviour
{
	public string assetPath;
	public List<EasyPrefabsStringData> exDataList = new List<EasyPrefabsStringData>();
	private bool hasLoad;

	public void LoadAsset()
	{
		if (hasLoad)
			return;
		hasLoad = true;
		if (!string.IsNullOrEmpty(assetPath))
		{
			GameObject prefab = Resources.Load(assetPath) as GameObject;
			if (prefab != null)
			{
				GameObject loadedAsset = Instantiate(prefab);
				loadedAsset.name = prefab.name;
				loadedAsset.transform.SetParent(transform, false);
				foreach (EasyPrefabExData data in loadedAsset.GetComponents<EasyPrefabExData>())
				{
					data.SetExData(exDataList);
				}
			}
		}
		foreach (EasyPrefabNode node in GetComponentsInChildren<EasyPrefabNode>(true))
		{
			if (node != this)
				node.LoadAsset();
		}
	}
}
