/*
 * Checks fuel and lives. Fuel refills over time outside a level, drains under throttle in a level,
 * and can be bought in a dialog with an ad, coins or real money. Lives count back up over time and
 * can be bought with an ad or real money. `LayOutGame` registers builders for the Garage and
 * ingame scenes. Each load rebuilds the gauge panel into a shared one-element array, so the test
 * reads the panel of the latest scene. Saved timestamps go into `PlayerPrefs` before a scene
 * loads, so the refill counters start from them.
 */
using System;
using System.Linq;
using CnControls;
using DarkTonic.MasterAudio;
using GameDataEditor;
using Stubs;
using UnityEngine;
using Xunit;

public class FuelTests : GameTest
{
	/// <summary>
	/// Seconds since 1970 from the local clock, the form in which the saved refill timestamps are
	/// written below.
	/// </summary>
	static double Now => (DateTime.Now - new DateTime(1970, 1, 1)).TotalSeconds;

	static GDEUserDataData User => Main.Sington().GetUserData();

	/// <summary>
	/// Number of fuel dialogs alive; stays 0 until fuel runs out or a purchase is requested.
	/// </summary>
	static int Dialogs => UnityEngine.Object.FindObjectsOfType<OilAddCanvas>().Length;

	/// <summary>
	/// Errors reach `Engine.Log` with an "Error:" prefix; each test ends by checking that none were
	/// logged.
	/// </summary>
	static void NoErrors() => Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Error:"));

	static OiShowlPanel LayOutPanel()
	{
		// Binds the panel and its fill image so every inspector object exists. The warning sound
		// name is what the drain test later finds in `SoundsPlayed`.
		OiShowlPanel panel = Bind(new GameObject("OilPanel").AddComponent<OiShowlPanel>());
		Bind(panel.fillImg);
		panel.warningSoundName = "OilWarning";
		return panel;
	}

	// The level's truck under the game rule (left unstarted: only the truck is read from it).
	static RCCCarControllerV2 LayOutTruck()
	{
		// The rule object stays inactive so `CarParkGameRule` does not start, and `single` is set
		// by hand. Speed 40 is later expected to fall to 0 when the tank is empty.
		GameObject rule = new GameObject("GameRule");
		rule.SetActive(false);
		CarParkGameRule.single = rule.AddComponent<CarParkGameRule>();
		RCCCarControllerV2 truck = new GameObject("Truck").AddComponent<RCCCarControllerV2>();
		truck.gameObject.AddComponent<Rigidbody>();
		truck.speed = 40;
		return CarParkGameRule.single.userCar = truck;
	}

	// Free mode, the fuel dialog prefab, and the garage and level scenes with their fuel gauge.
	static OiShowlPanel[] LayOutGame()
	{
		ModeInfo.GetSington().NowModeInfo = ModeInfo.ModeType.Free;
		// The dialog's coin price is 1000, so a 5000 balance ends at 4000 after a coin purchase.
		Engine.RegisterPrefab("OilAddCanvas", () =>
		{
			OilAddCanvas canvas = Bind(new GameObject("OilAddCanvas").AddComponent<OilAddCanvas>());
			canvas.oilPayMoney = 1000;
			return canvas.gameObject;
		});
		// A one-element array lets the scene builders hand back whichever panel was built last;
		// each load overwrites `panel[0]`.
		OiShowlPanel[] panel = new OiShowlPanel[1];
		Engine.RegisterScene("Garage", () => panel[0] = LayOutPanel());
		Engine.RegisterScene("ingame", () => { panel[0] = LayOutPanel(); LayOutTruck(); });
		return panel;
	}

	static void Load(string scene)
	{
		Application.LoadLevel(scene);
		Engine.Frame();
		Engine.Frame();
	}

