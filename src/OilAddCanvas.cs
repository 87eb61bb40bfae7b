/*
 * Refuel popup offering three ways to add fuel: a rewarded ad, an in-game cash payment and a
 * real-money purchase. Start wires the ad button callbacks, sets the masks and listens for
 * "CheckBuyState" so the masks can be refreshed later. Update redraws both countdowns from
 * OilAdder each frame. The ad, cash and purchase success paths all add fuel through
 * OilAdder.WatchADsdPlayerLife, which skips the "ingame" refill block; each then re-enables car
 * control and closes through OnClose.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class OilAddCanvas : SDKComponent
{
    public RewardWatchAdButton WatchReward;
    public GameObject watchADsMask,cashMask;
    public GameObject buyButtonMask;
    public GameObject buyButton;
    public GameObject waitBuyButton;
	public GameObject garageButton;
    public Text remainTime_24Hour;
    public Text remainTime_OneLife;
    private static string forEverOilPlayerPrefsKey = "isForEverOil";
    public float watchAdAwardPesent = 50;
    public float cashAdAwardPesent = 60;
	
	public int oilPayMoney;

    public Text watchAdAwardPesentText;

    // Use this for initialization
    void Start()
    {
        if (WatchReward != null)
        {
            WatchReward.finishWatchAdAction = SuccessWatchADs;
            WatchReward.availableActionButton = OnClickWatchVideo;
        }

        CheckBuyState();

        NotificationCenter.DefaultCenter.AddObserver(this, "CheckBuyState");
        StartFreshData();
    }
    public Text realMoneyText;
    public string oilPrice = "$1.99";
    public void StartFreshData()
    {
        realMoneyText.text =  oilPrice.ToString();
    }
    /// <summary>
    /// Picks one of three states. An active real-money purchase masks cash and ads and shows the
    /// waiting button, and a full tank masks cash and ads. Otherwise ads are open and cash depends
    /// on money; each state leaves the buy button unmasked.
    /// </summary>
    public void CheckBuyState()
    {
        if (PlayerPrefs.GetInt(OilAdder.GetSington().realMoneyBuy_Oil) == 1)
        {
            waitBuyButton.SetActive(true);
            cashMask.SetActive(true);
            watchADsMask.SetActive(true);
            buyButtonMask.SetActive(false);
        }
        else
        {
            if (OilAdder.GetSington().OilIsFull())
            {
                waitBuyButton.SetActive(false);
                watchADsMask.SetActive(true);
                cashMask.SetActive(true);
                buyButtonMask.SetActive(false);
            }
            else
            {
                waitBuyButton.SetActive(false);
                // The cash option is unmasked only when the player's money covers the price.
                // CashBuy uses the same comparison, so the two must stay in step.
                if (Main.Sington().GetUserData().money >= oilPayMoney)
                {
                    cashMask.SetActive(false); 
                }
                else
                {
                    cashMask.SetActive(true);
                }
                watchADsMask.SetActive(false);
                buyButtonMask.SetActive(false);
            }
        }

		// The garage shortcut appears only in "ingame".
		if (Application.loadedLevelName == "ingame") {
			garageButton.SetActive (true);
		}else
		{
			garageButton.SetActive (false);
		}

    }
    // Update is called once per frame
    public void Update()
    {
        FreshTime();
    }
    public void FreshTime()
    {
        // A full tank shows a zero refill countdown. OilAdder refreshes RemainTime_24Hour only
        // while the purchase flag is 1 and permanent fuel is not owned, so otherwise the 24-hour
        // text shows the last value computed.
        if (OilAdder.GetSington().OilIsFull())
        {
            OilAdder.GetSington().SetTime(remainTime_OneLife, 0);
        }
        else
        {
            OilAdder.GetSington().SetTime(remainTime_OneLife, OilAdder.GetSington().remainAddoilTime);
        }
        OilAdder.GetSington().SetTime(remainTime_24Hour, OilAdder.GetSington().RemainTime_24Hour);
    }
    public static bool isForEverOil()
    {
        // A missing key reads as 0, so a fresh install starts without permanent fuel.
        return PlayerPrefs.GetInt(forEverOilPlayerPrefsKey, 0) == 1;
    }
    /// <summary>
    /// Marks permanent fuel and the 24-hour purchase, then writes the deadline a day ahead in the
    /// day-of-year format OilAdder reads. Passing MaxOil tops any partly filled tank to full. The
    /// Destroy in OnClose takes effect at the end of the frame, so the analytics call after it
    /// still runs.
    /// </summary>
    public override void BuySucceeded()
    {
        DarkTonic.MasterAudio.MasterAudio.PlaySound("Buy");
        PlayerPrefs.SetInt(forEverOilPlayerPrefsKey, 1);
        PlayerPrefs.SetInt(OilAdder.GetSington().realMoneyBuy_Oil, 1);
        PlayerPrefs.SetString(OilAdder.GetSington().futureTime_24Hour_Oil, (DateTime.Now.DayOfYear * 86400 + DateTime.Now.TimeOfDay.TotalSeconds + 86400).ToString());
        OilAdder.GetSington().WatchADsdPlayerLife(Main.Sington().GetUserData().MaxOil);
		if (CarParkGameRule.single) {
			CarParkGameRule.single.userCar.canControl = true;
		}
        OnClose();

		if (GoogleAnalyticsV4.instance) 
			GoogleAnalyticsV4.instance.LogEvent("Pay money to add oil", "Add oil" ,Application.loadedLevelName, 0);
        
    }
    private void SuccessWatchADs()
    {
        DarkTonic.MasterAudio.MasterAudio.PlaySound("Buy");
        // The award is added in oil units, which equal percent only when MaxOil is 100.
        OilAdder.GetSington().WatchADsdPlayerLife(watchAdAwardPesent);
		if (CarParkGameRule.single)
			CarParkGameRule.single.userCar.canControl = true;
        OnClose();
		if (GoogleAnalyticsV4.instance)GoogleAnalyticsV4.instance.LogEvent("Watch Ad to add oil", "Add oil" , Application.loadedLevelName, 0);
    }
    public void CashBuy()
    {
        // Uses the same money test as CheckBuyState; when money is short nothing happens and the
        // popup stays open.
        if (Main.Sington().GetUserData().money >= oilPayMoney)
        {
            Main.PayMoeny(oilPayMoney, true);
            OilAdder.GetSington().WatchADsdPlayerLife(cashAdAwardPesent);
            if (CarParkGameRule.single)
                CarParkGameRule.single.userCar.canControl = true;
            OnClose();
        }
    }
    private void OnClickWatchVideo(RewardWatchAdButton target)
    {
        SDKManager.Instance().WatchRewardAd(target);
    }
    public void OnClose()
    {
        // Re-arms OilAdder so the next empty tank can post "OnBuyOil" again.
        OilAdder.GetSington().postOnBuyOil = true;
        Destroy(this.gameObject);
    }
	public void OnGarage()
	{
        OilAdder.GetSington().postOnBuyOil = true;
        Loading.LoadScene ("Garage", "Loading");
	}
    public string oilKey = "OilKey_2.99";
    public void OnRealMoneyBuy()
    {
        SDKManager.Instance().BillItem(this, oilKey);
    }
}
