/*
 * Dialog that sells ad removal. OpenWindow creates it from a Resources prefab, and game time stays
 * frozen through its TimeFreezer until Close. A successful purchase turns off the chosen ad types,
 * pays rewardMoney, tells listeners to recheck their state, schedules a tip panel and closes the
 * dialog.
 */
using UnityEngine;
using DG.Tweening;
using eeGames.Widget;
using GameDataEditor;

public class RemoveAdPanel : SDKComponent
{
    string removeadInSheet = "removead";
    public static RemoveAdPanel instace;
    public string buyKey;
    public int rewardMoney = 60000;
    public bool removeInterstitailAd = true;
    public bool removeBannerAd = true;
    public bool removeHouseAd = true;

    TimeFreezer timefreezer;
    public TimeFreezer TimeFreezer
    {
        get
        {
            if(timefreezer == null)
            {
                // Fetched from the same object on first use, so the prefab must carry a
                // TimeFreezer.
                timefreezer = gameObject.GetComponent<TimeFreezer>();
            }
            return timefreezer;
        }
    }

    void Awake()
    {
        TimeFreezer.FreezeTime();
    }

    public void Close()
    {
        TimeFreezer.UnFreezeTime();
        Destroy(gameObject);
    }

    public void OnrealMoneyBy()
    {
        SDKManager.Instance().BillItem(this, buyKey);
        GDEUnLockItemData data;
        // Looks up the "removead" entry in the game data and passes it to Main.SellUnlockItems
        // right after starting the bill.
        GDEDataManager.DataDictionary.TryGetCustom(removeadInSheet, out data);
        Main.SellUnlockItems(data);
    }

    public override void BuySucceeded()
    {
        CloseAd();
        GetReward();
        NotificationCenter.DefaultCenter.PostNotification(this,"SetButtonState");
        PlayAnimation();
        Close();
    }

    public void PlayAnimation()
    {
        Debug.Log("play push remove ad animation");
        // The delayed call uses nothing from this panel, so it still fires after Close destroys
        // it; the last argument makes the half-second delay ignore time scale.
        DOVirtual.DelayedCall(.5f,()=> {
            WidgetManager.Instance.Push(WidgetName.RemoveAdTipPanel, true, true, false, false, null);
        }, true);
        
    }

    public void CloseAd()
    {
        if (removeInterstitailAd)
        {
            SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();
        }
        if (removeBannerAd)
        {
            SDKManager.Instance().CloseAdMobeBannerAllTheTime();
        }
        if (removeHouseAd)
        {
            SDKManager.Instance().CloseHouseAdAllTheTime();
        }
        // Refreshes SDK components after whichever ad types were closed above.
        SDKManager.Instance().FreashSDKComponents();
    }

    public void GetReward()
    {
        Main.Sington().GetUserData().money += rewardMoney;
    }

    public static void OpenWindow()
    {
        if(instace != null)
        {
            // Only one dialog exists at a time; an older instance is destroyed before the new one
            // is made.
            Destroy(instace.gameObject);
        }

        instace = ((GameObject)Instantiate(Resources.Load("RemoveAdDialog"))).GetComponent<RemoveAdPanel>();

        Transform root = null;
        if (FindObjectOfType<Fwindow>() != null)
        {
            root = FindObjectOfType<Fwindow>().transform;
        }
        // Falls back to the object named "FWindow" when no Fwindow component is found or its
        // object is inactive.
        if (root == null || !root.gameObject.activeSelf)
        {
            root = GameObject.Find("FWindow").transform;
        }
        instace.transform.parent = root;

        instace.transform.localScale = Vector3.one;
        instace.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        
    }
}
