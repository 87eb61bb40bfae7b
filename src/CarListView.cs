/*
 * Builds one CarPreviewButton per entry in cars through the list maker, giving each button its
 * index. It then sets the drag pager's page count to the number of cars. On "FreshButtonState"
 * notifications it reloads every button's lock state. DragEnd takes a page index and selects that
 * car in the Garage.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;
using eeGames.Widget;
using DarkTonic.MasterAudio;

// 轿车列表页面显示和滑动逻辑交通在这里接口
public class CarListView : Widget {

	public LevelListMaker carButtonsMaker;
	public CarButtonDrag carButtonDrag;

	public List<GameDataEditor.GDECarData> cars = new List<GDECarData> ();

	Garage garage;

	public List<GameObject> ButtonList;

	protected override void Awake() {
		// The buttons are made from cars before maxPage is set, so cars must already hold its
		// entries when Awake runs.
		CreatCarView();
		garage = FindObjectOfType<Garage> ();

		carButtonDrag.maxPage = cars.Count;
		
		NotificationCenter.DefaultCenter.AddObserver (this, "FreshButtonState");
	}

	void OnDestroy() {
		DestroyWidget();
	}

	// ------------------------------------
	// 创建列表
	public void CreatCarView() {
		ButtonList = carButtonsMaker.MakeList(cars.Count);

		for (int index = 0; index < ButtonList.Count; index++) {
		
			// The button number equals its list index, which is also its page index, so a page
			// number from DragEnd indexes cars directly.
			ButtonList[index].GetComponent<CarPreviewButton>().number = index;
			ButtonList[index].GetComponent<CarPreviewButton>().LoadData(cars[index]);
		}
	}


	public void FreshButtonState() {
		for (int index = 0; index < ButtonList.Count; index++) {
			ButtonList[index].GetComponent<CarPreviewButton>().LoadData(cars[index]);
		}
	}

	public void DragEnd(int number) {
		MasterAudio.PlaySound ("Menu_Click01");
		// Both branches select the car; a locked car additionally triggers the UnlockAnimate
		// shake.
		if (cars[number].isunlcok) {
			garage.nowCar = number;
		} else {
			garage.nowCar = number;
			FindObjectOfType<UnlockAnimate>().shake();
		}
		garage.FreashPage();
	}

}
