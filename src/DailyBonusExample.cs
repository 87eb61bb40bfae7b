using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Test hooks for the daily bonus panel.
/// </summary>
public class DailyBonusExample : MonoBehaviour
{
    public int d = 0;
    public void OnOpen()
    {
        GameObject ImageGameObject = (GameObject)Instantiate(Resources.Load("DailyBonusCanvas"));
    }
    public void OneDayLater()
    {

        System.DateTime t = System.DateTime.Now;
        // Each call saves a stored day one further back than the last, starting at today, and
        // clears the claimed flag.
        DateTime t2 = t.AddDays(-(d++));
        PlayerPrefs.SetInt("HasGotReward", 0);
        PlayerPrefs.SetInt("NowDay", t2.DayOfYear);

        Debug. Log("OneDayLater");
    }
}
