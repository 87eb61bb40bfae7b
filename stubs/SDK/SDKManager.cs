// Stand-in for the studio's ads and billing SDK: ads are flags, rewarded ads complete at once, billing answers unpaid.
using System.Collections.Generic;
using UnityEngine;

public class SDKManager
{
    public enum InterstitialAdsType { InterstitialHouseAd }

    const string BannerKey = "SDK_AdmobBannerOpen", InterstitialKey = "SDK_AdmobInterstitialOpen", HouseAdKey = "SDK_HouseAdOpen";

    static SDKManager current;
    readonly HashSet<string> paid = new HashSet<string>();

    public bool isAdmobInterstitialOpen = PlayerPrefs.GetInt(InterstitialKey, 1) != 0;
    public bool isAdmobBannerOpen = PlayerPrefs.GetInt(BannerKey, 1) != 0;
    public bool isHouseadOpen = PlayerPrefs.GetInt(HouseAdKey, 1) != 0;
    public int InterstitialsShown;
    public int RewardAdsWatched;

    static SDKManager() { Stubs.Engine.Resetting += () => current = null; }

    public static SDKManager Instance() => current ??= new SDKManager();

    // Host side: the store reports this product as bought from now on.
    public void MarkPaid(string productId) => paid.Add(productId);

    public void ShowInterstitialAds(InterstitialAdsType type)
    {
        if (!isHouseadOpen) return;
        InterstitialsShown++;
        Debug.Log("SDK interstitial " + type);
    }

    public bool IsRewardAdReady() => true;

    // No ad is shown: the reward is granted at once.
    public void WatchRewardAd(SDKComponent target)
    {
        RewardAdsWatched++;
        Debug.Log("SDK reward ad watched");
        target.OnRewardAdCompleted();
    }

    public void BillItem(SDKComponent target, string productId)
    {
        if (productId != null && paid.Contains(productId))
        {
            Debug.Log("SDK purchase " + productId + " succeeded");
            target.BuySucceeded();
        }
        else
            Debug.Log("SDK purchase " + productId + " was not made");
    }

    public bool CheckRestoreItem(string productId) => productId != null && paid.Contains(productId);

    public void CloseAdMobeBannerAllTheTime()
    {
        isAdmobBannerOpen = false;
        PlayerPrefs.SetInt(BannerKey, 0);
    }

    public void CloseAdMobeInterstitialAllTheTime()
    {
        isAdmobInterstitialOpen = false;
        PlayerPrefs.SetInt(InterstitialKey, 0);
    }

    public void CloseHouseAdAllTheTime()
    {
        isHouseadOpen = false;
        PlayerPrefs.SetInt(HouseAdKey, 0);
    }

    // Lets every SDK component see the current ad switches.
    public void FreashSDKComponents()
    {
        Debug.Log("SDK components refreshed: " + Object.FindObjectsOfType<SDKComponent>().Length
            + " (banner " + isAdmobBannerOpen + ", interstitial " + isAdmobInterstitialOpen + ", house ad " + isHouseadOpen + ")");
    }
}
