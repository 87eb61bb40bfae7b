/*
 * Runs a garage screen where the player picks a garbage truck and a loader, previews them, buys or
 * upgrades them, and changes their paint, wheels and vinyls. Awake splits the car data into two
 * lists, creates one preview object per entry and restores the saved selections. Start then wires
 * scroller drag-end events, tab buttons and notification observers. All views share nowCar,
 * nowLoader and nowShowType, which GetNowCar resolves to the one record that tabs, purchases and
 * upgrades change. FreashPage redraws the previews, lock overlay, stat sliders and texts from that
 * record after each change.
 */
using System.Collections.Generic;
using GameDataEditor;
using UnityEngine;
using System;
using DG.Tweening;
using UnityEngine.UI;
using eeGames.Widget;
using DarkTonic.MasterAudio;
using EnhancedUI.EnhancedScroller;

public class Garage : SDKComponent {

	/// <summary>
	/// Set to the most recent instance in Awake, so other code can reach the garage statically.
	/// </summary>
	public static Garage single = null;

	/// <summary>
	/// Full car data list; cars and loads below split it by key, in the same order.
	/// </summary>
	public List<GDECarData> allcars = new List<GDECarData>();

	public List<GDECarData> cars = new List<GDECarData>();
	public List<GDECarData> loads = new List<GDECarData>();

	/// <summary>
	/// Previews are created in the same loop order as cars and loads, so carShows[i] shows cars[i]
	/// and loaderShows[i] shows loads[i].
	/// </summary>
	public List<GameObject> carShows = new List<GameObject>();
	public List<GameObject> loaderShows = new List<GameObject>();

	public List<GDETrashmasterData> trashmasterDatas = new List<GDETrashmasterData>();
	public List<GameObject> trashmasters = new List<GameObject>();

	/// <summary>
	/// Index into cars and carShows; nowLoader indexes loads and loaderShows. If no saved key
	/// matches in Awake, the field keeps its default of 0.
	/// </summary>
	public int nowCar;
	public int nowLoader;

	/// <summary>
	/// Chooses which list GetNowCar reads, so every tab and purchase acts on either the truck or
	/// the loader.
	/// </summary>
	public NowShowType nowShowType;

	public Transform busSpace;
	public Transform loaderparent;
	public Transform ccamera;

	public Text carNeedMoney;

	/// <summary>
	/// The first slider set scales speed, handling and tank by 100, 40 and 25; the second set
	/// scales handling by 80 instead.
	/// </summary>
	public Slider speedLevel;
	public Slider speedMaxLevel;
	public Slider handlLevel;
	public Slider handlMaxLevel;
	public Slider tankLevel;
	public Slider tankMaxLevel;

	public Slider speedLevel2;
	public Slider speedMaxLevel2;
	public Slider handlLevel2;
	public Slider handlMaxLevel2;

	public Text speedInfo;
	public Text handingInfo;
	public Text tankInfo;
	public Text levelInfo;

	public Image imageFill;
	public Text fullDateNeedMoney;

	/// <summary>
	/// Tracks whether the CarLock tween is currently shown, so FreashPage only shows or hides it
	/// when the state changes.
	/// </summary>
	bool isnowPageLock;

	public EnhancedScroller buyCarScroller;
	public EnhancedScroller paintScroller;
	public EnhancedScroller wheelScroller;
	public EnhancedScroller vinylsScroller;

	public ThreeStateButton paintButton;
	public ThreeStateButton wheelButton;
	public ThreeStateButton vinylsButton;
	public ThreeStateButton upgredeButton;
	public ThreeStateButton buyCarButton;

	public BuyCarControl CarControl;
	public PaintItemControl paintItemControl;
	public WheelItemControl wheelControl;
	public VinylsItemControl vinylsControl;

	public Button cashBuyCarButton;
	public Button realMoneyBuyCarButton;
	public Button claimCarButton;

	public Text CarNeedRealMoneyText;

	public GameObject cameraRoot;

	public CarTouchRota truckTouch;
	public CarTouchRota loaderTouch;

	public enum NowShowType
	{
		garbageTruck,
		loader
	}

