using UnityEngine;

/// <summary>
/// The buy-car list: marks the clicked vehicle as checked.
/// </summary>
public class BuyCarControl : MonoBehaviour {

	public void ToggleCheckedFlag(BuyCarItemView target)
	{
		foreach (BuyCarItemView item in GetComponentsInChildren<BuyCarItemView>(true))
		{
			item.SetChecked(item == target);
		}
	}
}
