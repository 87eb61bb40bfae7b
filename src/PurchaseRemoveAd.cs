/*
 * Keeps its own object active only while interstitial, banner and house ads are all switched on in
 * SDKManager. It rechecks at Start and on each "SetButtonState" notification, such as the one
 * RemoveAdPanel posts after a purchase, and a click opens RemoveAdPanel.
 */
using UnityEngine;

public class PurchaseRemoveAd : MonoBehaviour
{
	
    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "SetButtonState");

        SetButtonState();
    }

    public void SetButtonState()
    {
        gameObject.SetActive(CheckState());
    }

    bool CheckState()
    {
        bool flag = true;

        if (flag && !SDKManager.Instance().isAdmobInterstitialOpen)
        {
            flag = false;
        }
        if (flag && !SDKManager.Instance().isAdmobBannerOpen)
        {
            flag = false;
        }
        if (flag && !SDKManager.Instance().isHouseadOpen)
        {
            flag = false;
        }

        return flag;
    }

    public void OnRemovePanelOpen()
    {
        RemoveAdPanel.OpenWindow();
    }
}