	[Fact]
	public void FuelRefillsOutsideTheLevelAndDrainsUnderThrottle()
	{
		OiShowlPanel[] panel = LayOutGame();
		// 50 saved units plus the 6 refilled give 56, shown on the gauge as "56%".
		User.gameOil = 50;
		// Saved by the last run: the next unit was due 100 s ago (18 s a unit: 1800 s for 100), so
		// that one and five more are in, and the next is due in 8 s.
		PlayerPrefs.SetInt("fristStart_Oil", 1);
		PlayerPrefs.SetString("lastRemainTime_Oil", (Now - 100).ToString());
		Load("Garage");
		Engine.Frame();
		Assert.Equal(56, User.gameOil);
		Engine.Run(0.1f);
		Assert.Equal("56%", panel[0].pesentText.text);
		// The countdown is matched against a window of seconds, not an exact value, since the
		// clock runs while frames pass.
		Assert.Matches("^13:(1[0-9]|20)$", panel[0].remainText.text);
		Assert.False(panel[0].warningFlag.activeSelf);

		// With 2 units in a level, idling 2 s drains nothing, but the low level already shows the
		// warning flag and a red fill.
		User.gameOil = 2;
		Load("ingame");
		RCCCarControllerV2 truck = CarParkGameRule.single.userCar;
		Engine.Run(2);
		Assert.Equal(2, User.gameOil);
		Assert.True(panel[0].warningFlag.activeSelf);
		Assert.Equal(Color.red, panel[0].fillInImage.color);

		// Full throttle for 3 s brings the tank from 2 to about 1 and plays the warning sound. The
		// dialog opens only when fuel reaches 0, which also takes control from the truck and
		// zeroes its speed.
		CnInputManager.SetAxis("Vertical", 1);
		Engine.Run(3);
		Assert.Contains("OilWarning", MasterAudio.SoundsPlayed);
		Assert.InRange(User.gameOil, 0.9f, 1.1f);
		Assert.Equal(0, Dialogs);
		Assert.True(RunUntil(() => Dialogs == 1, 5));
		Assert.Equal(0, User.gameOil);
		Assert.False(truck.canControl);
		Assert.Equal(0, truck.speed);
		Assert.Equal("0%", panel[0].pesentText.text);
		NoErrors();
	}

	[Fact]
	public void FuelDialogSellsFuelForAnAdCoinsOrRealMoney()
	{
		OiShowlPanel[] panel = LayOutGame();
		User.gameOil = 0;
		Load("ingame");
		RCCCarControllerV2 truck = CarParkGameRule.single.userCar;
		// Two purchase requests in one frame open a single dialog. In a level the garage button
		// shows, and the coin mask is hidden while 5000 covers the 1000 price.
		truck.canControl = false;
		NotificationCenter.DefaultCenter.PostNotification(truck, "OnBuyOil");
		NotificationCenter.DefaultCenter.PostNotification(truck, "OnBuyOil");
		Engine.Frame();
		Assert.Equal(1, Dialogs);
		OilAddCanvas dialog = UnityEngine.Object.FindObjectOfType<OilAddCanvas>();
		Assert.True(dialog.garageButton.activeSelf);
		Assert.False(dialog.cashMask.activeSelf);

		// The ad reward takes the tank from 0 to 50, gives control back and closes the dialog.
		dialog.WatchReward.OnClick();
		Engine.Frame();
		Assert.Equal(50, User.gameOil);
		Assert.True(truck.canControl);
		Assert.Equal(0, Dialogs);

		// Coins: refused while the player cannot cover the price, paid once he can.
		User.money = 900;
		NotificationCenter.DefaultCenter.PostNotification(truck, "OnBuyOil");
		Engine.Frame();
		dialog = UnityEngine.Object.FindObjectOfType<OilAddCanvas>();
		Assert.True(dialog.cashMask.activeSelf);
		dialog.CashBuy();
		Engine.Frame();
		Assert.Equal(900, User.money);
		Assert.Equal(50, User.gameOil);
		User.money = 5000;
		User.gameOil = 20;
		dialog.CheckBuyState();
		Assert.False(dialog.cashMask.activeSelf);
		dialog.CashBuy();
		Engine.Frame();
		Assert.Equal(4000, User.money);
		Assert.Equal(80, User.gameOil);
		Assert.Equal(0, Dialogs);

		// Real money: nothing while unpaid; once paid, a full tank that the throttle does not drain.
		User.gameOil = 10;
		NotificationCenter.DefaultCenter.PostNotification(truck, "OnBuyOil");
		Engine.Frame();
		dialog = UnityEngine.Object.FindObjectOfType<OilAddCanvas>();
		dialog.OnRealMoneyBuy();
		Engine.Frame();
		Assert.Equal(10, User.gameOil);
		Assert.False(OilAddCanvas.isForEverOil());
		SDKManager.Instance().MarkPaid(dialog.oilKey);
		dialog.OnRealMoneyBuy();
		Engine.Frame();
		Assert.Equal(100, User.gameOil);
		Assert.True(OilAddCanvas.isForEverOil());
		Assert.Equal(0, Dialogs);
		CnInputManager.SetAxis("Vertical", 1);
		Engine.Run(3);
		Assert.Equal(100, User.gameOil);
		Assert.Equal("∞", panel[0].pesentText.text);
		Assert.False(panel[0].button.activeSelf);

		NotificationCenter.DefaultCenter.PostNotification(truck, "OnBuyOil");
		Engine.Frame();
		// The dialog's garage button leaves the level through the Loading scene.
		UnityEngine.Object.FindObjectOfType<OilAddCanvas>().OnGarage();
		Assert.True(RunUntil(() => Engine.LoadedScenes.Contains("Loading"), 10));
		NoErrors();
	}

