using UnityEngine;

/// <summary>
/// The garage's settings corner; test is the live one and settingobj its settings button.
/// </summary>
public class TestWindow : MonoBehaviour {

	public static TestWindow test;

	public GameObject settingobj;

	void Awake()
	{
		test = this;
	}

	void OnDestroy()
	{
		if (test == this)
			test = null;
	}
}
