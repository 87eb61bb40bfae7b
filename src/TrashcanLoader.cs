using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The truck's trashcan lift, with the weights of the trashcans it can load.
/// </summary>
public class TrashcanLoader : MonoBehaviour
{
	public List<float> trashcanWeights = new List<float>();

	// The heaviest trashcan, 0 when there is none.
	public float GetMaximunTrashWeight()
	{
		float max = 0;
		for (int i = 0; i < trashcanWeights.Count; i++)
			max = Mathf.Max(max, trashcanWeights[i]);
		return max;
	}
}
