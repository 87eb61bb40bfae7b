/*
 * Regenerates lives (gamePP) on a timer, one per ppAddTime seconds, and expires a 24-hour purchase
 * flag. Unlike OilAdder, it runs in every scene while waitToAddOne is set and relies on
 * AddPlayerLife's cap at maxPP rather than checking fullness first. Each change to gamePP is
 * copied to the "playerLife" key and read back into playerLife, which PPAdderCanvas reads to
 * choose its masks.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PPAdder : SDKComponent
{
    public int playerLife;
    public float nowLifeWaitTime;
    public bool waitToAddOne = true;
    private double lastLifeTime;
    private float oneLifeWaitTime = 0;
    public float RemainTime_24Hour;

    private double futureTime_24Hour;
    private float WaitTime_24Hour = 86400f;
    private static PPAdder sington;
    /// <summary>
    /// The same lazy, scene-persistent singleton as OilAdder.
    /// </summary>
    public static PPAdder GetSington()
    {
        if (sington == null)
        {
            GameObject gameObj = new GameObject();
            gameObj.name = "PPAdderSington";
            DontDestroyOnLoad(gameObj);
            sington = gameObj.AddComponent<PPAdder>();
        }
        return sington;
    }
    // Use this for initialization
    void Start()
    {
        oneLifeWaitTime = Main.Sington().GetUserData().ppAddTime;
        // The first run seeds the stored life count, a refill deadline one interval ahead, the
        // 24-hour deadline and a cleared purchase flag.
        if (PlayerPrefs.GetInt("fristStart_Life", 0) == 0)
        {
            PlayerPrefs.SetInt("fristStart_Life", 1);
            PlayerPrefs.SetInt("playerLife", Main.Sington().GetUserData().gamePP);
            PlayerPrefs.SetString("lastRemainTime", ((DateTime.Now - new DateTime(1970, 1, 1)).TotalSeconds + oneLifeWaitTime).ToString());
            PlayerPrefs.SetString("futureTime_24Hour", (DateTime.Now.DayOfYear * 86400 + DateTime.Now.TimeOfDay.TotalSeconds + WaitTime_24Hour).ToString());
            PlayerPrefs.SetInt("RealMoneyBuyPP", 0);
        }
        lastLifeTime = double.Parse(PlayerPrefs.GetString("lastRemainTime"));
        playerLife = PlayerPrefs.GetInt("playerLife");

    }

    // Update is called once per frame
    void Update()
    {
        if (waitToAddOne)
        {
            float remainTime = (float)(lastLifeTime - (DateTime.Now - new DateTime(1970, 1, 1)).TotalSeconds);
            if (remainTime < -oneLifeWaitTime)
            {
                // The life due at the deadline and each whole interval since are granted at once,
                // capped by maxPP; the part of an interval already waited counts toward the next.
                int addNumber = (int)Mathf.Abs(remainTime / oneLifeWaitTime) + 1;
                AddPlayerLife(addNumber);
                PlayerPrefs.SetString("lastRemainTime", ((DateTime.Now - new DateTime(1970, 1, 1)).TotalSeconds + oneLifeWaitTime + remainTime % oneLifeWaitTime).ToString());
                lastLifeTime = double.Parse(PlayerPrefs.GetString("lastRemainTime"));
            }
            else
            {
                // At maxPP the added life is dropped but the deadline still resets, so after a
                // life is spent the next one can arrive in less than a full interval.
                if (remainTime <= 0)
                {
                    AddPlayerLife(1);

                    PlayerPrefs.SetString("lastRemainTime", ((DateTime.Now - new DateTime(1970, 1, 1)).TotalSeconds + oneLifeWaitTime).ToString());
                    lastLifeTime = double.Parse(PlayerPrefs.GetString("lastRemainTime"));
                }
                // This is only the time to the next single life, not the time to full as in
                // OilAdder.
                nowLifeWaitTime = remainTime;
            }
            
        }
        if (PlayerPrefs.GetInt("RealMoneyBuyPP") == 1)
        {
            // Uses the same day-of-year format that PPAdderCanvas.BuySucceeded writes; when the
            // time runs out the flag returns to 0.
            float remainTime = (float)(double.Parse(PlayerPrefs.GetString("futureTime_24Hour")) - (DateTime.Now.DayOfYear * 86400 + DateTime.Now.TimeOfDay.TotalSeconds));
            RemainTime_24Hour = remainTime;
            if (remainTime <= 0)
            {
                PlayerPrefs.SetInt("RealMoneyBuyPP", 0);
            }
        }

    }
    /// <summary>
    /// Capped add, e.g. 8 plus 10 with a maxPP of 10 gives 10; nothing is stored when lives are
    /// already full.
    /// </summary>
    public void AddPlayerLife(int i)
    {
        if (Main.Sington().GetUserData().gamePP < Main.Sington().GetUserData().maxPP)
        {
            if (Main.Sington().GetUserData().gamePP + i < Main.Sington().GetUserData().maxPP)
            {
                Main.Sington().GetUserData().gamePP += i;
            }
            else
            {
                Main.Sington().GetUserData().gamePP = Main.Sington().GetUserData().maxPP;
            }
            PlayerPrefs.SetInt("playerLife", Main.Sington().GetUserData().gamePP);
            playerLife = PlayerPrefs.GetInt("playerLife");
        }
    }
    /// <summary>
    /// Removes one life with a floor of 0 and always stores the result.
    /// </summary>
    public void DecreasePLayerLife()
    {
        if (Main.Sington().GetUserData().gamePP > 0)
        {
            Main.Sington().GetUserData().gamePP -= 1;
        }
        else
        {
            Main.Sington().GetUserData().gamePP = 0;
        }
        PlayerPrefs.SetInt("playerLife", Main.Sington().GetUserData().gamePP);
        playerLife = PlayerPrefs.GetInt("playerLife");

    }
}
