/*
 * Opens the daily bonus canvas prefab from Resources and rewrites the saved reward-day state in
 * PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class DailyBonusExample : MonoBehaviour
{
    public int d = 0;
    public void OnOpen()
    {
        Instantiate(Resources.Load("DailyBonusCanvas"));
    }
    public void OneDayLater()
    {

        // d rises by one per call: the first call stores today, the second yesterday, and so on.
        DateTime day = System.DateTime.Now.AddDays(-(d++));
        PlayerPrefs.SetInt("HasGotReward", 0);
        PlayerPrefs.SetInt("NowDay", day.DayOfYear);

        Debug. Log("OneDayLater");
    }
}
