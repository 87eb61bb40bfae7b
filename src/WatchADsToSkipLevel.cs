/*
 * Connects a reward-ad button to skipping the current level. A click requests a rewarded ad
 * through SDKManager; a finished ad unlocks and loads the next level, or returns to Cover when no
 * next level exists.
 */
using UnityEngine;

public class WatchADsToSkipLevel : MonoBehaviour {
	public RewardWatchAdButton watchADToSkipLevel;
	// Use this for initialization
	void Start () {
		if (watchADToSkipLevel != null) {
			watchADToSkipLevel.finishWatchAdAction = SuccessSkipLevel;
			watchADToSkipLevel.availableActionButton = OnClickWatchVideo;
		}
	}

	void OnClickWatchVideo( RewardWatchAdButton target) {
		SDKManager.Instance().WatchRewardAd(target);
	}

	public void SuccessSkipLevel()
	{
		if (Main.Sington ().GetNowLevelData (Main.Sington ().GetUserData ().nowlevel + 1) == null) {
			Loading.LoadScene("Cover", "Loading");
		} else {
			Main.Sington ().GetNowLevelData (Main.Sington ().GetUserData ().nowlevel + 1).isunlcok = true;
			Main.Sington ().GetUserData ().nowlevel += 1;
			TimeManager.scale=1;
			Loading.LoadScene (Application.loadedLevelName, "Loading");
		}
	}
}
