using UnityEngine;
using eeGames.Widget;

/// <summary>
/// The coin counter; its "Button" child opens the shop (the shop hides it while open).
/// </summary>
public class Coins : MonoBehaviour {

	public void OnClick()
	{
		WidgetManager.Instance.Push(WidgetName.ShopPanle, true, false);
	}
}
