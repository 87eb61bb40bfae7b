using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One day's entry of the daily bonus panel; DayBonusData fills it.
/// </summary>
public class CoinItem : MonoBehaviour {

	public Image icon;
	public Text nomalReward;
	public Text ADReward;
	public Text dayText;
}
