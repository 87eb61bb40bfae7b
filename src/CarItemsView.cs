using UnityEngine;
using GameDataEditor;

/// <summary>
/// One paint, wheel or vinyl item of the garage lists. A click posts clickNotification (ChangeColor,
/// ChangeWheel or ChangeVinyls) with this view as the sender.
/// </summary>
public class CarItemsView : MonoBehaviour {

	public GDEItemData _data;
	public string clickNotification = "ChangeColor";

	public GameObject lockFlag;
	public GameObject checkedFlag;

	public void OnClick()
	{
		NotificationCenter.DefaultCenter.PostNotification(this, clickNotification);
	}

	public void FreshView(bool isChecked)
	{
		lockFlag.SetActive(!_data.isunlcok);
		SetChecked(isChecked);
	}

	public void SetChecked(bool isChecked)
	{
		checkedFlag.SetActive(isChecked);
	}
}
