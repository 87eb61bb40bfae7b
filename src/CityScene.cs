/*
 * Loads the city scene additively at most once per run, using a static flag that both CityCheck
 * and the scene's own Start set, and marks each non-null listed object DontDestroyOnLoad.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CityScene : MonoBehaviour {
	public List<GameObject> citySceneObjectList = new List<GameObject>();
	// Use this for initialization
	static bool hasLoad = false;
	void Start () {
		// Setting the flag here also covers the case where the city scene was opened without going
		// through CityCheck.
		hasLoad = true;
		for(int i=0;i<citySceneObjectList.Count;i++)
        {
			if(citySceneObjectList[i]!=null)
            {
				DontDestroyOnLoad(citySceneObjectList[i]);
			}
        }
	}

	public static void CityCheck()
    {
		if(hasLoad)
        {
			return;
        }
		hasLoad = true;

		Debug.Log("Load City Scene Addition" + Time.time);

		Application.LoadLevelAdditive("CityScene");
	}
}
