using UnityEngine;

/// <summary>
/// The daily spin panel. HasOpenSpinPanel remembers that it was opened once since the game started.
/// </summary>
public class DailyLotteryReward : MonoBehaviour {

	public static bool HasOpenSpinPanel = false;
}
