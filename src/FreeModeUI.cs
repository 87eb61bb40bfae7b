/*
 * On Awake, hides the UI objects listed for each mode that ModeInfo reports as active. The three
 * checks are independent, so every group whose mode flag is true is hidden. ShowAllUIItems, from
 * the context menu, reactivates every listed object.
 */
using UnityEngine;

public class FreeModeUI : MonoBehaviour {

	[Header("UI 全显示，关闭当前模式不用的UI")]
	public GameObject[] freeModeUI; 

	public GameObject[] levelModeUI; 
	
	public GameObject[] careerModeUI; 

	// Use this for initialization
	void Awake () {
		SetModeUI ();
	}
	
	public void SetModeUI () {
		// The array named after the active mode is the one switched off, so each array lists what
		// that mode does not use.
		if (ModeInfo.GetSington().IsInFreeMode) {
			for (int i = 0; i < freeModeUI.Length; i++) {
				freeModeUI[i].SetActive(false);
			}
		}

		if (ModeInfo.GetSington().IsInCareerMode) {
			for (int i = 0; i < careerModeUI.Length; i++) {
				careerModeUI[i].SetActive(false);
			}
		}


		if (ModeInfo.GetSington().IsInLevelMode) {
			for (int i = 0; i < levelModeUI.Length; i++) {
				levelModeUI[i].SetActive(false);
			}
		}
	}

	[ContextMenu("ShowAllUI")]
	public void ShowAllUIItems() {
		for (int i = 0; i < freeModeUI.Length; i++) {
			freeModeUI[i].SetActive(true);
		}
		for (int i = 0; i < careerModeUI.Length; i++) {
			careerModeUI[i].SetActive(true);
		}
		for (int i = 0; i < levelModeUI.Length; i++) {
			levelModeUI[i].SetActive(true);
		}
	}


}
