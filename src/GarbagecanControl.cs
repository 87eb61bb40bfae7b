using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A garbage bin: its look follows its type, and it holds the garbage the truck collects.
/// Both lists follow the order of GarbageCanType.
/// </summary>
public class GarbagecanControl : MonoBehaviour
{
	// The bin's look for each type; only the current type's is shown.
	public List<GameObject> typeModels = new List<GameObject>();
	// The garbage of each type, placed in the bin; a copy of one is what the bin holds.
	public List<GameObject> garbageModels = new List<GameObject>();
	// The garbage now in the bin.
	public GameObject copyGarbage;

	public void SetGarbageType(GarbageCanType type)
	{
		for (int i = 0; i < typeModels.Count; i++)
		{
			if (typeModels[i] != null)
				typeModels[i].SetActive(i == (int)type);
		}
	}

	// Shows the garbage model of the type in the bin.
	public void SetGarbage(GarbageCanType type)
	{
		for (int i = 0; i < garbageModels.Count; i++)
		{
			if (garbageModels[i] != null)
				garbageModels[i].SetActive(i == (int)type);
		}
		if ((int)type < garbageModels.Count && garbageModels[(int)type] != null)
			copyGarbage = garbageModels[(int)type];
	}

	// Refills the bin with a fresh copy of the type's garbage, in place of what it held.
	public void Copygarbage(GarbageCanType type)
	{
		if ((int)type >= garbageModels.Count || garbageModels[(int)type] == null)
			return;
		GameObject model = garbageModels[(int)type];
		GameObject copy = Instantiate(model, model.transform.position, model.transform.rotation);
		copy.transform.SetParent(model.transform.parent);
		copy.transform.localScale = model.transform.localScale;
		copy.SetActive(true);
		if (copyGarbage != null && !garbageModels.Contains(copyGarbage))
			Destroy(copyGarbage);
		for (int i = 0; i < garbageModels.Count; i++)
		{
			if (garbageModels[i] != null)
				garbageModels[i].SetActive(false);
		}
		copyGarbage = copy;
	}

	public void ToggleGarbageCanActive(bool flag)
	{
		gameObject.SetActive(flag);
	}
}
