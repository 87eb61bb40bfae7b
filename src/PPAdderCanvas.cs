/*
 * Popup for restoring lives: a rewarded ad adds one, and a real-money purchase adds ten and starts
 * the 24-hour flag that PPAdder expires. Start wires the ad button and listens for
 * "CheckBuyState". Update redraws the countdowns each frame, and each success path ends by
 * destroying the popup.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PPAdderCanvas : SDKComponent
{
    public RewardWatchAdButton WatchReward;
    public GameObject watchADsMask;
    public GameObject buyButtonMask;
    public GameObject buyButton;
    public GameObject waitBuyButton;
    public Text remainTime_24Hour;
    public Text remainTime_OneLife;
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
    }
    /// <summary>
    /// An active purchase masks the ad option and shows the waiting button. At 10 or more lives
    /// both the ad and buy options are masked; otherwise both are open.
    /// </summary>
    public void CheckBuyState()
    {
        if (PlayerPrefs.GetInt("RealMoneyBuyPP") == 1)
        {
            waitBuyButton.SetActive(true);
            watchADsMask.SetActive(true);
            buyButtonMask.SetActive(false);
        }
        else
        {
            if (PPAdder.GetSington().playerLife >= 10)
            {
                waitBuyButton.SetActive(false);
                watchADsMask.SetActive(true);
                buyButtonMask.SetActive(true);
            }
            else
            {
                waitBuyButton.SetActive(false);
                watchADsMask.SetActive(false);
                buyButtonMask.SetActive(false);
            }
        }
    }
    // Update is called once per frame
    public void Update()
    {
        FreshTime();
    }
    public void FreshTime()
    {
        // Below maxPP the countdown is the time to the next life; when full it shows zero.
        if (Main.Sington().GetUserData().gamePP < Main.Sington().GetUserData().maxPP)
        {
            SetTime(remainTime_OneLife, PPAdder.GetSington().nowLifeWaitTime);
        }
        else
        {
            SetTime(remainTime_OneLife, 0);
        }
        SetTime(remainTime_24Hour, PPAdder.GetSington().RemainTime_24Hour);
    }

    public void OnRealMoneyBuy()
    {
        SDKManager.Instance().BillItem(this, "LifeKey_2.99");
    }
    /// <summary>
    /// Writes the deadline a day ahead in the format PPAdder.Update compares against, then adds ten
    /// lives through the capped AddPlayerLife.
    /// </summary>
    public override void BuySucceeded()
    {
        DarkTonic.MasterAudio.MasterAudio.PlaySound("Buy");
        PlayerPrefs.SetInt("RealMoneyBuyPP", 1);
        PlayerPrefs.SetString("futureTime_24Hour", (DateTime.Now.DayOfYear * 86400 + DateTime.Now.TimeOfDay.TotalSeconds + 86400).ToString());
        PPAdder.GetSington().AddPlayerLife(10);
        Destroy(this.gameObject);
    }
    private void SuccessWatchADs()
    {
        DarkTonic.MasterAudio.MasterAudio.PlaySound("Buy");
        PPAdder.GetSington().AddPlayerLife(1);
        Destroy(this.gameObject);
    }
    private void OnClickWatchVideo(RewardWatchAdButton target)
    {
        SDKManager.Instance().WatchRewardAd(target);
    }
    public void OnClose()
    {
        Destroy(this.gameObject);
    }
    /// <summary>
    /// Same formatting as OilAdder.SetTime: mm:ss under an hour, e.g. 59 gives 00:59, otherwise
    /// hh:mm:ss.
    /// </summary>
    private void SetTime(Text text, float time)
    {
        if (time < 3600)
        {
            int minute = (int)((time) / 60);
            int second = (int)(time - (minute * 60));
            text.text = minute.ToString("00") + ":" + second.ToString("00");
        }
        else
        {
            TimeSpan t = TimeSpan.FromSeconds(time);

            text.text = string.Format("{0:D2}:{1:D2}:{2:D2}", t.Hours, t.Minutes, t.Seconds);
        }
    }
}