	private string loadScenename = "scene1";
	public void Awake()
	{
		MultiSceneManage.GetSingle().LoadScene(loadScenename);
		single = this;
		allcars = (Main.Sington().GetDataList<GDECarData>());
		
		for (int i=0; i<allcars.Count; i++)
		{
			// Any key containing "loader" anywhere goes to loads; every other key is treated as a
			// truck.
			if(allcars[i].Key.Contains("loader"))
			{
				loads.Add(allcars[i]);
			}else
			{
				cars.Add(allcars[i]);
			}
		}

		for (int i=0; i<cars.Count; i++)
		{
			// Run before the preview is built, so a car saved with a locked part starts on its
			// last unlocked parts.
			CheckCarSurface(cars[i]);
			GameObject carShow = (GameObject) Instantiate(Resources.Load("ShowBus/" + cars[i].toshow));
			carShow.transform.SetParent(busSpace, false);
			carShows.Add(carShow);

			// If several keys match, the last one wins.
			if(cars[i].Key == Main.Sington().GetUserData().nowcar)
			{
				nowCar = i;
			}
		}

		for (int i=0; i<loads.Count; i++)
		{
			CheckCarSurface(loads[i]);
			GameObject loaderShow = (GameObject) Instantiate(Resources.Load("ShowBus/" + loads[i].toshow));
			loaderShow.transform.SetParent(loaderparent, false);
			loaderShows.Add(loaderShow);

			if(loads[i].Key == Main.Sington().GetUserData().nowloader)
			{
				nowLoader = i;
			}
		}

		paintItemControl.Init();
		wheelControl.Init();
		vinylsControl.Init();

		
	}

	/// <summary>
	/// Refills only the two data lists; previews and selected indices are left as they are.
	/// </summary>
	public void ReloadCarsData()
	{
		loads.Clear();
		cars.Clear();

		allcars = (Main.Sington().GetDataList<GDECarData>());
		
		for (int i=0; i<allcars.Count; i++)
		{
			if(allcars[i].Key.Contains("loader"))
			{
				loads.Add(allcars[i]);
			}else
			{
				cars.Add(allcars[i]);
			}
		}
	}

	void Start()
	{
		// The call 0.45 s later starts with buyCarButton unchosen, so BuyCarClick marks it chosen,
		// selects the upgrade tab and hides BottomDisplay; UpgradeClick then runs once more.
		UITween.SetTweenTarget("BottomDisplay");
		buyCarButton.SetChoosed(false);
		DOVirtual.DelayedCall(0.45f, () => {
			BuyCarClick ();
			UpgradeClick ();
		});

		// Each notification name matches a method of this class.
		NotificationCenter.DefaultCenter.AddObserver (this, "ChangeColor");
		NotificationCenter.DefaultCenter.AddObserver (this, "ChangeWheel");
		NotificationCenter.DefaultCenter.AddObserver (this, "ChangeCar");
		NotificationCenter.DefaultCenter.AddObserver (this, "ChangeVinyls");
		NotificationCenter.DefaultCenter.AddObserver (this, "FreashPage");
		NotificationCenter.DefaultCenter.AddObserver (this, "FreashPageData");

		buyCarScroller.DragEndEvent += BuyCarDragEnd;
		paintScroller.DragEndEvent += PaintDragEnd;
		wheelScroller.DragEndEvent += WheelDragEnd;
		vinylsScroller.DragEndEvent += VinylsDragEnd;

		paintButton._button.onClick.AddListener(PaintClick);
		wheelButton._button.onClick.AddListener(WheelClick);
		upgredeButton._button.onClick.AddListener(UpgradeClick);
		buyCarButton._button.onClick.AddListener(BuyCarClick);
		vinylsButton._button.onClick.AddListener(VinylsClick);

		// After 2 s, the daily spin panel opens at most once per session (tracked by a static
		// flag), and only if no widget is stacked; the daily panel follows under the same
		// empty-stack check if this is the first entry today.
		DOVirtual.DelayedCall(2.0f, () => {
			if(DailyLotteryReward.HasOpenSpinPanel == false && WidgetManager.Instance.nowStackSize == 0)
			{
				FindObjectOfType<TopBarW>().OnDailySpinClick();
				DailyLotteryReward.HasOpenSpinPanel = true;
			}

			if (DailyBonusControl.TodayIsFirstEnterGame() && WidgetManager.Instance.nowStackSize == 0) {
				WidgetManager.Instance.Pop(true);
				WidgetManager.Instance.Push(WidgetName.DailyPanel, true, true);
			}
		});
	}

