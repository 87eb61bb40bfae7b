using UnityEngine;

/// <summary>
/// One vehicle in the buy-car list; a click posts ChangeCar with this view as the sender.
/// </summary>
public class BuyCarItemView : MonoBehaviour {

	public GameObject checkedFlag;

	public void OnClick()
	{
		NotificationCenter.DefaultCenter.PostNotification(this, "ChangeCar");
	}

	public void SetChecked(bool isChecked)
	{
		checkedFlag.SetActive(isChecked);
	}
}
