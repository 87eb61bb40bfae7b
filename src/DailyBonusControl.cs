using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The daily bonus panel: one CoinItem per day. "NowDay" holds the day of the year last seen and
/// "HasGotReward" is 1 once that day's reward was taken.
/// </summary>
public class DailyBonusControl : MonoBehaviour {

	public List<CoinItem> dayList = new List<CoinItem>();

	/// <summary>
	/// True while today's reward has not been taken; a new day clears the taken flag.
	/// </summary>
	public static bool TodayIsFirstEnterGame()
	{
		int today = DateTime.Now.DayOfYear;
		if (PlayerPrefs.GetInt("NowDay", -1) != today)
		{
			PlayerPrefs.SetInt("NowDay", today);
			PlayerPrefs.SetInt("HasGotReward", 0);
		}
		return PlayerPrefs.GetInt("HasGotReward", 0) == 0;
	}
}