	[ContextMenu("ShowGarageTip1")]
	public void ShowGarageTip1()
	{
		if(WidgetManager.Instance.nowStackSize == 0)
		{
			Instantiate(Resources.Load("Garege_Tip1"));

			PlayerPrefs.SetInt("ShowGarageTip1", PlayerPrefs.GetInt("ShowGarageTip1", 0) + 1);
		}
	}

	/// <summary>
	/// The centred scroller index becomes nowCar directly, whatever nowShowType is, then the page
	/// and the three item lists are refreshed.
	/// </summary>
	public void BuyCarDragEnd(int index)
	{
		nowCar = index;

		Debug.Log("BuyCarDragEnd :" + index.ToString() + " data Key " + cars[index].Key + " --> centerDestNumber " + buyCarScroller.centerDestNumber);

		this.FreashPage();

		paintItemControl.FreshView(true);
		wheelControl.FreshView(true);
		vinylsControl.FreshView(true);
	}

	/// <summary>
	/// The index refers to the paint list of whichever vehicle nowShowType selects, the same choice
	/// GetNowCar makes.
	/// </summary>
	public void PaintDragEnd(int index)
	{
		GDEItemData item;
		if(nowShowType == NowShowType.garbageTruck)
		{
			item = cars[nowCar].paint_list[index];
		}else
		{
			item = loads[nowLoader].paint_list[index];
		}
		paintItemControl.DragEndClick(item);
	}

	public void WheelDragEnd(int index)
	{
		GDEItemData item;
		if(nowShowType == NowShowType.garbageTruck)
		{
			item = cars[nowCar].wheel_list[index];
		}else
		{
			item = loads[nowLoader].wheel_list[index];
		}
		wheelControl.DragEndClick(item);
	}

	public void VinylsDragEnd(int index)
	{
		GDEItemData item;
		if(nowShowType == NowShowType.garbageTruck)
		{
			item = cars[nowCar].image_list[index];
		}else
		{
			item = loads[nowLoader].image_list[index];
		}
		vinylsControl.DragEndClick(item);
	}


	/// <summary>
	/// Position of temppaint, the last unlocked paint chosen, inside the current vehicle's paint
	/// list.
	/// </summary>
	public int GetNowPaintNumber()
	{
		return Main.GetListIndex(GetNowCar().paint_list, GetNowCar().temppaint);
	}

	public int GetNowWheelNumber()
	{
		return Main.GetListIndex(GetNowCar().wheel_list, GetNowCar().tempwheel);
	}

	public int GetNowVinylsNumber()
	{
		return Main.GetListIndex(GetNowCar().image_list, GetNowCar().tempimage);
	}

	/// <summary>
	/// Starts a store purchase with the current vehicle's purchase id; the result arrives in
	/// BuySucceeded.
	/// </summary>
	public void OnRealMoneyBuy()
	{
		SDKManager.Instance().BillItem(this, GetNowCar().unLockItem.purchaseId);
	}

	/// <summary>
	/// One purchase callback covers two products: a locked vehicle becomes unlocked, while an
	/// unlocked one jumps to level 10, the top level used by the stat code.
	/// </summary>
	public override void BuySucceeded ()
	{

		if(!GetNowCar().isunlcok)
		{
			GetNowCar().isunlcok = true;

			FreashPage();

			MasterAudio.PlaySound("Buy");
		}

		else
		{
			GetNowCar().nowLevel = 10;

			FreashPage();

			MasterAudio.PlaySound("upgrade");
		}

	}

	/// <summary>
	/// Saves both the truck and loader keys, whichever one is on show, then reverts locked parts
	/// before swapping the top widget for mode select.
	/// </summary>
	public void Play()
	{
		Main.Sington().GetUserData().nowcar = cars[nowCar].Key;
		Main.Sington().GetUserData().nowloader = loads[nowLoader].Key;

		CheckCarSurface();

		FreashPage();
		WidgetManager.Instance.Pop(true);
		WidgetManager.Instance.Push(WidgetName.ModeselectPanel, true, true);
	}

