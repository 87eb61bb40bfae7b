/*
 * Each frame, Update runs the timed refill while CanUpdateOil allows it, keeps the deadline
 * rolling while it doesn't, and expires the 24-hour purchase flag. A coroutine drains a fixed
 * amount every 0.1 s while decreaseOil is set. When the tank reaches zero it posts "OnBuyOil" once
 * and stops the player's car until OilAddCanvas re-arms postOnBuyOil. The fuel value itself lives
 * in Main's user data, which this class reads and writes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Persistent fuel singleton. It refills fuel over time outside "ingame", drains it while
/// decreaseOil is set and tracks the 24-hour real-money state. Timestamps are stored as strings in
/// PlayerPrefs: the refill deadline in seconds since 1970, the 24-hour deadline in day-of-year
/// seconds plus time of day.
/// </summary>
public class OilAdder : SDKComponent
{
    public float remainAddoilTime;
    public bool waitToAddOne = true;
    private double lastLifeTime;
    private float oneLifeWaitTime = 0;
    private float decreasePerTick ;
    public float RemainTime_24Hour;
    public string lastRemainTime_Oil = "lastRemainTime_Oil";
    public string realMoneyBuy_Oil = "realMoneyBuy_Oil";
    public string futureTime_24Hour_Oil = "futureTime_24Hour_Oil";
    private double futureTime_24Hour;
    private float WaitTime_24Hour = 86400f;
    private static OilAdder sington;
    public bool decreaseOil;
    public GameDataEditor.GDEUserDataData userData { get { return Main.Sington().GetUserData(); } }
    /// <summary>
    /// Creates the single instance lazily on a new GameObject kept across scene loads, so callers
    /// need not place it in a scene.
    /// </summary>
    public static OilAdder GetSington()
    {
        if (sington == null)
        {
            GameObject gameObj = new GameObject();
            gameObj.name = "OilAdderSington";
            DontDestroyOnLoad(gameObj);
            sington = gameObj.AddComponent<OilAdder>();
        }
        return sington;
    }
    // Use this for initialization
    void Start()
    {
        // Seconds to refill one unit, so an empty tank refills in oilAddTime; e.g. 600 s over a
        // MaxOil of 100 gives 6 s per unit.
        oneLifeWaitTime = Main.Sington().GetUserData().oilAddTime / Main.Sington().GetUserData().MaxOil;
        // Amount drained per 0.1 s tick, so continuous driving empties a full tank in
        // oilUseEmptyTime seconds. For example, a MaxOil of 100 over 50 s gives 2 per second, or
        // 0.2 per tick; waitTimeToCheckDecreaseOil gets its value from its initializer before
        // Start runs.
        decreasePerTick = Main.Sington().GetUserData().MaxOil/ Main.Sington().GetUserData().oilUseEmptyTime * waitTimeToCheckDecreaseOil;
        // The first run seeds the refill deadline one unit ahead, the 24-hour deadline a day ahead
        // and a cleared purchase flag, so the parse below has a value to read.
        if (PlayerPrefs.GetInt("fristStart_Oil", 0) == 0)
        {
            PlayerPrefs.SetInt("fristStart_Oil", 1);
            PlayerPrefs.SetString(lastRemainTime_Oil, ((DateTime.Now - new DateTime(1970, 1, 1)).TotalSeconds + oneLifeWaitTime).ToString());
            PlayerPrefs.SetString(futureTime_24Hour_Oil, (DateTime.Now.DayOfYear * 86400 + DateTime.Now.TimeOfDay.TotalSeconds + WaitTime_24Hour).ToString());
            PlayerPrefs.SetInt(realMoneyBuy_Oil, 0);
        }
        // lastLifeTime mirrors the stored deadline; each write below is read straight back so
        // memory and storage agree.
        lastLifeTime = double.Parse(PlayerPrefs.GetString(lastRemainTime_Oil));
        StartCoroutine(DecreaseOil());
        showADsFlag = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (CanUpdateOil())
        {
            float remainTime = (float)(lastLifeTime - (DateTime.Now - new DateTime(1970, 1, 1)).TotalSeconds);
            // More than one whole unit interval has passed since the deadline. For example, a
            // remaining time of -20 s with 6 s per unit adds the unit due then and 3 more at once,
            // and the next one is due in 4 s.
            if (remainTime < -oneLifeWaitTime)
            {
                int addNumber = (int)Mathf.Abs(remainTime / oneLifeWaitTime) + 1;
                AddPlayerLife(addNumber);
                PlayerPrefs.SetString(lastRemainTime_Oil, ((DateTime.Now - new DateTime(1970, 1, 1)).TotalSeconds + oneLifeWaitTime + remainTime % oneLifeWaitTime).ToString());
                lastLifeTime = double.Parse(PlayerPrefs.GetString(lastRemainTime_Oil));
            }
            else
            {
                // The deadline has passed by less than one interval: add one unit and start a full
                // interval from now.
                if (remainTime <= 0)
                {
                    AddPlayerLife(1);

                    PlayerPrefs.SetString(lastRemainTime_Oil, ((DateTime.Now - new DateTime(1970, 1, 1)).TotalSeconds + oneLifeWaitTime).ToString());
                    lastLifeTime = double.Parse(PlayerPrefs.GetString(lastRemainTime_Oil));
                }
                // Total wait to full is the missing units times the interval plus the time left on
                // the current one; e.g. 10 units short at 6 s each with 4 s left gives 64 s.
                remainAddoilTime= (Main.Sington().GetUserData().MaxOil - Main.Sington().GetUserData().gameOil) * oneLifeWaitTime + remainTime;
            }
        }

        else
        {
            // While refill is paused, the deadline is pushed to one interval from now each time it
            // passes, so resuming never pays out units for the paused time.
            remainAddoilTime = (Main.Sington().GetUserData().MaxOil - Main.Sington().GetUserData().gameOil) * oneLifeWaitTime;
            float remainTime = (float)(lastLifeTime - (DateTime.Now - new DateTime(1970, 1, 1)).TotalSeconds);
            if (remainTime <= 0)
            {
                PlayerPrefs.SetString(lastRemainTime_Oil, ((DateTime.Now - new DateTime(1970, 1, 1)).TotalSeconds + oneLifeWaitTime).ToString());
                lastLifeTime = double.Parse(PlayerPrefs.GetString(lastRemainTime_Oil));
            }
        }

        if (PlayerPrefs.GetInt(realMoneyBuy_Oil) == 1)
        {
            // With permanent fuel the flag is never cleared and RemainTime_24Hour stops updating.
            if (OilAddCanvas.isForEverOil())
            {
                return;
            }
            // Both sides use day-of-year seconds plus the time of day; the flag drops to 0 once
            // the stored deadline is reached.
            float remainTime = (float)(double.Parse(PlayerPrefs.GetString(futureTime_24Hour_Oil)) - (DateTime.Now.DayOfYear * 86400 + DateTime.Now.TimeOfDay.TotalSeconds));
            RemainTime_24Hour = remainTime;
            if (remainTime <= 0)
            {
                PlayerPrefs.SetInt(realMoneyBuy_Oil, 0);
            }
        }

    }
    public float OilPesent()
    {
        float pesent;
        // With a MaxOil of 100, gameOil already reads as a percent; otherwise it is scaled, e.g.
        // 50 of 200 gives 25.
        if (Main.Sington().GetUserData().MaxOil == 100)
        {
            pesent = Main.Sington().GetUserData().gameOil;
        }
        else
        {
           pesent = 100.0f * (Main.Sington().GetUserData().gameOil / Main.Sington().GetUserData().MaxOil);
        }
        return pesent;

    }
    public bool OilIsFull()
    {
        if (Main.Sington().GetUserData().gameOil >= Main.Sington().GetUserData().MaxOil)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Timed refill is blocked in "ingame" unless the real-money flag is set; other scenes always
    /// allow it.
    /// </summary>
    public bool CanAddOil()
    {
        if (PlayerPrefs.GetInt(GetSington().realMoneyBuy_Oil) == 1)
        {
            return true;
        }
        else
        {
            if (Application.loadedLevelName == "ingame")
            {
                return false;
            }
        }
        return true;
    }
    public bool CanUpdateOil()
    {
        if (Application.loadedLevelName == "ingame")
        {
            return false;
        }
        if (Main.Sington().GetUserData().gameOil < Main.Sington().GetUserData().MaxOil)
        {
           return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// This is the timed-refill path, gated by CanAddOil and capped at MaxOil; e.g. 98 plus 5 with
    /// a MaxOil of 100 gives 100.
    /// </summary>
    public void AddPlayerLife(float i)
    {
        if (CanAddOil() && Main.Sington().GetUserData().gameOil < Main.Sington().GetUserData().MaxOil)
        {
            if (Main.Sington().GetUserData().gameOil + i < Main.Sington().GetUserData().MaxOil)
            {
                Main.Sington().GetUserData().gameOil += i;
            }
            else
            {
                Main.Sington().GetUserData().gameOil = Main.Sington().GetUserData().MaxOil;
            }
        }
        
    }
    /// <summary>
    /// Reward path with the same cap as AddPlayerLife but without the CanAddOil gate, so rewards
    /// land even in "ingame".
    /// </summary>
    public void WatchADsdPlayerLife(float i)
    {
        if (Main.Sington().GetUserData().gameOil < Main.Sington().GetUserData().MaxOil)
        {
            if (Main.Sington().GetUserData().gameOil + i < Main.Sington().GetUserData().MaxOil)
            {
                Main.Sington().GetUserData().gameOil += i;
            }
            else
            {
                Main.Sington().GetUserData().gameOil = Main.Sington().GetUserData().MaxOil;
            }
        }



    }

    /// <summary>
    /// Drain applies only while the real-money flag is 0, and the subtraction itself is not
    /// clamped. A later tick that finds gameOil at or below zero sets it to 0. If postOnBuyOil is
    /// still set, that tick clears it and schedules DelayPost 0.1 s later, so only one post happens
    /// until the canvas re-arms the flag.
    /// </summary>
    public void DecreasePLayerLife(float i)
    {
        if (PlayerPrefs.GetInt(realMoneyBuy_Oil) == 0)
        {
            if (Main.Sington().GetUserData().gameOil > 0)
            {
                Main.Sington().GetUserData().gameOil -= i;
            }
            else
            {
                Main.Sington().GetUserData().gameOil = 0;
                if (postOnBuyOil)
                {
                    postOnBuyOil = false;
                    if (showADsFlag)
                    {
                        showADsFlag = false;
                    }
                    Invoke("DelayPost",0.1f);
                }
            }
        }

    }
    /// <summary>
    /// Posts "OnBuyOil" for OiShowlPanel, stops the drain and halts the player's car. Control stays
    /// off for 20 s unless the canvas restores it sooner, and the speed and rigidbody motion are
    /// zeroed. CarParkGameRule.single is used without checks, so a car scene must be running.
    /// </summary>
    public void DelayPost()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, "OnBuyOil");
        decreaseOil = false;
        CarParkGameRule.single.userCar.canControl = false;
		DG.Tweening.DOVirtual.DelayedCall (20f, () => {
			CarParkGameRule.single.userCar.canControl = true;
		});
		CarParkGameRule.single.userCar.speed = 0;
		Rigidbody rigidbody = CarParkGameRule.single.userCar.GetComponent<Rigidbody>();
		rigidbody.velocity = Vector3.zero ;
		rigidbody.angularVelocity = Vector3.zero;
    }
    public bool postOnBuyOil = true;
    public bool showADsFlag = true;

    private float waitTimeToCheckDecreaseOil = 0.1f ;
    
    
    public float DecreaseOilPerSecond = 20;
    /// <summary>
    /// Each pass waits 0.1 s, drains once if decreaseOil is set, then starts a fresh copy of
    /// itself, so ticking lasts as long as the singleton's object.
    /// </summary>
    IEnumerator DecreaseOil()
    {
        yield return new WaitForSeconds(waitTimeToCheckDecreaseOil);
        if (decreaseOil)
        {
            DecreasePLayerLife(decreasePerTick);
        }
        StartCoroutine(DecreaseOil());
    }
    /// <summary>
    /// Under an hour this prints mm:ss, e.g. 125.7 gives 02:05. Longer times print hh:mm:ss from
    /// the TimeSpan, e.g. 3725 gives 01:02:05.
    /// </summary>
    public void SetTime(Text text, float time)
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
    /// <summary>
    /// Enough means at least 5% of MaxOil, e.g. 5 with a MaxOil of 100.
    /// </summary>
    public bool OilIsEnough()
    {
        if (Main.Sington().GetUserData().gameOil >= Main.Sington().GetUserData().MaxOil*0.05)
        {
            return true;
        }
        return false;
    }
}
