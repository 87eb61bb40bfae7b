/*
 * Keeps per-day reward settings and, when FreshData runs, copies each day's icon, both reward
 * amounts and label onto the matching item in the daily bonus control's list.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class DayBonusData : MonoBehaviour {
	public DailyBonusControl dailyBonusControl;
	[System.Serializable]
	public class dayData
    {
		public Sprite moneyicon;
		public int money;
		public int aDMoney;
		public string dayname = "DAY1";
	}
	/// <summary>
	/// Read by the same index as dailyBonusControl.dayList, so it needs at least as many entries as
	/// that list.
	/// </summary>
	public dayData[] datDatas;

	// Use this for initialization
	void Start () {
		if (dailyBonusControl == null)
		{
			dailyBonusControl = FindObjectOfType<DailyBonusControl>();
		}
	}
	[ContextMenu("FreshData")]
	public void FreshData()
    {
		for(int i=0;i<dailyBonusControl.dayList.Count;i++)
        {
			CoinItem coinItem = dailyBonusControl.dayList[i];
			coinItem.icon.sprite = datDatas[i].moneyicon;
			// Resizing to the sprite's native size lets icons of different sizes keep their own
			// proportions.
			coinItem.icon.SetNativeSize();
			coinItem.nomalReward.text = "+" + (datDatas[i].money);
			coinItem.ADReward.text = "+" + (datDatas[i].aDMoney);
			coinItem.dayText.text = datDatas[i].dayname;
		}
    }
}