	public void CheckCarSurface()
	{
		CheckCarSurface(cars[nowCar]);
		CheckCarSurface(loads[nowLoader]);
		// Lets the previews redraw after any parts were reverted.
		NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
	}

	/// <summary>
	/// If any one of the three current parts is locked, all three fall back to their temp picks.
	/// For example, with a locked paint and an unlocked wheel, the wheel is also reset to
	/// tempwheel.
	/// </summary>
	static void CheckCarSurface(GDECarData targetCarData)
	{
		if(!targetCarData.nowpaint.isunlcok || !targetCarData.nowwheel.isunlcok || !targetCarData.nowimage.isunlcok)
		{
			targetCarData.nowpaint = targetCarData.temppaint;
			targetCarData.nowwheel = targetCarData.tempwheel;
			targetCarData.nowimage = targetCarData.tempimage;
		}
	}

	/// <summary>
	/// A locked item can be previewed through nowpaint, but temppaint only ever takes unlocked
	/// items, so CheckCarSurface can later revert to it. The sound and refresh fire only when the
	/// paint actually changes.
	/// </summary>
	void ChangeColor(NotificationCenter.Notification note)
	{
		CarItemsView citem = (CarItemsView)note.sender;

		paintItemControl.ToggleCheckedFlag(citem);

		if(citem._data.isunlcok)
		{
			GetNowCar().temppaint = citem._data;
		}

		if(GetNowCar().nowpaint != citem._data)
		{
			MasterAudio.PlaySound("Paint");

			GetNowCar().nowpaint = citem._data;
			NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
		}
	}

	/// <summary>
	/// Same pattern as ChangeColor, for wheels.
	/// </summary>
	void ChangeWheel(NotificationCenter.Notification note)
	{
		CarItemsView citem = (CarItemsView)note.sender;
		
		wheelControl.ToggleCheckedFlag(citem);

		if(citem._data.isunlcok)
		{
			GetNowCar().tempwheel = citem._data;
		}

		if(GetNowCar().nowwheel != citem._data)
		{
			MasterAudio.PlaySound("WheelUpdate");
			
			GetNowCar().nowwheel = citem._data;
			NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
		}
	}

	/// <summary>
	/// Same pattern as ChangeColor, for vinyls.
	/// </summary>
	void ChangeVinyls (NotificationCenter.Notification note)
	{
		CarItemsView citem = (CarItemsView)note.sender;
		
		vinylsControl.ToggleCheckedFlag(citem);

		if(citem._data.isunlcok)
		{
			GetNowCar().tempimage = citem._data;
		}

		if(GetNowCar().nowimage != citem._data)
		{
			MasterAudio.PlaySound("vinyls");
			
			GetNowCar().nowimage = citem._data;
			NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
		}		
	}

	/// <summary>
	/// Only moves the check mark; the vehicle selection itself changes in BuyCarDragEnd.
	/// </summary>
	void ChangeCar(NotificationCenter.Notification note)
	{
		BuyCarItemView bitem = (BuyCarItemView)note.sender;
		
		CarControl.ToggleCheckedFlag(bitem);
		
	}

	public GDECarData GetNowCar()
	{
		if(nowShowType == NowShowType.garbageTruck)
			return cars[nowCar];
		else
			return loads[nowLoader];
	}

	/// <summary>
	/// Searches trucks only, not loaders; returns null when no key matches.
	/// </summary>
	public GDECarData GetCarData(string dataKey)
	{
		for (int i = 0; i < cars.Count; i++) {
			if(cars[i].Key == dataKey)
			{
				return cars[i];
			}
		}
		return null;
	}

	public List<GDEItemData> GetWheelList()
	{
		return GetNowCar().wheel_list;
	}

	public List<GDEItemData> GetVinyls()
	{
		return GetNowCar().image_list;
	}

	public List<GDEItemData> GetPainList()
	{
		return GetNowCar().paint_list;
	}

	public void OnGiftCarClaim()
	{
		FindObjectOfType<TopBarW>().OnFirstPuechaseClick();
	}

	/// <summary>
	/// Reloads the data lists and fully refreshes the three item views, passing true where
	/// FreashPage passes false.
	/// </summary>
	public void FreashPageData()
	{
		ReloadCarsData();

		paintItemControl.FreshView(true);
		wheelControl.FreshView(true);
		vinylsControl.FreshView(true);
	}

