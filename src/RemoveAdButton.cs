/*
 * Greys out the button when interstitial ads are off, and on pointer release opens the shop panel
 * only while they are on.
 */
using UnityEngine;
using eeGames.Widget;
public class RemoveAdButton : MonoBehaviour , UnityEngine.EventSystems.IPointerUpHandler {
	// Use this for initialization
	void Start () {
		if(!SDKManager.Instance().isAdmobInterstitialOpen)
		{
			this.GetComponent<UnityEngine.UI.Image>().color = new Color(0.5f,0.5f,0.5f,1);
		}
	}

	public void OnPointerUp(UnityEngine.EventSystems.PointerEventData eventData)
	{
		if(SDKManager.Instance().isAdmobInterstitialOpen)
		{
			wSingleton<WidgetManager>.Instance.Push(WidgetName.ShopPanle, true, false, false, false, null);
		}
	}
}
