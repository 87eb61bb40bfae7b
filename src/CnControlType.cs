using UnityEngine;

/// <summary>
/// The driving controls: one GameObject per control scheme; only the chosen one ("CtrlType") is
/// active.
/// </summary>
public class CnControlType : MonoBehaviour {

	public GameObject[] ctrlTypes = new GameObject[0];

	void Start()
	{
		ChangeCtrl(PlayerPrefs.GetInt("CtrlType", 0));
	}

	public void ChangeCtrl(int type)
	{
		PlayerPrefs.SetInt("CtrlType", type);
		for (int i = 0; i < ctrlTypes.Length; i++)
		{
			ctrlTypes[i].SetActive(i == type);
		}
	}
}