	public void FreashPage()
	{
		paintItemControl.FreshView(false);
		wheelControl.FreshView(false);
		vinylsControl.FreshView(false);
		
		// Only the selected preview stays active; SetActive is called only for previews whose
		// state differs.
		for (int i = 0; i < carShows.Count; i++) {
			bool isShow = i == nowCar;

			if (carShows[i].activeSelf != isShow) {
				carShows[i].gameObject.SetActive (isShow);
			}
		}

		// Loops over loads.Count but indexes loaderShows, relying on the two lists having the same
		// length.
		for (int i = 0; i < loads.Count; i++) {
			bool isShow = i == nowLoader;
			
			if (loaderShows[i].activeSelf != isShow) {
				loaderShows[i].gameObject.SetActive (isShow);
			}
		}


		if(GetNowCar().isunlcok)
		{
			if(isnowPageLock)
			{
				UITween.HideTween("CarLock");
				isnowPageLock = false;
			}
		}else
		{
			// A Gift unlock shows only the claim button; any other unlock type shows the cash and
			// real-money buttons.
			if(GetNowCar().unLockItem.unlockType.Key == GameDataEditor.GDEUnlockTypeDataKeys.Gift.ToString())
			{
				claimCarButton.gameObject.SetActive(true);
				cashBuyCarButton.gameObject.SetActive(false);
				realMoneyBuyCarButton.gameObject.SetActive(false);
			}else
			{
				claimCarButton.gameObject.SetActive(false);
				cashBuyCarButton.gameObject.SetActive(true);
				realMoneyBuyCarButton.gameObject.SetActive(true);
			}

			if(!isnowPageLock)
			{
				UITween.ShowTween("CarLock");
				isnowPageLock = true;
			}

			// Posted on every refresh while the current vehicle is locked.
			NotificationCenter.DefaultCenter.PostNotification(this, "ResetCamera");
		}

		// FullMask is hidden only when the vehicle is below level 10 and both the upgrade tab and
		// the buy-car button are chosen.
		if(GetNowCar().nowLevel < 10 && upgredeButton.IsChoosed && buyCarButton.IsChoosed)
		{
			UITween.HideTween("FullMask");
		}else
		{
			UITween.ShowTween("FullMask");
		}

		// Each stat is its base plus level times its increment, and the maximum uses level 10.
		// With speed 40, addspeed 3 and level 2, the value is 46 and the maximum is 70, so the
		// sliders show 0.46 and 0.70.
		float nowSpeedLevel = GetNowCar().speed + GetNowCar().nowLevel * GetNowCar().addspeed;
		float maxSpeedLevel = GetNowCar().speed + 10 * GetNowCar().addspeed;

		float nowHandLevel = GetNowCar().handle + GetNowCar().nowLevel * GetNowCar().addhandle;
		float maxHandLevel = GetNowCar().handle + 10 * GetNowCar().addhandle;
		
		float nowTankLevel = GetNowCar().tankStart + GetNowCar().nowLevel * GetNowCar().addTank;
		float maxTankLevel = GetNowCar().tankStart + 10 * GetNowCar().addTank;

		speedLevel.value = nowSpeedLevel / 100;
		speedMaxLevel.value = maxSpeedLevel / 100;
		handlLevel.value = nowHandLevel / 40;
		handlMaxLevel.value = maxHandLevel / 40;
		tankLevel.value = nowTankLevel / 25;
		tankMaxLevel.value = maxTankLevel / 25;

		speedLevel2.value = nowSpeedLevel / 100;
		speedMaxLevel2.value = maxSpeedLevel / 100;
		handlLevel2.value = nowHandLevel / 80;
		handlMaxLevel2.value = maxHandLevel / 80;

		// The float cast avoids integer division, so level 3 fills 0.3.
		imageFill.fillAmount = (float)GetNowCar().nowLevel / 10;

		if(GetNowCar().nowLevel >= 10)
		{
			speedInfo.text = "<color=green>MAX</color>";
			handingInfo.text = "<color=green>MAX</color>";
			tankInfo.text = "<color=green>MAX</color>";
			levelInfo.text = "<color=green>MAX</color>";
		}else
		{
			// The orange value is the stat at the next level; in the example above it shows
			// 46->49.
			speedInfo.text = nowSpeedLevel.ToString() + "->" + "<color=orange>" + (GetNowCar().speed + (GetNowCar().nowLevel + 1) * GetNowCar().addspeed).ToString() + "</color>";
			handingInfo.text = nowHandLevel.ToString() + "->" + "<color=orange>" + (GetNowCar().handle + (GetNowCar().nowLevel + 1) * GetNowCar().addhandle).ToString() + "</color>";
			tankInfo.text = nowTankLevel.ToString() + "->" + "<color=orange>" + (GetNowCar().tankStart + (GetNowCar().nowLevel + 1) * GetNowCar().addTank).ToString() + "</color>";
			levelInfo.text = GetNowCar().nowLevel.ToString() + "->" + "<color=orange>" + (GetNowCar().nowLevel + 1) + "</color>";
		}

		CarNeedRealMoneyText.text = "$" + GetNowCar().unLockItem.usd;

		// The OnlyMoney tween is shown only for the Dollar unlock type.
		if(GetNowCar().unLockItem.unlockType.Key == GameDataEditor.GDEUnlockTypeDataKeys.Dollar.ToString())
		{
			UITween.ShowTween("OnlyMoney");
		}else
		{
			UITween.HideTween("OnlyMoney");
		}

	}

