/*
 * Checks the garage screen: browsing trucks and the loader, buying with coins or real money,
 * upgrades, paint, wheel and vinyl choices, and leaving for mode selection. The constructor adds a
 * second, locked truck to the shared game data. It also registers the prefabs, textures and truck
 * models the garage asks for, and `Dispose` takes that truck out again. `OpenGarage` builds the
 * whole screen under an inactive root, lets a test add more, then activates it and runs half a
 * second. Results are read from the saved data, the tweens' shown state and the texture names on
 * the truck model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio;
using eeGames.Widget;
using GameDataEditor;
using Stubs;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class GarageTests : GameTest, IDisposable
{
	// The data holds one truck; browsing needs a second one, added as the data file would hold it.
	public GarageTests()
	{
		Main.Sington();
		// Copies car1's raw entry so car2 has every field, then overrides its lock, unlock item
		// and speed.
		var car2 = new Dictionary<string, object>((Dictionary<string, object>)GDEDataManager.DataDictionary["car1"]);
		car2["isunlcok"] = false;
		car2["unLockItem"] = "car2Unlock";
		car2["speed"] = 80;
		GDEDataManager.DataDictionary["car2"] = car2;
		// The info window's bound `messageText` is where "Not enough golds!" is read.
		Engine.RegisterPrefab("InfoWindow", () =>
		{
			GameObject w = new GameObject("InfoWindow");
			Bind(w.AddComponent<InfoWindowsCtrl>());
			return w;
		});
		// Each texture is named after its resource, so the tests can read back which paint, wheel
		// or vinyl went onto the model.
		foreach (GDEItemData item in Main.Sington().GetDataList<GDEItemData>())
			Engine.RegisterResource("CarTex/" + item.resouce, new Texture { name = item.resouce });
		// Each loop pass has its own `car` variable, so each registered builder makes its own
		// model with its own name.
		foreach (string car in new[] { "car1", "loader1" })
			Engine.RegisterPrefab("ShowBus/" + car, () =>
			{
				GameObject bus = new GameObject(car);
				Bind(bus.AddComponent<PartyBus>()).CarName = car;
				return bus;
			});
	}

	/// <summary>
	/// xUnit calls this after each test; `GDEDataManager.DataDictionary` is shared, so car2 would
	/// otherwise stay in later tests.
	/// </summary>
	public void Dispose() => GDEDataManager.DataDictionary.Remove("car2");

	/// <summary>
	/// One tween per name is made under the root; only CarLock starts hidden.
	/// </summary>
	static readonly string[] Tweens = { "BottomDisplay", "CarLock", "FullMask", "OnlyMoney", "PaintBanner", "WheelBanner", "BuyCarBanner", "UpgardeBanner", "VinylsBanner", "RotateGarage" };

	// The garage scene: the controller with its bound widgets, the item lists, the tweens and the top bar.
	static Garage OpenGarage(Action<GameObject> more = null)
	{
		GameObject root = new GameObject("GarageRoot");
		// The root stays inactive while fields are bound, so no garage component runs before the
		// whole layout, including the `more` additions, is in place.
		root.SetActive(false);
		Garage garage = root.AddComponent<Garage>();
		GameObject itemTemplate = new GameObject("Item");
		itemTemplate.transform.SetParent(root.transform, false);
		// The item template is bound and then hidden; the item controls get it as their prefab.
		Bind(itemTemplate.AddComponent<CarItemsView>());
		itemTemplate.SetActive(false);
		// `Bind` fills one level only, so the buttons and item controls it creates are bound in
		// turn below.
		Bind(garage);
		foreach (ThreeStateButton b in new[] { garage.paintButton, garage.wheelButton, garage.vinylsButton, garage.upgredeButton, garage.buyCarButton })
			Bind(b);
		var controls = new CarItemsControl[] { garage.paintItemControl, garage.wheelControl, garage.vinylsControl };
		var scrollers = new[] { garage.paintScroller, garage.wheelScroller, garage.vinylsScroller };
		for (int i = 0; i < 3; i++)
		{
			// Prefab and scroller are set before `Bind`, which skips fields that are already set,
			// so these are kept.
			controls[i].itemPrefab = itemTemplate;
			controls[i].scroller = scrollers[i];
			Bind(controls[i]);
		}
		foreach (string name in Tweens)
		{
			UITween t = new GameObject(name).AddComponent<UITween>();
			t.transform.SetParent(root.transform, false);
			t.isShown = name != "CarLock";
		}
		new GameObject("TopBar").AddComponent<TopBarW>().transform.SetParent(root.transform, false);
		more?.Invoke(root);
		root.SetActive(true);
		Engine.Run(0.5f);
		return garage;
	}

	static UITween Tween(string name) => UnityEngine.Object.FindObjectsOfType<UITween>().First(t => t.name == name);

	static GDECarData Saved(string key) => Main.Sington().TryGetCustom<GDECarData>(key);

	static void NoErrors() => Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Error:"));

	[Fact]
	public void BrowseVehicles()
	{
		// Opening on car2, the locked truck at index 1, shows the lock tween, the "$1.99" price
		// and the coin buy button.
		Main.Sington().GetUserData().nowcar = "car2";
		CarListView list = null;
		UnlockAnimate shake = null;
		PagePoint dots = null;
		PagePoint1 pageDots = null;
		Garage garage = OpenGarage(root =>
		{
			GameObject listObj = new GameObject("CarList");
			listObj.transform.SetParent(root.transform, false);
			GameObject button = new GameObject("CarButton");
			button.transform.SetParent(listObj.transform, false);
			CarPreviewButton preview = button.AddComponent<CarPreviewButton>();
			preview.garage = root.GetComponent<Garage>();
			Bind(preview);
			button.SetActive(false);
			list = listObj.AddComponent<CarListView>();
			// The tile list holds the trucks only, leaving out every key containing "loader".
			list.cars = Main.Sington().GetDataList<GDECarData>().Where(c => !c.Key.Contains("loader")).ToList();
			Bind(list).carButtonsMaker.itemPrefab = button;
			Bind(list.carButtonDrag);
			list.carButtonDrag.useSendMessageUpwards = true;
			shake = Bind(new GameObject("Unlock").AddComponent<UnlockAnimate>());
			shake.transform.SetParent(root.transform, false);
			shake.list = new[] { new GameObject("a").transform, new GameObject("b").transform };
			dots = Bind(new GameObject("Dots").AddComponent<PagePoint>());
			pageDots = Bind(new GameObject("PageDots").AddComponent<PagePoint1>());
			pageDots.selector = list.carButtonDrag;
		});

		Assert.Equal(new[] { "car1", "car2" }, garage.cars.Select(c => c.Key));
		Assert.Equal("loader1", garage.loads.Single().Key);
		Assert.Equal(2, garage.carShows.Count);
		Assert.Single(garage.loaderShows);
		Assert.Equal(1, garage.nowCar);
		Assert.False(garage.carShows[0].activeSelf);
		Assert.True(garage.carShows[1].activeSelf);
		Assert.True(Tween("CarLock").isShown);
		Assert.Equal("$1.99", garage.CarNeedRealMoneyText.text);
		Assert.Equal(0.85f, garage.speedLevel.value, 3);
		Assert.True(garage.cashBuyCarButton.gameObject.activeSelf);

		// A tap on the first tile shows the unlocked truck.
		CarPreviewButton first = list.ButtonList[0].GetComponent<CarPreviewButton>();
		Assert.False(first.lockObj.activeSelf);
		Assert.True(list.ButtonList[1].GetComponent<CarPreviewButton>().lockObj.activeSelf);
		first.OnClick();
		Assert.Equal(0, garage.nowCar);
		Assert.True(garage.carShows[0].activeSelf);
		Assert.False(Tween("CarLock").isShown);
		Assert.Equal(0.65f, garage.speedLevel.value, 3);
		// The level text shows the current level and, in orange, the next.
		Assert.Equal("1-><color=orange>2</color>", garage.levelInfo.text);

		// A short flick to the left turns the list one page: the truck selected is the one it settles on.
		CarButtonDrag drag = list.carButtonDrag;
		drag.OnPointerDown(new PointerEventData());
		drag.OnDrag(new PointerEventData { delta = new Vector2(-80, 0), dragging = true });
		drag.OnEndDrag(new PointerEventData());
		Assert.Equal(1, drag.nowPage);
		Assert.Equal(1, garage.nowCar);
		Assert.True(garage.carShows[1].activeSelf);
		Assert.True(Tween("CarLock").isShown);
		Engine.Frame();
		Assert.True(shake.list[1].localScale.x < 1f);
		Engine.Run(1);
		Assert.Equal(1f, shake.list[0].localScale.x, 3);
		Assert.Same(dots.chooselockCarPoint, dots.points[1].sprite);
		Assert.Same(dots.noChoosePoint, dots.points[0].sprite);
		Assert.Same(pageDots.choosePoint, pageDots.points[1].sprite);

		// Ending the buy scroller's drag on index 0 selects car1 again.
		garage.buyCarScroller.EndDrag(0);
		Assert.Equal(0, garage.nowCar);
		Assert.True(garage.carShows[0].activeSelf);

		// The toggle moves to the loader: only its touch rotates, RotateGarage hides, and the
		// speed bar shows 0.43. A second toggle returns to car1.
		garage.ToggleCameraTarge();
		Assert.Equal("loader1", garage.GetNowCar().Key);
		Assert.False(garage.truckTouch.canRota);
		Assert.True(garage.loaderTouch.canRota);
		Assert.False(Tween("RotateGarage").isShown);
		Assert.Equal(0.43f, garage.speedLevel.value, 3);
		garage.ToggleCameraTarge();
		Assert.Equal("car1", garage.GetNowCar().Key);

		// Laid out vertically, the list rests on page 1 and stays there through a small drag.
		drag.moveX = false;
		drag.moveY = true;
		Engine.Run(3);
		drag.OnPointerDown(new PointerEventData());
		drag.OnDrag(new PointerEventData { delta = new Vector2(0, 2), dragging = true });
		drag.OnEndDrag(new PointerEventData());
		Assert.Equal(1, drag.nowPage);
		Assert.Equal(1, garage.nowCar);
		NoErrors();
	}

	[Fact]
	public void BuyLockedTruckWithCoins()
	{
		Main.Sington().GetUserData().nowcar = "car2";
		Garage garage = OpenGarage();
		// Sounds are cleared so only `BuyCar` counts. At 5000 coins the purchase is refused with
		// the message and no sound. At 10000 it leaves 2000, so car2 costs 8000.
		MasterAudio.SoundsPlayed.Clear();

		garage.BuyCar();
		Assert.Equal(5000, Main.Sington().GetUserData().money);
		Assert.False(Saved("car2").isunlcok);
		Assert.Equal("Not enough golds!", UnityEngine.Object.FindObjectOfType<InfoWindowsCtrl>().messageText.text);
		Assert.Empty(MasterAudio.SoundsPlayed);

		// With false, no sound is played here, so the later "Buy" sound comes from `BuyCar`.
		Main.EarnMoney(5000, false);
		garage.BuyCar();
		Assert.Equal(2000, Main.Sington().GetUserData().money);
		Assert.True(Saved("car2").isunlcok);
		Assert.Contains("Buy", MasterAudio.SoundsPlayed);
		Assert.False(Tween("CarLock").isShown);
		NoErrors();
	}

	[Fact]
	public void RealMoneyBuyAndGift()
	{
		Main.Sington().GetUserData().nowcar = "car2";
		Garage garage = OpenGarage();

		// Unpaid, nothing unlocks. Once "com.game.truck2" is paid, car2 unlocks at level 1. A
		// further call on the owned truck raises it to level 10, shown as MAX, and coins stay
		// 5000.
		garage.OnRealMoneyBuy();
		Assert.False(Saved("car2").isunlcok);
		Assert.True(Tween("CarLock").isShown);

		SDKManager.Instance().MarkPaid("com.game.truck2");
		garage.OnRealMoneyBuy();
		Assert.True(Saved("car2").isunlcok);
		Assert.False(Tween("CarLock").isShown);
		Assert.Equal(1, Saved("car2").nowLevel);
		garage.OnRealMoneyBuy();
		Assert.Equal(10, Saved("car2").nowLevel);
		Assert.Equal("<color=green>MAX</color>", garage.levelInfo.text);
		Assert.Equal(5000, Main.Sington().GetUserData().money);

		// Claiming the gift puts the FirstPurchasePanel widget on top.
		garage.OnGiftCarClaim();
		Assert.StartsWith("FirstPurchasePanel", WidgetManager.Instance.Top.name);
		NoErrors();
	}

	[Fact]
	public void UpgradeTruck()
	{
		Garage garage = OpenGarage();

		// An upgrade costs 500: 5000 → 4500 and level 1 → 2. After paying 4400, the 100 left is
		// too little, so the level stays and the message shows. `OnFullUpdate` takes a rewarded ad
		// instead and raises the level from 2 to 3 with no coins.
		garage.OnClickUpdate();
		Assert.Equal(4500, Main.Sington().GetUserData().money);
		Assert.Equal(2, Saved("car1").nowLevel);
		Assert.Equal(0.70f, garage.speedLevel.value, 3);
		Assert.Equal(0.2f, garage.imageFill.fillAmount, 3);
		Assert.Contains("upgrade", MasterAudio.SoundsPlayed);

		Main.PayMoeny(4400, false);
		garage.OnClickUpdate();
		Assert.Equal(100, Main.Sington().GetUserData().money);
		Assert.Equal(2, Saved("car1").nowLevel);
		Assert.Equal("Not enough golds!", UnityEngine.Object.FindObjectOfType<InfoWindowsCtrl>().messageText.text);

		garage.OnFullUpdate();
		Assert.Equal(1, SDKManager.Instance().RewardAdsWatched);
		Assert.Equal(3, Saved("car1").nowLevel);
		Assert.Equal("3-><color=orange>4</color>", garage.levelInfo.text);
		NoErrors();
	}

	[Fact]
	public void CustomisePaintWheelsAndVinyls()
	{
		// Wheel 3 is unlocked beforehand. `tex` reads the wheel renderer's main texture for
		// "wheel", otherwise the named property on the body.
		Main.Sington().TryGetCustom<GDEItemData>("car1_Wheel3").isunlcok = true;
		Garage garage = OpenGarage();
		PartyBus bus = garage.carShows[0].GetComponent<PartyBus>();
		Func<string, string> tex = p => (p == "wheel" ? bus.wheel : bus.body).GetTexture(p == "wheel" ? "_MainTex" : p).name;
		Assert.Equal("car1_Paint1", tex("_MainTex"));

		// A locked paint is previewed on the truck.
		garage.PaintClick();
		Assert.True(Tween("PaintBanner").isShown);
		// Index 1 is a locked paint. It becomes `nowpaint` while `temppaint` keeps Paint1, the
		// choice to restore.
		garage.paintScroller.EndDrag(1);
		Assert.Equal("car1_Paint2", Saved("car1").nowpaint.Key);
		Assert.Equal("car1_Paint1", Saved("car1").temppaint.Key);
		Assert.Equal("car1_Paint2", tex("_MainTex"));
		Assert.True(garage.paintItemControl.items[1].checkedFlag.activeSelf);
		Assert.True(garage.paintItemControl.items[1].lockFlag.activeSelf);

		// Leaving the tab takes the preview back; an unlocked wheel is kept.
		garage.WheelClick();
		Assert.Equal("car1_Paint1", tex("_MainTex"));
		// Wheel 3 is unlocked, so both the current and the kept wheel become Wheel3.
		garage.wheelControl.items[2].OnClick();
		Assert.Equal("car1_Wheel3", Saved("car1").nowwheel.Key);
		Assert.Equal("car1_Wheel3", Saved("car1").tempwheel.Key);
		Assert.Equal("car1_Wheel3", tex("wheel"));

		garage.VinylsClick();
		// Vinyl 4 is shown on the truck. `CheckCarSurface` puts back the saved vinyl Image1 but
		// keeps the chosen wheel.
		garage.vinylsScroller.EndDrag(3);
		Assert.Equal("car1_Image4", tex("_Detail"));
		garage.CheckCarSurface();
		Assert.Equal("car1_Image1", Saved("car1").nowimage.Key);
		Assert.Equal("car1_Image1", tex("_Detail"));
		Assert.Equal("car1_Wheel3", tex("wheel"));
		Assert.Contains("Paint", MasterAudio.SoundsPlayed);
		Assert.Contains("WheelUpdate", MasterAudio.SoundsPlayed);
		Assert.Contains("vinyls", MasterAudio.SoundsPlayed);
		NoErrors();
	}

	[Fact]
	public void LeaveGarageSavesVehiclesAndOpensModeSelect()
	{
		// With car2 unlocked and scrolled to, `Play` saves car2 and the loader to UserData and
		// opens the ModeselectPanel widget.
		Main.Sington().TryGetCustom<GDECarData>("car2").isunlcok = true;
		Garage garage = OpenGarage();
		garage.buyCarScroller.EndDrag(1);

		garage.Play();
		Assert.Equal("car2", Main.Sington().TryGetCustom<GDEUserDataData>("UserData").nowcar);
		Assert.Equal("loader1", Main.Sington().TryGetCustom<GDEUserDataData>("UserData").nowloader);
		Assert.StartsWith("ModeselectPanel", WidgetManager.Instance.Top.name);
		NoErrors();
	}
}
