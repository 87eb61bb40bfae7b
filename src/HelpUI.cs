/*
 * Plays the Help tween on enable and sends three buttons to the cover, level-select or garage
 * scenes.
 */
using UnityEngine;
using eeGames.Widget;

public class HelpUI : MonoBehaviour {

	void OnEnable()
	{
		UITween.ShowTween("Help");
	}

	public void OnBack () 
	{
		ChangeScene.StartChange("Cover", 2.0f);
	}

	public void OnLevel()
	{
		ChangeScene.StartChange("LevelSelect", 2.0f);
	}

	public void OnGarage()
	{
		Loading.LoadScene("Garage", "Loading");
	}
}