	/// <summary>
	/// A rewarded ad; OnRewardAdCompleted raises the level by one.
	/// </summary>
	public void OnFullUpdate()
	{
		SDKManager.Instance().WatchRewardAd(this);
	}

	public override void OnRewardAdCompleted()
	{
		GetNowCar().nowLevel ++;
		
		FreashPage();
		
		MasterAudio.PlaySound("upgrade");
	}

	public void OnClickUpdate()
	{
		UpgradeYes();
	}
	void UpgradeYes()
	{
		// Charges upDateMoney for one level; the same field is read at every level.
		if(Main.CheckEnoughtMoney(GetNowCar().upDateMoney))
		{
			Main.PayMoeny(GetNowCar().upDateMoney, true);
			
			GetNowCar().nowLevel ++;
			
			FreashPage();
			
			MasterAudio.PlaySound("upgrade");
		}else
		{
			InfoWindowsCtrl.AddInfo(gameObject, "Not enough golds!", string.Empty, true, string.Empty, string.Empty);
		}
	}

	public void BuyCar()
	{
		BuyCarYes();
	}

	void BuyCarYes()
	{
		// Unlocks the vehicle for its coin price, or shows a message when gold is short.
		if(Main.CheckEnoughtMoney(GetNowCar().unLockItem.coin))
		{
			Main.PayMoeny(GetNowCar().unLockItem.coin, true);
			
			GetNowCar().isunlcok = true;
			
			FreashPage();
			
			MasterAudio.PlaySound("Buy");
		}else
		{
			InfoWindowsCtrl.AddInfo(gameObject, "Not enough golds!", string.Empty, true, string.Empty, string.Empty);
		}
	}

	void GoShop()
	{
		WidgetManager.Instance.Push(WidgetName.ShopPanle, true, false);
	}

	/// <summary>
	/// Switches to the paint tab, then moves the scroller to temppaint and runs PaintDragEnd on its
	/// index. This resets the previewed paint to the last unlocked one before CheckCarSurface runs.
	/// </summary>
	public void PaintClick()
	{
		UITween.ShowTween("PaintBanner");
		UITween.HideTween("WheelBanner");
		UITween.HideTween("BuyCarBanner");
		UITween.HideTween("UpgardeBanner");
		UITween.HideTween("VinylsBanner");
		
		UITween.ShowTween("FullMask");
		
		paintButton.SetChoosed(true);
		wheelButton.SetChoosed(false);
		upgredeButton.SetChoosed(false);
		vinylsButton.SetChoosed(false);

		int nowPaint = GetNowPaintNumber();

		paintItemControl.JumpTo(GetNowCar().temppaint);

		PaintDragEnd(nowPaint);

		this.CheckCarSurface();
	}
	
