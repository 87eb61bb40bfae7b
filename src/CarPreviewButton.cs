/*
 * A single car entry in the list. It shows a lock overlay when its car data is not unlocked. On
 * click it selects its car number in the Garage and keeps its own highlight while clearing the
 * others.
 */
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;
using eeGames.Widget;
using GameDataEditor;

public class CarPreviewButton : MonoBehaviour {

	public Image carView;
	public GameObject lockObj;
	public GDECarData data;

	public Button clickButton;

	public Garage garage;

	public int number;
	public Image choosedImage;
	// Use this for initialization
	void Start () {
		NotificationCenter.DefaultCenter.AddObserver (this, "SetUnChoosed");
		LoadIcon ();
		NotificationCenter.DefaultCenter.AddObserver (this, "FreshButtonState");
	}

	public void LoadData(GDECarData _data) {
		//载入button上的数据
		data = _data;
		// The lock overlay is shown exactly when isunlcok is false.
		SetLock (!data.isunlcok);
	}

	public void OnClick() {
		SetChoosed ();
		
		MasterAudio.PlaySound ("Menu_Click01");
		// Locked and unlocked cars are both selected; only a locked one also plays the
		// UnlockAnimate shake.
		if (data.isunlcok) {
			garage.nowCar = number;
			garage.FreashPage();
		} else {
			garage.nowCar = number;
			garage.FreashPage();
			FindObjectOfType<UnlockAnimate>().shake();
		}
		// The notification hides the highlight on every registered button, this one included, so
		// SetChoosed is called again afterwards to restore it.
		NotificationCenter.DefaultCenter.PostNotification (this, "SetUnChoosed");
		SetChoosed ();
	}

	[ContextMenu("SetChoosed")]
	public void SetChoosed() {
		choosedImage.gameObject.SetActive(true);
	}

	public void SetUnChoosed() {
		choosedImage.gameObject.SetActive(false);
	}


	void SetLock(bool setLock) {
		lockObj.SetActive(setLock);
	}

	public void LoadIcon() {

	}


}
