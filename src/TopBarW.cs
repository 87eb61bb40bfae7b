using UnityEngine;
using eeGames.Widget;

/// <summary>
/// The garage's top bar: its buttons open the daily spin and the first-purchase offer.
/// </summary>
public class TopBarW : MonoBehaviour {

	public void OnDailySpinClick()
	{
		WidgetManager.Instance.Push(WidgetName.DailySpinPanel, true, true);
	}

	public void OnFirstPuechaseClick()
	{
		WidgetManager.Instance.Push(WidgetName.FirstPurchasePanel, true, true);
	}
}
