/*
 * Checks the core game services on a fresh install: saved game data and progress, coins and shop
 * stock, the back key in menus, scene changes through the loading screen, the help screen's
 * buttons, additive scenes and kept objects, and mode defaults. Each test builds only what it
 * needs: scenes are registered as builders that `Engine` runs when `Application.LoadLevel` reaches
 * them. The results are then read back through `Engine.LoadedScenes`, `Engine.Log` and the sounds
 * recorded by `MasterAudio`.
 */
using System.Linq;
using System.Reflection;
using DarkTonic.MasterAudio;
using GameDataEditor;
using Stubs;
using UnityEngine;
using Xunit;

public class CoreTests : GameTest
{
	/// <summary>
	/// Loads the scene and advances one frame, so the objects its registered builder makes exist
	/// before the caller reads them.
	/// </summary>
	static void LoadScene(string name)
	{
		Application.LoadLevel(name);
		Engine.Frame();
	}

	/// <summary>
	/// Counts live objects with exactly this name; the back-key test uses it to see how many exit
	/// dialogs were made.
	/// </summary>
	static int Count(string name) => Object.FindObjectsOfType<Transform>().Count(t => t.name == name);

	/// <summary>
	/// Registers a builder for the "Loading" scene. Its truck `RectTransform` slides toward x = 400
	/// over `keepTime` 2 s, so at 1.3 s it must sit strictly between the ends.
	/// </summary>
	static Loading LayOutLoadingScreen(bool isAsync)
	{
		Loading loading = null;
		Engine.RegisterScene("Loading", () =>
		{
			loading = new GameObject("Loading").AddComponent<Loading>();
			loading.carTrasnform = new GameObject("Truck").AddComponent<RectTransform>();
			loading.carEndPosition = new Vector3(400, 0, 0);
			loading.isAsync = isAsync;
			loading.keepTime = 2;
		});
		return loading;
	}

	[Fact]
	public void GameDataAndSavedProgressLoad()
	{
		Main main = Main.Sington();
		GDEUserDataData user = main.GetUserData();
		// Fresh-install values: 5000 coins, car1 as the current truck, level 1 open and level 2
		// locked, out of 40 levels.
		Assert.Equal(5000, user.money);
		Assert.Equal("car1", main.GetNowCarData().Key);
		Assert.True(main.GetNowLevelData(1).isunlcok);
		Assert.False(main.GetNowLevelData(2).isunlcok);
		Assert.Equal(40, main.GetKeysBySchema("Level").Count);
		Assert.Equal(new[] { "car1", "loader1" }, main.GetDataList<GDECarData>().Select(c => c.Key));
		Assert.Equal(0.06f, main.GetDataList<GDELotteryData>()[0].probability);
		Assert.Contains(main.GetDataList<GDEItemTypeData>(), t => t.TypeName == "Paint");

		main.GetNowLevelData(3).nowStars = 2;
		Assert.Equal(2, main.GetNowLevelData(3).nowStars);

		// A prize without an unlock item resets too.
		((System.Collections.Generic.Dictionary<string, object>)GDEDataManager.DataDictionary["Lottery1"])["unLockItem"] = "";
		GDELotteryData prize = main.TryGetCustom<GDELotteryData>("Lottery1");
		prize.ResetAll();
		Assert.Null(prize.unLockItem);
	}

	[Fact]
	public void CoinsAndStock()
	{
		Main main = Main.Sington();
		// 5000 + 100 gives 5100, and this default call plays "Buy". The paint unlock then costs
		// 300 (5100 − 4800). `PayMoeny` with false adds no sound, so one sound stays recorded.
		// 4801 is one coin over the balance.
		Main.EarnMoney(100);
		Assert.Equal(5100, main.GetUserData().money);
		Assert.Equal(new[] { "Buy" }, MasterAudio.SoundsPlayed);
		GDEUnLockItemData paint = main.TryGetCustom<GDEUnLockItemData>("carPaintUnlock");
		Assert.True(Main.CheckEnoughtMoney(paint));
		Main.PayMoeny(paint, false);
		Assert.Equal(4800, main.GetUserData().money);
		Assert.False(Main.CheckEnoughtMoney(4801));
		Assert.Single(MasterAudio.SoundsPlayed);

		// Selling the paint unlock leaves its stock at -1. After one sale, "removead" is
		// unavailable and its "_FirstPurchase" entry drops to 0. A second sale only logs the
		// sell-out line.
		Main.SellUnlockItems(paint);
		Assert.Equal(-1, main.TryGetCustom<GDEUnLockItemData>("carPaintUnlock").goodcount);
		GDEUnLockItemData removeAd = main.TryGetCustom<GDEUnLockItemData>("removead");
		Main.SellUnlockItems(removeAd);
		Assert.False(Main.CheckUnlockItemsAvailable(main.TryGetCustom<GDEUnLockItemData>("removead")));
		Assert.Equal(0, main.TryGetCustom<GDEUnLockItemData>("removead_FirstPurchase").goodcount);
		Main.SellUnlockItems(main.TryGetCustom<GDEUnLockItemData>("removead"));
		Assert.Contains(Engine.Log, l => l.Contains("removead --> Good have been sell out"));
	}

