using System.Collections.Generic;
using GameDataEditor;
using UnityEngine;

/// <summary>
/// The level selection panel: one button (with a LevelIcon) per level, in level order; each shows
/// its level's lock or stars from the data.
/// </summary>
public class LevelSelect : MonoBehaviour {

	public List<GameObject> levelButtons = new List<GameObject>();

	void Start()
	{
		for (int i = 0; i < levelButtons.Count; i++)
		{
			GDELevelData data = Main.Sington().GetNowLevelData(i + 1);
			LevelIcon icon = levelButtons[i].GetComponent<LevelIcon>();
			icon.level = i + 1;
			icon.starCount = data.nowStars;
			if (data.isunlcok)
				icon.SetUnLock();
			else
				icon.SetLock();
		}
	}
}