	[Fact]
	public void FuelBoughtInTheGarageWithoutALevel()
	{
		OiShowlPanel[] panel = LayOutGame();
		User.gameOil = 0;
		Load("Garage");
		// In the Garage the request comes from the gauge panel itself. The dialog hides its garage
		// button, and the ad still adds 50.
		NotificationCenter.DefaultCenter.PostNotification(panel[0], "OnBuyOil");
		Engine.Frame();
		OilAddCanvas dialog = UnityEngine.Object.FindObjectOfType<OilAddCanvas>();
		Assert.False(dialog.garageButton.activeSelf);
		dialog.WatchReward.OnClick();
		Engine.Frame();
		Assert.Equal(50, User.gameOil);
		Assert.Equal(0, Dialogs);
		NoErrors();
	}

	[Fact]
	public void LivesCountBackUpAndSellForAnAdOrRealMoney()
	{
		User.gamePP = 5;
		// Saved by the last run: the next life was due 1300 s ago (one every 600 s), so that one and
		// two more are in, and the next is due in 500 s.
		PlayerPrefs.SetInt("fristStart_Life", 1);
		PlayerPrefs.SetString("lastRemainTime", (Now - 1300).ToString());
		PPAdder adder = PPAdder.GetSington();
		Engine.Frame();
		// 5 saved lives plus 3 refilled give 8, written both to user data and to the "playerLife"
		// pref. Losing a life updates both to 7.
		Assert.Equal(8, User.gamePP);
		Assert.Equal(8, PlayerPrefs.GetInt("playerLife"));
		adder.DecreasePLayerLife();
		Assert.Equal(7, User.gamePP);
		Assert.Equal(7, adder.playerLife);

		PPAdderCanvas canvas = Bind(new GameObject("PPAdderCanvas").AddComponent<PPAdderCanvas>());
		Engine.Frame();
		Assert.False(canvas.watchADsMask.activeSelf);
		// 500 s until the next life is 8:20; the pattern accepts 08:10 to 08:20 for time spent in
		// frames. The ad returns one life and destroys the canvas, which Unity's overloaded `==`
		// then reports as null.
		Assert.Matches("^08:(1[0-9]|20)$", canvas.remainTime_OneLife.text);
		canvas.WatchReward.OnClick();
		Engine.Frame();
		Assert.Equal(8, User.gamePP);
		Assert.True(canvas == null);

		canvas = Bind(new GameObject("PPAdderCanvas").AddComponent<PPAdderCanvas>());
		Engine.Frame();
		// Unpaid, the purchase changes nothing and the "RealMoneyBuyPP" pref stays 0. Once
		// "LifeKey_2.99" is marked paid, lives reach 10, the pref is 1 and a 24-hour timer starts
		// near 86400 s.
		canvas.OnRealMoneyBuy();
		Engine.Frame();
		Assert.Equal(8, User.gamePP);
		Assert.Equal(0, PlayerPrefs.GetInt("RealMoneyBuyPP"));
		SDKManager.Instance().MarkPaid("LifeKey_2.99");
		canvas.OnRealMoneyBuy();
		Engine.Frame();
		Assert.Equal(10, User.gamePP);
		Assert.Equal(1, PlayerPrefs.GetInt("RealMoneyBuyPP"));
		Assert.InRange(adder.RemainTime_24Hour, 86000, 86400);
		Assert.True(canvas == null);
		NoErrors();
	}
}
