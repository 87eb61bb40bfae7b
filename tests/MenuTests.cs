/*
 * Exercises the menus outside a level: mode and level selection, the daily spin and bonus,
 * remove-ads and the shop, purchase restore, control choice, the coin counter and two tween
 * helpers. The static helpers build by hand the scene objects each test needs. Purchases succeed
 * only for keys marked paid with SDKManager, so most purchase tests first try the unpaid path and
 * check that nothing changed. Engine.Reset is used to check that a result outlives a restart.
 */
using System.Linq;
using eeGames.Widget;
using GameDataEditor;
using Stubs;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// Stricter than in the level tests: any line starting with Error: fails, not only exceptions.
	/// </summary>
	static void NoErrors() => Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Error:"));

	/// <summary>
	/// GameObject.Find returns only active objects, so later lookups of these names tell whether
	/// the game showed the hidden tween.
	/// </summary>
	static void HiddenTween(string name) => new GameObject(name).AddComponent<UITween>().SetHide();

	static void LayOutLoadingScreen()
	{
		// The factory builds the Loading scene each time it is loaded, with a Truck RectTransform
		// as its car and keepTime 1.
		Engine.RegisterScene("Loading", () =>
		{
			Loading loading = new GameObject("Loading").AddComponent<Loading>();
			loading.carTrasnform = new GameObject("Truck").AddComponent<RectTransform>();
			loading.keepTime = 1;
		});
	}

	static InfoWindowsCtrl LastInfoWindow() => Object.FindObjectsOfType<InfoWindowsCtrl>().LastOrDefault();

	static void RegisterInfoWindow()
	{
		Engine.RegisterPrefab("InfoWindow", () =>
		{
			InfoWindowsCtrl info = new GameObject("InfoWindow").AddComponent<InfoWindowsCtrl>();
			info.messageText = new GameObject("Message").AddComponent<Text>();
			info.messageText.transform.SetParent(info.transform, false);
			return info.gameObject;
		});
	}

	/// <summary>
	/// Builds a LevelSelect with count icons, each a button with three star objects, listed in
	/// levelButtons in order, so index 0 is level 1.
	/// </summary>
	static LevelSelect LayOutLevelSelect(int count)
	{
		LevelSelect select = new GameObject("LevelSelect").AddComponent<LevelSelect>();
		for (int i = 0; i < count; i++)
		{
			LevelIcon icon = Bind(new GameObject("Level" + i).AddComponent<LevelIcon>());
			icon.gameObject.AddComponent<Button>();
			icon.stars = new[] { new GameObject("Star1"), new GameObject("Star2"), new GameObject("Star3") };
			icon.transform.SetParent(select.transform, false);
			select.levelButtons.Add(icon.gameObject);
		}
		return select;
	}

	static LevelAndScenePanelControl LayOutLevelPanel(LevelSelect select)
	{
		LevelAndScenePanelControl panel = new GameObject("LevelPanel").AddComponent<LevelAndScenePanelControl>();
		// An empty tween array and a fixed unlock key; this key is what SDKManager.MarkPaid must
		// receive for unlock-all to go through.
		panel.uitween = new UITween[0];
		panel.levelSelect = select;
		panel.allLevelButton = new GameObject("UnlockAll");
		panel.unlockAllLevelKey = "com.game.alllevels";
		return panel;
	}

	[Fact]
	public void ModeSelectPlaysUnlockedModesAndSellsLockedOnes()
	{
		LayOutLoadingScreen();
		RegisterInfoWindow();
		Engine.RegisterPrefab("OilAddCanvas", () => new GameObject("OilAddCanvas"));
		Main.Sington();
		Application.LoadLevel("Garage");
		Engine.Frame();
		Bind(Bind(new GameObject("Fuel").AddComponent<OiShowlPanel>()).fillImg);
		foreach (string t in new[] { "UnlockPanel", "ShowPlayButton", "LevelSelect" })
			HiddenTween(t);
		LayOutLevelPanel(LayOutLevelSelect(0));
		ModeSelect mode = Bind(new GameObject("ModeSelect").AddComponent<ModeSelect>());
		Engine.Frame();
		// Career mode starts locked, so the career button shows with the unlock prompt.
		Assert.Equal("Unlock Career Mode Now?", mode.describleText.text);
		Assert.True(mode.careerButton.activeSelf && !mode.levelButton.activeSelf);

		// The first unlock fails because the career key is unpaid; after MarkPaid the same call
		// unlocks and shows the play button.
		mode.UnlockMoneyByMoney();
		Assert.False(ModeInfo.GetSington().CareerModeIsUnlock);
		SDKManager.Instance().MarkPaid(mode.careerKey);
		mode.UnlockMoneyByMoney();
		Assert.True(ModeInfo.GetSington().CareerModeIsUnlock);
		Assert.Equal("Career Mode Unlocked", mode.describleText.text);
		Assert.True(GameObject.Find("ShowPlayButton") != null);

		mode.FreeRunSelected();
		Assert.Equal("Unlock Free Run Mode Now?", mode.describleText.text);
		mode.LevelSelected();
		Assert.Equal("Mission Mode Unlocked", mode.describleText.text);
		mode.PlayButtonClicked();
		Assert.True(LevelAndScenePanelControl.instance.isShow);
		Assert.True(GameObject.Find("LevelSelect") != null);

		// With no fuel, play opens the info window instead of loading; after OK the oil canvas is
		// up within 3 seconds and Garage is still the only scene loaded.
		Main.Sington().GetUserData().gameOil = 0;
		mode.CareerSelected();
		mode.PlayButtonClicked();
		Assert.Equal("This Truck Is Short Of Gas!", LastInfoWindow().messageText.text);
		LastInfoWindow().OnOk();
		Engine.Run(3);
		Assert.NotNull(GameObject.Find("OilAddCanvas"));
		Assert.Equal(new[] { "Garage" }, Engine.LoadedScenes);

		Main.Sington().GetUserData().gameOil = 100;
		// Level 5 is set to show that starting career mode resets the level to 1 on the way
		// through Loading to ingame.
		Main.Sington().GetUserData().nowlevel = 5;
		mode.PlayButtonClicked();
		Assert.True(RunUntil(() => Application.loadedLevelName == "ingame"));
		Assert.Equal(new[] { "Garage", "Loading", "ingame" }, Engine.LoadedScenes);
		Assert.True(ModeInfo.GetSington().IsInCareerMode);
		Assert.Equal(1, Main.Sington().GetUserData().nowlevel);
		NoErrors();
	}

	[Fact]
	public void LevelSelectShowsStarsSellsEveryLevelAndStartsTheClickedOne()
	{
		LayOutLoadingScreen();
		Main main = Main.Sington();
		// Two stars on level 1 light the first two of its three star objects; level 2 starts
		// locked.
		main.GetNowLevelData(1).nowStars = 2;
		LevelSelect select = LayOutLevelSelect(3);
		LevelAndScenePanelControl panel = LayOutLevelPanel(select);
		Engine.Frame();
		LevelIcon first = select.levelButtons[0].GetComponent<LevelIcon>(), second = select.levelButtons[1].GetComponent<LevelIcon>();
		Assert.Equal("1", first.levelText.text);
		Assert.False(first.lockObj.activeSelf);
		Assert.Equal(new[] { true, true, false }, first.stars.Select(s => s.activeSelf));
		Assert.True(second.lockObj.activeSelf);

		// Clicking the locked level loads nothing, even after 4 seconds.
		second.GetComponent<Button>().onClick.Invoke();
		Engine.Run(4);
		Assert.Empty(Engine.LoadedScenes);
		// Unpaid, unlock-all changes nothing; paid, it unlocks all 40 levels, refreshes the icon
		// and hides its own button.
		panel.UnlockAllLevelClicked();
		Assert.False(main.GetNowLevelData(2).isunlcok);
		Assert.True(second.lockObj.activeSelf);
		SDKManager.Instance().MarkPaid(panel.unlockAllLevelKey);
		panel.UnlockAllLevelClicked();
		Assert.True(Enumerable.Range(1, 40).All(i => main.GetNowLevelData(i).isunlcok));
		Assert.False(second.lockObj.activeSelf);
		Assert.Equal("2", second.levelText.text);
		Assert.False(panel.allLevelButton.activeSelf);
		second.GetComponent<Button>().onClick.Invoke();
		Assert.True(RunUntil(() => Application.loadedLevelName == "ingame"));
		Assert.Equal(new[] { "Loading", "ingame" }, Engine.LoadedScenes);
		Assert.Equal(2, main.GetUserData().nowlevel);
		NoErrors();
		// After a reset level 40 is still unlocked, so the unlock outlives the restart.
		Engine.Reset();
		Assert.True(Main.Sington().GetNowLevelData(40).isunlcok);
		NoErrors();
	}

	static void LayOutGarage()
	{
		GameObject go = new GameObject("Garage");
		// Built inactive: Unity runs Awake and OnEnable only once the object is activated, after
		// the item prefabs, buttons and car control are bound below.
		go.SetActive(false);
		Garage garage = Bind(go.AddComponent<Garage>());
		foreach (CarItemsControl items in new CarItemsControl[] { garage.paintItemControl, garage.wheelControl, garage.vinylsControl })
		{
			items.itemPrefab = new GameObject("Item");
			// Each item template stays inactive, so the view component on it does not start on the
			// template itself.
			items.itemPrefab.SetActive(false);
			Bind(items.itemPrefab.AddComponent<CarItemsView>());
		}
		foreach (ThreeStateButton b in new[] { garage.paintButton, garage.wheelButton, garage.vinylsButton, garage.upgredeButton, garage.buyCarButton })
			Bind(b);
		Bind(garage.CarControl);
		new GameObject("TopBar").AddComponent<TopBarW>();
		go.SetActive(true);
	}

	[Fact]
	public void DailySpinOnceAndDailyBonusOnTheFirstVisitOfTheDay()
	{
		// Reset first, since this static flag would otherwise carry over from an earlier test.
		DailyLotteryReward.HasOpenSpinPanel = false;
		foreach (WidgetName w in new[] { WidgetName.DailySpinPanel, WidgetName.DailyPanel })
			Engine.RegisterPrefab(w.ToString(), () => new GameObject(w.ToString()));
		Engine.RegisterScene("Garage", LayOutGarage);
		Main.Sington();
		Application.LoadLevel("Garage");
		// Nothing is stacked at 1.9 seconds and the spin panel is up at 2.1, so it opens about two
		// seconds after the garage loads.
		Engine.Run(1.9f);
		Assert.Equal(0, WidgetManager.Instance.nowStackSize);
		Engine.Run(0.2f);
		Assert.Equal("DailySpinPanel(Clone)", WidgetManager.Instance.Top.name);
		Assert.Equal(1, WidgetManager.Instance.nowStackSize);

		// A second visit gets the daily bonus panel instead of the spin.
		Application.LoadLevel("Garage");
		Engine.Run(2.1f);
		Assert.Equal("DailyPanel(Clone)", WidgetManager.Instance.Top.name);
		Assert.Equal(1, WidgetManager.Instance.nowStackSize);

		// With HasGotReward set, a visit opens neither panel.
		PlayerPrefs.SetInt("HasGotReward", 1);
		Application.LoadLevel("Garage");
		Engine.Run(2.1f);
		Assert.Equal(0, WidgetManager.Instance.nowStackSize);

		DailyBonusExample example = new GameObject("Example").AddComponent<DailyBonusExample>();
		// Two calls leave NowDay at yesterday's day of the year, and the next visit opens the
		// bonus panel again.
		example.OneDayLater();
		example.OneDayLater();
		Assert.Equal(System.DateTime.Now.AddDays(-1).DayOfYear, PlayerPrefs.GetInt("NowDay"));
		Application.LoadLevel("Garage");
		Engine.Run(2.1f);
		Assert.Equal("DailyPanel(Clone)", WidgetManager.Instance.Top.name);

		Engine.RegisterPrefab("DailyBonusCanvas", () =>
		{
			DailyBonusControl control = new GameObject("DailyBonusCanvas").AddComponent<DailyBonusControl>();
			// Two day items, matched by two entries of bonus data; FreshData writes the second
			// entry's amounts and name into the second item.
			for (int i = 0; i < 2; i++)
			{
				CoinItem day = Bind(new GameObject("Day" + i).AddComponent<CoinItem>());
				day.transform.SetParent(control.transform, false);
				control.dayList.Add(day);
			}
			control.gameObject.AddComponent<DayBonusData>().datDatas = new[]
			{
				new DayBonusData.dayData { money = 100, aDMoney = 300, dayname = "DAY1" },
				new DayBonusData.dayData { money = 200, aDMoney = 600, dayname = "DAY2" },
			};
			return control.gameObject;
		});
		new GameObject("Example").AddComponent<DailyBonusExample>().OnOpen();
		Engine.Frame();
		DayBonusData bonus = Object.FindObjectOfType<DayBonusData>();
		bonus.FreshData();
		CoinItem second = Object.FindObjectOfType<DailyBonusControl>().dayList[1];
		Assert.Equal(new[] { "+200", "+600", "DAY2" }, new[] { second.nomalReward.text, second.ADReward.text, second.dayText.text });
		// The day item's parent is expected to be the canvas that holds the bonus data.
		Assert.Same(second.transform.parent, bonus.transform);
		NoErrors();
	}

	[Fact]
	public void RemoveAdsForRealMoneyAndTheShop()
	{
		LayOutLoadingScreen();
		Engine.RegisterPrefab("RemoveAdDialog", () =>
		{
			GameObject dialog = new GameObject("RemoveAdDialog");
			dialog.AddComponent<RectTransform>();
			dialog.AddComponent<TimeFreezer>();
			// Opening this dialog is expected to set Time.timeScale to 0 and closing it to restore
			// 1; it carries a TimeFreezer.
			dialog.AddComponent<RemoveAdPanel>().buyKey = "com.game.removead";
			return dialog;
		});
		foreach (WidgetName w in new[] { WidgetName.ShopPanle, WidgetName.RemoveAdTipPanel })
			Engine.RegisterPrefab(w.ToString(), () => new GameObject(w.ToString()));
		Main main = Main.Sington();
		Application.LoadLevel("Cover");
		Engine.Frame();
		// Cover first, then Garage through Loading, so the purchase objects below run in a loaded
		// Garage.
		Loading.LoadScene("Garage");
		Assert.True(RunUntil(() => Application.loadedLevelName == "Garage"));

		Transform fwindow = new GameObject("FWindow").AddComponent<Fwindow>().transform;
		PurchaseRemoveAd purchase = new GameObject("RemoveAdBuy").AddComponent<PurchaseRemoveAd>();
		RemoveAdButton shopButton = new GameObject("ShopButton").AddComponent<RemoveAdButton>();
		shopButton.gameObject.AddComponent<Image>();
		Engine.Frame();
		Assert.True(purchase.gameObject.activeSelf);
		shopButton.OnPointerUp(null);
		Assert.Equal("ShopPanle(Clone)", WidgetManager.Instance.Top.name);

		purchase.OnRemovePanelOpen();
		RemoveAdPanel panel = RemoveAdPanel.instace;
		Assert.Same(fwindow, panel.transform.parent);
		Assert.Equal(0, Time.timeScale);
		// Unpaid: ads stay on, money stays 5000 and the buy object stays visible.
		panel.OnrealMoneyBy();
		Assert.True(SDKManager.Instance().isAdmobInterstitialOpen && SDKManager.Instance().isAdmobBannerOpen);
		Assert.Equal(5000, main.GetUserData().money);
		Assert.True(purchase.gameObject.activeSelf);

		SDKManager.Instance().MarkPaid(panel.buyKey);
		panel.OnrealMoneyBy();
		// Paid: 60000 coins are added to the 5000 start and the buy object hides; a second later
		// the tip panel is up, the dialog destroyed and time running again.
		Assert.Equal(65000, main.GetUserData().money);
		Assert.False(purchase.gameObject.activeSelf);
		Engine.Run(1);
		Assert.Equal("RemoveAdTipPanel(Clone)", WidgetManager.Instance.Top.name);
		// Unity's overloaded == makes a destroyed component compare equal to null.
		Assert.True(panel == null);
		Assert.Equal(1, Time.timeScale);
		Engine.Reset();
		// After a restart every ad flag is off, so the purchase outlives the reset.
		Assert.False(SDKManager.Instance().isAdmobInterstitialOpen || SDKManager.Instance().isAdmobBannerOpen || SDKManager.Instance().isHouseadOpen);
		NoErrors();
	}

	[Fact]
	public void ShopHidesTheCornerButtonsWhileOpenAndGoesBack()
	{
		LayOutLoadingScreen();
		Main.Sington();
		Application.LoadLevel("Cover");
		Engine.Frame();
		Loading.LoadScene("Garage");
		Assert.True(RunUntil(() => Application.loadedLevelName == "Garage"));

		GameObject coinButton = new GameObject("Button");
		coinButton.transform.SetParent(new GameObject("Coins").AddComponent<Coins>().transform, false);
		RemoveAdButton removeAd = new GameObject("RemoveAd").AddComponent<RemoveAdButton>();
		removeAd.gameObject.AddComponent<Image>();
		TestWindow corner = Bind(new GameObject("Corner").AddComponent<TestWindow>());
		Shop shop = Bind(new GameObject("Shop").AddComponent<Shop>());
		// Made inactive so that OpenWindow has to show it.
		shop.gameObject.SetActive(false);
		shop.OpenWindow();
		Assert.True(shop.gameObject.activeSelf);
		// While open, the corner buttons and the shop's own close button and coins are hidden;
		// closing restores only the three outside buttons.
		Assert.All(new[] { coinButton, removeAd.gameObject, corner.settingobj, shop.closeButton, shop.coins }, g => Assert.False(g.activeSelf));
		shop.CloseWindow();
		Assert.False(shop.gameObject.activeSelf);
		Assert.All(new[] { coinButton, removeAd.gameObject, corner.settingobj }, g => Assert.True(g.activeSelf));
		Assert.Empty(shop.coinbutton);

		// Back leaves through Loading to Cover, so the whole history reads Cover, Loading, Garage,
		// Loading, Cover.
		shop.Back();
		Assert.True(RunUntil(() => Application.loadedLevelName == "Cover"));
		Assert.Equal(new[] { "Cover", "Loading", "Garage", "Loading", "Cover" }, Engine.LoadedScenes);
		NoErrors();
	}

	[Fact]
	public void RestorePurchasesUnlocksWhatWasPaid()
	{
		Main main = Main.Sington();
		GDECarData truck = main.TryGetCustom<GDECarData>("car1"), loader = main.TryGetCustom<GDECarData>("loader1");
		truck.isunlcok = false;
		loader.isunlcok = false;
		// Both cars start locked and loader1 is given the car6Unlock item; only truck1 and scene2
		// are paid later, yet car1 and loader1 are both expected unlocked.
		loader.unLockItem = main.TryGetCustom<GDEUnLockItemData>("car6Unlock");
		RestorePurchaseCheck restore = new GameObject("Restore").AddComponent<RestorePurchaseCheck>();
		restore.useSceneData = true;
		Engine.Frame();
		// With nothing paid, everything stays locked and the banner ad is on.
		Assert.False(truck.isunlcok || loader.isunlcok || main.TryGetCustom<GDESceneData>("scene2").isunlcok);
		Assert.True(SDKManager.Instance().isAdmobBannerOpen);

		SDKManager.Instance().MarkPaid("com.game.truck1");
		SDKManager.Instance().MarkPaid("com.game.scene2");
		new GameObject("Restore").AddComponent<RestorePurchaseCheck>().useSceneData = true;
		Engine.Frame();
		// The reset and a fresh Main reload the data: scene2 is unlocked, scene3 is not, and ads
		// are off.
		Engine.Reset();
		main = Main.Sington();
		Assert.True(main.TryGetCustom<GDECarData>("car1").isunlcok);
		Assert.True(main.TryGetCustom<GDECarData>("loader1").isunlcok);
		Assert.True(main.TryGetCustom<GDESceneData>("scene2").isunlcok);
		Assert.False(main.TryGetCustom<GDESceneData>("scene3").isunlcok);
		Assert.False(SDKManager.Instance().isAdmobBannerOpen || SDKManager.Instance().isAdmobInterstitialOpen);
		NoErrors();
	}

	[Fact]
	public void ControlSchemeChoiceIsSavedAndApplied()
	{
		CnControlType controls = new GameObject("Controls").AddComponent<CnControlType>();
		controls.ctrlTypes = new[] { new GameObject("Wheel"), new GameObject("Buttons"), new GameObject("Tilt") };
		CtrlChoose choose = new GameObject("Choose").AddComponent<CtrlChoose>();
		choose.yess = new[] { new GameObject("Yes1"), new GameObject("Yes2"), new GameObject("Yes3") };
		Engine.Frame();
		// Before any choice, the first scheme, Wheel, is active.
		Assert.Equal(new[] { true, false, false }, controls.ctrlTypes.Select(g => g.activeSelf));
		choose.Choose3();
		Assert.Equal(2, PlayerPrefs.GetInt("CtrlType"));
		Assert.Equal(new[] { false, false, true }, controls.ctrlTypes.Select(g => g.activeSelf));
		Assert.Equal(new[] { false, false, true }, choose.yess.Select(g => g.activeSelf));
		// ChooseClicked is expected to store 0 even after the third scheme was chosen.
		choose.ChooseClicked();
		Assert.Equal(0, PlayerPrefs.GetInt("CtrlType"));
		choose.Choose2();
		Assert.True(controls.ctrlTypes[1].activeSelf && !controls.ctrlTypes[0].activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("CtrlType"));
		NoErrors();
	}

	[Fact]
	public void CoinCounterCountsUpToTheNewBalanceEvenWhilePaused()
	{
		Main.Sington();
		GameObject money = new GameObject("Money");
		// Inactive while the component is added, so moneyShow is bound before it is enabled and
		// first reads the balance.
		money.SetActive(false);
		moneyShow coins = Bind(money.AddComponent<moneyShow>());
		money.SetActive(true);
		Engine.Frame();
		Assert.Equal("5000", coins.text.text);
		Main.EarnMoney(400, false);
		Engine.Run(1);
		// Counting from 5000 to 5400 takes about two seconds: after one it is strictly between the
		// two; after two it reads 5400 and GetReward has played.
		Assert.InRange(int.Parse(coins.text.text), 5001, 5399);
		Engine.Run(1);
		Assert.Equal("5400", coins.text.text);
		Assert.Contains("GetReward", DarkTonic.MasterAudio.MasterAudio.SoundsPlayed);

		// Hidden in the middle of a count, it shows the new balance when back and keeps counting.
		Main.EarnMoney(400, false);
		// One second into the count to 5800, a disable and enable jumps the text straight to 5800.
		Engine.Run(1);
		money.SetActive(false);
		money.SetActive(true);
		Assert.Equal("5800", coins.text.text);

		// Even with TimeManager.scale at 0, paying 800 counts down to 5000 within two seconds.
		TimeManager.scale = 0;
		money.SetActive(false);
		money.SetActive(true);
		Main.PayMoeny(800, false);
		Engine.Run(2);
		Assert.Equal("5000", coins.text.text);
		NoErrors();
	}

	[Fact]
	public void AdButtonTweenFollowsTheObjectItWatches()
	{
		UITween tween = new GameObject("AdButton").AddComponent<UITween>();
		UseUITween use = new GameObject("UseUITween").AddComponent<UseUITween>();
		// Kept inactive while the fields are set, so UseUITween is enabled with tweenName and the
		// watched object already in place.
		use.gameObject.SetActive(false);
		use.isUseTween = true;
		use.isUseGameObjectActive = true;
		use.useGameobject = new GameObject("Ready");
		use.tweenName = "AdButton";
		use.gameObject.SetActive(true);
		// The AdButton tween shows and hides, frame by frame, with the Ready object's active
		// state.
		Engine.Frame();
		Assert.True(tween.isShown);
		use.useGameobject.SetActive(false);
		Engine.Frame();
		Assert.False(tween.isShown);
		use.useGameobject.SetActive(true);
		Engine.Frame();
		Assert.True(tween.isShown);
		NoErrors();
	}

	[Fact]
	public void MoreGamesAnimatesOnlyWhilePromotionIsOn()
	{
		// Starts hidden, and is expected to be found again by name once the promotion animates.
		HiddenTween("yojoShake");
		MoreGameAnimation more = Bind(new GameObject("MoreGames").AddComponent<MoreGameAnimation>());
		more.timeDuration = 2;
		// With promotion off, three seconds pass with the no-promotion object shown and no
		// animation.
		Engine.Run(3);
		Assert.False(more.hasObject.activeSelf);
		Assert.True(more.noObject.activeSelf);
		Assert.False(more.yoAnimation.isPlaying);

		PromotSystem.PromotSystemManagers.Instance().enablePromot = true;
		Engine.Frame();
		Assert.True(more.hasObject.activeSelf && !more.noObject.activeSelf);
		// With promotion on, the animation plays at once, has stopped after one second, and is
		// playing again 2.7 seconds in.
		Assert.True(more.yoAnimation.isPlaying);
		Engine.Run(1);
		Assert.False(more.yoAnimation.isPlaying);
		Assert.True(GameObject.Find("yojoShake") != null);
		Engine.Run(1.7f);
		Assert.True(more.yoAnimation.isPlaying);

		PromotSystem.PromotSystemManagers.Instance().enablePromot = false;
		// Turning promotion off hides the promotion object and stops the animation within 5
		// seconds.
		Engine.Run(5);
		Assert.False(more.hasObject.activeSelf);
		Assert.False(more.yoAnimation.isPlaying);
		NoErrors();
	}
}