	[Fact]
	public void BackKeyOpensOneExitDialogInMenus()
	{
		Engine.RegisterPrefab("ExitGame", () => new GameObject("ExitGame"));
		Main.Sington();
		// The Loading and ingame scenes ignore Escape. In the Garage, two presses still yield a
		// single dialog and a single interstitial ad.
		foreach (string scene in new[] { "Loading", "ingame" })
		{
			LoadScene(scene);
			Engine.PressKey(KeyCode.Escape);
			Engine.Frame();
			Assert.Equal(0, Count("ExitGame"));
		}
		LoadScene("Garage");
		for (int i = 0; i < 2; i++)
		{
			Engine.PressKey(KeyCode.Escape);
			Engine.Frame();
		}
		Assert.Equal(1, Count("ExitGame"));
		Assert.Equal(1, SDKManager.Instance().InterstitialsShown);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void SceneChangesThroughTheLoadingScreen(bool isAsync)
	{
		LayOutLoadingScreen(isAsync);
		LoadScene("Cover");
		// Cover → Loading → Garage; `lastSceneName` records the scene that was left, Cover.
		Loading.LoadScene("Garage", "Loading");
		Assert.True(RunUntil(() => Application.loadedLevelName == "Loading"));
		Assert.Equal("Cover", ChangeScene.lastSceneName);
		Loading loading = Object.FindObjectOfType<Loading>();
		Engine.Run(1.3f);
		Assert.InRange(loading.carTrasnform.localPosition.x, 1, 399);
		Assert.True(RunUntil(() => Application.loadedLevelName == "Garage"));
		Assert.Equal(new[] { "Cover", "Loading", "Garage" }, Engine.LoadedScenes);
	}

	[Fact]
	public void HelpScreenButtons()
	{
		LayOutLoadingScreen(true);
		HelpUI help = new GameObject("Help").AddComponent<HelpUI>();
		// Back and Level load their scenes directly, while Garage goes through Loading, as the
		// final scene list shows.
		help.OnBack();
		Assert.True(RunUntil(() => Application.loadedLevelName == "Cover"));
		help = new GameObject("Help").AddComponent<HelpUI>();
		help.OnLevel();
		Assert.True(RunUntil(() => Application.loadedLevelName == "LevelSelect"));
		help = new GameObject("Help").AddComponent<HelpUI>();
		help.OnGarage();
		Assert.True(RunUntil(() => Application.loadedLevelName == "Garage"));
		Assert.Equal(new[] { "Cover", "LevelSelect", "Loading", "Garage" }, Engine.LoadedScenes);
	}

	[Fact]
	public void AdditiveScenesAndKeptObjects()
	{
		// `hasLoad` is static and outlives `Engine.Reset`, so it is cleared by reflection;
		// otherwise CityScene could count as already loaded.
		typeof(CityScene).GetField("hasLoad", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
		Engine.RegisterScene("CityScene", () =>
		{
			CityScene city = new GameObject("City").AddComponent<CityScene>();
			city.citySceneObjectList.Add(new GameObject("Buildings"));
		});
		LoadScene("Garage");
		new GameObject("Level").AddComponent<LoadLevel>()._sceneName = "scene1";
		new GameObject("Kept").AddComponent<DontDestroy>();
		new GameObject("Auto").AddComponent<CitySceneAutoLoad>();
		new GameObject("Auto2").AddComponent<CitySceneAutoLoad>();
		// After 1 s, scene1 has loaded additively. After 1.5 s more, CityScene has loaded once
		// even with two auto-loaders, and the active level is still Garage.
		Engine.Run(1);
		Assert.Equal(new[] { "Garage", "scene1" }, Engine.LoadedScenes);
		Engine.Run(1.5f);
		Assert.Equal(new[] { "Garage", "scene1", "CityScene" }, Engine.LoadedScenes);
		Assert.Equal("Garage", Application.loadedLevelName);

		// Changing to ingame keeps the city's Buildings and the `DontDestroy` object, but drops
		// Level. `Skip(3)` looks only at scenes after Garage, scene1 and CityScene, so a repeat
		// city load from `CityCheck` would show there.
		LoadScene("ingame");
		Assert.NotNull(GameObject.Find("Buildings"));
		Assert.NotNull(GameObject.Find("Kept"));
		Assert.Null(GameObject.Find("Level"));
		CityScene.CityCheck();
		Engine.Frame();
		Assert.DoesNotContain("CityScene", Engine.LoadedScenes.Skip(3));
	}

	[Fact]
	public void ModeDefaultsOnFirstLaunchAreKept()
	{
		// On first launch only level mode is active and unlocked. Values set here must survive
		// `Engine.Reset`, which leaves `PlayerPrefs` in place.
		ModeInfo mode = ModeInfo.GetSington();
		Assert.True(mode.IsInLevelMode);
		Assert.True(mode.LevelModeIsUnlock);
		Assert.False(mode.FreeModeIsUnlock || mode.CareerModeIsUnlock);
		mode.CareerModeIsUnlock = true;
		mode.IsInFreeMode = true;

		Engine.Reset();
		mode = ModeInfo.GetSington();
		Assert.True(mode.IsInFreeMode);
		Assert.True(mode.CareerModeIsUnlock);
	}
}