	/// <summary>
	/// Wheel counterpart of PaintClick.
	/// </summary>
	public void WheelClick()
	{
		UITween.HideTween("PaintBanner");
		UITween.ShowTween("WheelBanner");
		UITween.HideTween("BuyCarBanner");
		UITween.HideTween("UpgardeBanner");
		UITween.HideTween("VinylsBanner");

		UITween.ShowTween("FullMask");
		
		paintButton.SetChoosed(false);
		wheelButton.SetChoosed(true);
		upgredeButton.SetChoosed(false);
		vinylsButton.SetChoosed(false);

		int nowWheel = GetNowWheelNumber();
		
		wheelControl.JumpTo(GetNowCar().tempwheel);
		
		WheelDragEnd(nowWheel);

		this.CheckCarSurface();
	}

	/// <summary>
	/// Vinyls counterpart of PaintClick.
	/// </summary>
	public void VinylsClick()
	{
		UITween.HideTween("PaintBanner");
		UITween.HideTween("WheelBanner");
		UITween.HideTween("BuyCarBanner");
		UITween.HideTween("UpgardeBanner");
		UITween.ShowTween("VinylsBanner");
		
		UITween.ShowTween("FullMask");
		
		paintButton.SetChoosed(false);
		wheelButton.SetChoosed(false);
		upgredeButton.SetChoosed(false);
		vinylsButton.SetChoosed(true);
		
		
		int nowVinyls = GetNowVinylsNumber();
		
		vinylsControl.JumpTo(GetNowCar().tempimage);
		
		VinylsDragEnd(nowVinyls);
		
		this.CheckCarSurface();
	}

	public void OnNoAdAvilable()
	{
		InfoWindowsCtrl.AddNoAd();
	}

	/// <summary>
	/// Selects the upgrade tab without touching FullMask directly; FreashPage decides that from the
	/// button states.
	/// </summary>
	public void UpgradeClick()
	{
		UITween.HideTween("PaintBanner");
		UITween.HideTween("WheelBanner");
		UITween.HideTween("BuyCarBanner");
		UITween.ShowTween("UpgardeBanner");
		UITween.HideTween("VinylsBanner");

		paintButton.SetChoosed(false);
		wheelButton.SetChoosed(false);
		upgredeButton.SetChoosed(true);
		vinylsButton.SetChoosed(false);

		WatchAdToUnlockItem.CloseInfo();

		this.FreashPage();
	}
	
	/// <summary>
	/// Toggles the buy-car panel. Turning it off shows BottomDisplay; turning it on also selects
	/// the upgrade tab and hides BottomDisplay.
	/// </summary>
	public void BuyCarClick()
	{
		if(buyCarButton.IsChoosed)
		{
			buyCarButton.SetChoosed(false);
			Debug.Log("should hide");
			
			WatchAdToUnlockItem.CloseInfo();
			
			UITween.SetTweenShow("BottomDisplay");
			UITween.ShowTween("BottomDisplay");
		}else
		{
			buyCarButton.SetChoosed(true);
			
			UpgradeClick();
			
			UITween.SetTweenTarget("BottomDisplay");
			UITween.HideTween("BottomDisplay");
		}
		
		this.FreashPage();
		
		this.CheckCarSurface();
	}

	/// <summary>
	/// Swaps between truck and loader and lets only the shown one take rotation input. It then
	/// reruns the chosen tab's handler so scrollers and parts match the new vehicle.
	/// </summary>
	public void ToggleCameraTarge()
	{
		if(nowShowType == NowShowType.garbageTruck)
		{
			eeGames.Widget.UITween.HideTween("RotateGarage", true);
			nowShowType = NowShowType.loader;
			truckTouch.canRota = false;
			loaderTouch.canRota = true;
		}else
		{
			eeGames.Widget.UITween.ShowTween("RotateGarage", true);
			nowShowType = NowShowType.garbageTruck;
			truckTouch.canRota = true;
			loaderTouch.canRota = false;
		}

		paintItemControl.FreshView(true);
		wheelControl.FreshView(true);
		vinylsControl.FreshView(true);

		if(paintButton.IsChoosed)
		{
			PaintClick();
		}else if(wheelButton.IsChoosed)
		{
			WheelClick();
		}else if(vinylsButton.IsChoosed)
		{
			VinylsClick();
		}else if(upgredeButton.IsChoosed)
		{
			UpgradeClick();
		}

		this.FreashPage();
	}
}
