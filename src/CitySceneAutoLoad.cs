/*
 * Starts the one-time city scene load, either on Start or on demand, optionally after a delay.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CitySceneAutoLoad : MonoBehaviour {
	public bool autoLoadCity = true;
	public float delayTime = 2f;
	// Use this for initialization
	void Start()
	{
		if (autoLoadCity)
		{
			LoadCityScene();
		}
	}

	public void LoadCityScene()
    {
		if(delayTime>0)
        {
			// The final true makes the delay ignore time scale, so a paused game still loads the
			// city on schedule.
			DOVirtual.DelayedCall(delayTime, () =>
			{
				LoadCitySceneWithoutDelay();
			}, true);
		}
		else
        {
			LoadCitySceneWithoutDelay();
		}
    }
	public void LoadCitySceneWithoutDelay()
    {
		CityScene.CityCheck();
	}
}
