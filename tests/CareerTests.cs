/*
 * Career mode is run end to end against the engine stubs: each test seeds saved progress in
 * PlayerPrefs, builds the level prefab, the town and the closed map panel in code, loads the
 * "ingame" scene, then drives frames, triggers and button calls and asserts on scene state, saved
 * prefs, money and UI. The tests follow the career loop: collect bins until the tank fills, empty
 * the truck at a station, switch to the loader, dump at the landfill, and return to the truck,
 * with level-ups and map warps along the way. StartCareer fills the game, career, town and map
 * fields and must run before they are read. Where a test starts twice, Engine.Reset comes between
 * the starts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio;
using DG.Tweening;
using eeGames.Widget;
using FluffyUnderware.Curvy;
using JointItems;
using Stubs;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static InGameScene;

public class CareerTests : GameTest
{
	/// <summary>
	/// Set by StartCareer; career stays null until the first frame has run.
	/// </summary>
	InGame game;
	CareerManager career;
	EnviormentControl town;
	CareerUIManaget map;

	// The map's warp logs "Error: stop" as a trace line of its own.
	static void AssertNoError(string expected = null) => Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Error:") && l != expected);

	// Loads the "ingame" scene in career mode with the town, the career map and the tank bars,
	// and the "Level/CareerLevel" prefab: six bins, two stations and a landfill.
	void StartCareer(Func<GameObject> level = null)
	{
		// A caller can pass its own builder to add points to the standard level; by default
		// CareerLevel is used.
		Engine.RegisterPrefab("Level/CareerLevel", level ?? CareerLevel);
		// The guide tip the map spawns; the map test finds it with FindObjectOfType and clicks its
		// targetButton.
		Engine.RegisterPrefab("GuideTip", () =>
		{
			TipShow tip = Bind(new GameObject("GuideTip").AddComponent<TipShow>(), "imgTestTarget");
			return tip.gameObject;
		});
		// The callback patches the scene objects that the career rule and HUD reach for: the town,
		// the map panel, the upgrade tweens and the tank slots.
		game = Load(ModeInfo.ModeType.Career, g =>
		{
			town = Town();
			g.Rule.enviormentControl = town;
			map = Map(g.Ui.transform.parent);
			g.Ui.buildingAnimation.SetActive(false);
			// The Hide tweens start shown and the Show tweens hidden, so i = 3 gives
			// "UpgradeLevel3Hide" (shown) and "UpgradeLevel3Show" (hidden); UITween registers them
			// by object name, which is how the level-3 test queries them.
			for (int i = 3; i <= 5; i++)
				foreach (string end in new[] { "Hide", "Show" })
					Child("UpgradeLevel" + i + end, g.Ui.transform.parent).AddComponent<UITween>().isShown = end == "Hide";
			g.Rule.uiManager = map;
			GameObject fill = Child("Fill", g.Ui.tankGroupRoot.transform);
			// Fifteen capacity slots and fifteen fill slots: the start test expects as many lit
			// max slots as maxCollectGarageNUm (12) and as many lit fill slots as bins in the
			// tank.
			g.Ui.maxNum = Enumerable.Range(0, 15).Select(i => Child("Max" + i, fill.transform)).ToArray();
			g.Ui.fillNum = Enumerable.Range(0, 15).Select(i => Child("Fill" + i, fill.transform)).ToArray();
		});
		Engine.Frame();
		// One frame runs first; only then does the test take the map's careermanager as the
		// level's CareerManager.
		career = map.careermanager;
	}

	static GameObject CareerLevel()
	{
		CareerManager m = new GameObject("CareerLevel").AddComponent<CareerManager>();
		m.gameObject.AddComponent<EasyPrefabNode>();
		// Indexed by current level: at level 3 the progress bar shows 30 of expNeed[3] = 80, and
		// reaching 20, 40 or 60 exp at levels 0, 1 or 2 levels up in the tests below.
		m.expNeed = new List<int> { 20, 40, 60, 80, 100 };
		m.startShow = 3;
		m.minShow = 1;
		// The four garbage prefabs are built inactive, as Garbage does for every object that must
		// start hidden.
		m.harmfulPrefab = Garbage("Harmful", m.transform);
		m.chikenPrefab = Garbage("Kichen", m.transform);
		m.otherPrefab = Garbage("Other", m.transform);
		m.ryclePrefab = Garbage("Recycle", m.transform);
		for (int i = 0; i < 6; i++)
		{
			// Six bins along x = 0, 20 … 100 at z = 20; types cycle with i % 4, so bins 4 and 5
			// repeat the first two types.
			CareerGarbageCan bin = Point<CareerGarbageCan>("Bin" + i, m.transform, new Vector3(20 * i, 0, 20));
			bin.garbagetype = (GarbageCanType)(i % 4);
			bin.targetGarbageCan = Child("Can", bin.transform).AddComponent<GarbagecanControl>();
			// Every can carries one model per GarbageCanType.
			foreach (GarbageCanType type in Enum.GetValues(typeof(GarbageCanType)))
				bin.targetGarbageCan.garbageModels.Add(Child("Garbage" + type, bin.targetGarbageCan.transform));
		}
		for (int i = 0; i < 2; i++)
		{
			// Station0 sits at x = 100 and Station1 at x = −300; each pass point lies 10 units
			// behind its station.
			CareerClearGarbage clear = Point<CareerClearGarbage>("Station" + i, m.transform, new Vector3(i == 0 ? 100 : -300, 0, 0));
			clear.passTransform = Child("Pass", clear.transform).transform;
			clear.passTransform.localPosition = new Vector3(0, 0, -10);
			// The Lift child is what makes the point a station; the Dock added in the last test
			// has none.
			GarbageStationManager station = Bind(Child("Lift", clear.transform).AddComponent<GarbageStationManager>());
			station.liftTime = 1;
			CarStationOpenDoor door = Child("Door", clear.transform).AddComponent<CarStationOpenDoor>();
			// The door tween starts hidden; EmptyAtStation expects it shown once the park cube
			// enters the door.
			door.openanim = Child("DoorOpen", door.transform).AddComponent<UITween>();
			door.openanim.isShown = false;
			clear.gameObject.AddComponent<MiniMapPoint>().type = MiniMapPoint.MiniPointType.Station;
		}
		// The loader's pickup is nested under Station0, so the test can find it with
		// GetComponentInChildren on the level.
		Point<CareerLoaderCollectGarbage>("LoaderPickup", m.transform.Find("Station0"), new Vector3(100, 0, 10));
		// The landfill point, at z = 300, with its pass point and the two audio keys.
		CareerLoaderClearGarbage fill = Point<CareerLoaderClearGarbage>("Landfill", m.transform, new Vector3(0, 0, 300));
		fill.passTransform = Child("Pass", fill.transform).transform;
		fill.audioStringLoader = "loader";
		fill.audioStringDig = "dig";
		return m.gameObject;
	}

	static GameObject Garbage(string name, Transform parent)
	{
		GameObject g = Child(name, parent);
		g.SetActive(false);
		return g;
	}

	/// <summary>
	/// Fills the point's parkArea and endPosition1 fields by reflection, so T must declare public
	/// fields with exactly those names; otherwise GetField gives null and SetValue throws a
	/// NullReferenceException.
	/// </summary>
	static T Point<T>(string name, Transform parent, Vector3 at) where T : Component
	{
		GameObject go = Child(name, parent);
		go.transform.position = at;
		T point = go.AddComponent<T>();
		ParkArea area = Bind(Child("ParkArea", go.transform).AddComponent<ParkArea>(), "bar", "parkinfo", "trashmasterTarget");
		// Four ParkTriger sides per park area.
		area.Sides = Enumerable.Range(0, 4).Select(i => Child("Side" + i, area.transform).AddComponent<ParkTriger>()).ToArray();
		typeof(T).GetField("parkArea").SetValue(point, area);
		typeof(T).GetField("endPosition1").SetValue(point, Child("End", go.transform));
		return point;
	}

	static JointItemSequenceAction Sequence(string name, Transform parent)
	{
		JointItemSequenceAction s = Child(name, parent).AddComponent<JointItemSequenceAction>();
		// One step of one second, so every landfill sequence built from it takes one second.
		s.steps.Add(new JointItemSequenceAction.Step { duration = 1 });
		return s;
	}

	// The town: per-level blocks, the upgrade cameras, the NPC cars and their road, the landfill.
	static EnviormentControl Town()
	{
		EnviormentControl env = new GameObject("Town").AddComponent<EnviormentControl>();
		env.hideINLevel3 = new List<GameObject> { Child("Old3", env.transform) };
		env.showInLevel3 = new List<GameObject> { Child("New3", env.transform) };
		env.hideInLevel4 = new List<GameObject> { Child("Old4", env.transform) };
		env.showInLevel4 = new List<GameObject> { Child("New4", env.transform) };
		env.hideInLevel5 = new List<GameObject> { Child("Old5", env.transform) };
		env.showInLevel5 = new List<GameObject> { Child("New5", env.transform) };
		// The level-3 block holds dancers; after the rebuild its Animator is expected in the
		// "dance" state.
		DancePeople people = env.showInLevel3[0].AddComponent<DancePeople>();
		people.gameObject.AddComponent<Animator>();
		// Five upgrade cameras, built inactive; reaching level n turns on cameraList[n − 1], e.g.
		// index 2 for level 3.
		env.cameraList = Enumerable.Range(0, 5).Select(i => Garbage("UpgradeCamera" + i, env.transform)).ToList();
		env.targetTransform = Enumerable.Range(0, 5).Select(i => Child("CameraTarget" + i, env.transform).transform).ToList();
		// One-second entries for each of the five upgrade camera moves.
		env.durationList = new List<float> { 1, 1, 1, 1, 1 };
		env.endTimeList = new List<float> { 1, 1, 1, 1, 1 };
		env.changeEase = Enumerable.Repeat(Ease.Linear, 5).ToList();
		env.rendingNewSkyBox = new Material();
		// Expected inactive below level 2 and active at level 3.
		env.npcTriggerRoot = Child("NpcTriggers", env.transform);
		CurvySpline road = Child("Road", env.transform).AddComponent<CurvySpline>();
		env.npcStartpoint = new List<CurvySplineSegment>();
		// Three road points at z = 0, 10 and 20; only the first two are start points, so the last
		// is where car 0 ends up in the level-2 test.
		for (int i = 0; i < 3; i++)
		{
			CurvySplineSegment p = Child("P" + i, road.transform).AddComponent<CurvySplineSegment>();
			p.transform.position = new Vector3(0, 0, 10 * i);
			if (i < 2)
				env.npcStartpoint.Add(p);
		}
		env.npcCar = new List<NpcIntial>();
		// Four inactive NPC cars, each with an inactive smoke prefab; cars 0 and 1 use start point
		// 0, cars 2 and 3 start point 1.
		for (int i = 0; i < 4; i++)
		{
			GameObject car = Garbage("NpcCar" + i, env.transform);
			car.AddComponent<NpcCar>();
			NpcIntial npc = car.AddComponent<NpcIntial>();
			npc.smokeprefab = Garbage("Smoke", env.transform);
			env.npcCar.Add(npc);
		}
		LandFillManage land = Child("LandFill", env.transform).AddComponent<LandFillManage>();
		// The landfill's special camera starts inactive; the unskipped dump turns it on and the
		// return to the truck turns it off again.
		land.speciviewCamera = Garbage("LandFillCamera", land.transform);
		land.exvactorOneStepWorkSequence = Sequence("DigOnce", land.transform);
		land.exvactorTwoStepWorkSequence = Sequence("DigTwice", land.transform);
		land.exvactorGiveStepWorkSequence = Sequence("StopDig", land.transform);
		land.dumpWorkSequence = Sequence("Dump", land.transform);
		land.recovyPlaneSequence = Sequence("Recover", land.transform);
		env.landFillmanageANimation = land;
		return env;
	}

	// The career map panel (closed), with its icon templates and selection buttons.
	static CareerUIManaget Map(Transform hud)
	{
		GameObject panel = Child("CareerMap", hud);
		// The map panel starts closed; OpenMap activates it.
		panel.SetActive(false);
		CareerUIManaget m = panel.AddComponent<CareerUIManaget>();
		m.garageUIEX = Icon("CanIcon", panel.transform);
		m.garageStationEx = Icon("StationIcon", panel.transform);
		m.tianMaiUIEX = Icon("LandfillIcon", panel.transform);
		// The free warp button: invoking its Button moves the vehicle without touching money.
		m.wtachAdToTargetPoint = Child("WatchAdToPoint", panel.transform);
		m.wtachAdToTargetPoint.AddComponent<Button>();
		m.wtachAdToTargetPoint.AddComponent<RewardWatchAdButton>();
		// Two station buttons, one per station, and one landfill button; the tests expect the
		// button of the chosen point to be shown.
		m.stationButton = new[] { Child("StationButton0", panel.transform), Child("StationButton1", panel.transform) };
		m.tianMianButton = new[] { Child("LandfillButton0", panel.transform) };
		m.garageCanUI = new List<Image>();
		m.garageStationUI = new List<Image>();
		m.tianMainUI = new List<Image>();
		m.points = new List<MiniMapPoint>();
		// Added to world (x, z) to get map coordinates, as OnMap computes.
		m.centeroffset = new Vector2(10, 20);
		return Bind(m, "careermanager");
	}

	static Image Icon(string name, Transform panel)
	{
		// Each template sits in a group named after it plus "s", e.g. "CanIcon" under "CanIcons".
		GameObject icon = Child(name, Child(name + "s", panel).transform);
		icon.AddComponent<Button>();
		Bind(icon.AddComponent<SekectMapPoint>(), "garbageCanTransform");
		return icon.AddComponent<Image>();
	}

	[Fact]
	public void StartCareerRestoresSavedProgress()
	{
		// Four bins in a level-3 tank: capacity 12 lights 12 max slots and 4 fill slots, and the
		// bar reads 30 / 80.
		PlayerPrefs.SetInt("HasGetGarBageCan", 4);
		PlayerPrefs.SetInt("HasExp", 30);
		PlayerPrefs.SetInt("NoeLevel", 3);
		StartCareer();
		Assert.NotNull(career);
		Assert.Equal(3, career.showGarbageCan.Count);
		Assert.Equal(3, career.hideGarbageCan.Count);
		// Three bins are shown with active park areas and three held back; the landfill stays off
		// while the tank holds garbage.
		Assert.All(career.showGarbageCan, b => Assert.True(b.parkArea.gameObject.activeSelf));
		Assert.False(career.hideGarbageCan[0].parkArea.gameObject.activeSelf);
		Assert.Equal(12, career.maxCollectGarageNUm);
		Assert.Equal(12, game.Ui.maxNum.Count(g => g.activeSelf));
		Assert.Equal(4, game.Ui.fillNum.Count(g => g.activeSelf));
		Assert.Equal(4, career.nowGarageNUm);
		Assert.Equal(30, career.nowClearExp);
		Assert.Equal("Lv3", game.Ui.clearLevelText.text);
		Assert.Equal(30f / 80f, game.Ui.clearProgress.fillAmount, 3);
		Assert.All(career.allClearPoints, c => Assert.True(c.parkArea.gameObject.activeSelf));
		Assert.False(career.allLoaderClearPoints[0].parkArea.gameObject.activeSelf);
		// Level 3 is already reached, so its blocks are swapped at start while the level-4 block
		// is still standing.
		Assert.False(town.hideINLevel3[0].activeSelf);
		Assert.True(town.showInLevel3[0].activeSelf);
		Assert.True(town.hideInLevel4[0].activeSelf);
		Assert.True(town.npcTriggerRoot.activeSelf);
		Assert.NotNull(game.Truck);
		Assert.Same(game.Truck, game.Rule.userCar.gameObject);
		// The truck starts one unit above the start point of a station.
		Assert.Contains(career.allStations, s => Vector3.Distance(s.garbageStartPoint.transform.position + Vector3.up, game.Truck.transform.position) < 0.01f);
		AssertNoError();
	}

	/// <summary>
	/// The collider the park triggers receive from the controlled vehicle.
	/// </summary>
	Collider ParkCube => game.Rule.userCar.transform.Find("ParkCube").GetComponent<Collider>();

	// The vehicle's park cube enters a trigger, as physics would report it.
	void Enter(Component trigger) => trigger.SendMessage("OnTriggerEnter", ParkCube);

	[Fact]
	public void CollectBinPaysLevelsUpAndSendsFullTankToStation()
	{
		// Eleven of twelve in the tank and 10 exp at level 0: one bin fills the tank and reaches
		// expNeed[0] = 20.
		PlayerPrefs.SetInt("HasGetGarBageCan", 11);
		PlayerPrefs.SetInt("HasExp", 10);
		StartCareer();
		career.minShow = 2;
		CareerGarbageCan bin = career.showGarbageCan[0];
		Park(game, bin.parkArea);
		// Parking takes control away at once; the collection ends when the bin moves to
		// lastShowGarbageCan.
		Assert.True(RunUntil(() => game.Rule.userCar.canControl == false, 1));
		Assert.True(RunUntil(() => career.lastShowGarbageCan.Contains(bin), 10));
		Assert.Equal("CollectGarbage", game.Truck.GetComponent<GarbageAnimationControl>().animator.currentStateName);
		Assert.False(bin.targetGarbageCan.copyGarbage.activeSelf);
		// Money goes from 5000 to 5004 for one bin, and the level-up saves level 1 with exp reset
		// to 0.
		Assert.Equal(5004, Main.Sington().GetUserData().money);
		Assert.Equal(12, PlayerPrefs.GetInt("HasGetGarBageCan"));
		Assert.Equal(1, PlayerPrefs.GetInt("NoeLevel"));
		Assert.Equal(0, PlayerPrefs.GetInt("HasExp"));
		Assert.Equal("Lv1", game.Ui.clearLevelText.text);
		Assert.Equal(12, game.Ui.fillNum.Count(g => g.activeSelf));
		// The six bins now split into 3 shown, 2 held back and the 1 just emptied.
		Assert.Equal(2, career.hideGarbageCan.Count);
		Assert.Single(career.lastShowGarbageCan);
		Assert.Equal(3, career.showGarbageCan.Count);
		// A full tank turns off every bin's park area, turns on every station's, and aims
		// navigation at station 0.
		Assert.All(career.showGarbageCan, b => Assert.False(b.parkArea.gameObject.activeSelf));
		Assert.All(career.allClearPoints, c => Assert.True(c.parkArea.gameObject.activeSelf));
		Assert.Same(career.allClearPoints[0].gameObject, game.Rule.nowtarget);
		Assert.True(game.Rule.userCar.canControl);
		Assert.True(town.cameraList[0].activeSelf);
		// The one-second move and end times set in Town are over within 2.5 s, so the upgrade
		// camera must be off and fog off.
		Engine.Run(2.5f);
		Assert.False(town.cameraList[0].activeSelf);
		Assert.False(RenderSettings.fog);
		AssertNoError();
	}

	// A full truck at station 0: the door opens, the lift carries it up, the tank empties, then
	// the loader takes over, scoops, and heads for the landfill.
	void EmptyAtStation(bool skip)
	{
		// A full twelve-bin tank, so the truck is sent to a station.
		PlayerPrefs.SetInt("HasGetGarBageCan", 12);
		StartCareer();
		CareerClearGarbage clear = career.allClearPoints[0];
		CarStationOpenDoor door = clear.GetComponentInChildren<CarStationOpenDoor>();
		Enter(door);
		Assert.True(door.openanim.isShown);
		Enter(clear.GetComponentInChildren<GarbageStationManager>());
		Park(game, clear.parkArea);
		// The truck gains a parent once the lift has taken it.
		Assert.True(RunUntil(() => game.Rule.userCar.transform.parent != null, 5));
		if (skip)
		{
			// Skipping cuts the wait for the loader from 20 s to 3 s.
			game.Rule.OnSkipTrashmasterAnimation();
			Assert.True(RunUntil(() => game.Loader != null, 3));
		}
		else
			Assert.True(RunUntil(() => game.Loader != null, 20));
	}

	[Fact]
	public void EmptyTruckAtStationSwitchesToLoader()
	{
		EmptyAtStation(false);
		GarbageAnimationControl truck = game.Truck.GetComponent<GarbageAnimationControl>();
		Assert.Equal("ClearTankGarbage", truck.animator.currentStateName);
		// Emptying resets both the saved tank count and the live one to 0.
		Assert.Equal(0, PlayerPrefs.GetInt("HasGetGarBageCan"));
		Assert.Equal(0, career.nowGarageNUm);
		Assert.False(game.Truck.activeSelf);
		Assert.Same(game.Loader, game.Rule.userCar.gameObject);
		Assert.Equal(NowControlCarType.loader, game.Rule.nowControlType);
		// Station park areas go off and the landfill's comes on as the loader's target.
		Assert.All(career.allClearPoints, c => Assert.False(c.parkArea.gameObject.activeSelf));
		Assert.True(career.allLoaderClearPoints[0].parkArea.gameObject.activeSelf);
		Assert.Same(career.allLoaderClearPoints[0].gameObject, game.Rule.nowtarget);
		GarbageAnimationControl loader = game.Loader.GetComponent<GarbageAnimationControl>();
		Assert.True(RunUntil(() => !game.Ui.tankGroupRoot.activeSelf, 10));
		Assert.Equal("LoaderGetGarbage", loader.animator.currentStateName);
		Assert.True(loader.topCollider.activeSelf);
		Assert.True(game.Rule.userCar.canControl);
		// Called directly rather than through a trigger; the animation flag must be set at once
		// and clear within 6 s, with control returned.
		career.GetComponentInChildren<CareerLoaderCollectGarbage>().AutoPlayCollectAnimation();
		Assert.True(game.Rule.isAnimation);
		Assert.True(RunUntil(() => !game.Rule.isAnimation, 6));
		Assert.True(game.Rule.userCar.canControl);
		AssertNoError();
	}

	void DumpAtLandfill(bool skip)
	{
		// Starts from the skipped station path, so the loader is already in control.
		EmptyAtStation(true);
		Assert.Equal(0, PlayerPrefs.GetInt("HasGetGarBageCan"));
		Assert.Same(game.Loader, game.Rule.userCar.gameObject);
		// Waits until the station animation is over before driving on.
		Assert.True(RunUntil(() => !game.Rule.isAnimation, 10));
		CareerLoaderClearGarbage fill = career.allLoaderClearPoints[0];
		LandFillManage land = town.landFillmanageANimation;
		Enter(land);
		Park(game, fill.parkArea);
		// Parking at the landfill starts the dump animation.
		Assert.True(RunUntil(() => game.Rule.isAnimation, 5));
		if (skip)
		{
			game.Rule.OnSkipTrashmasterAnimation();
			Assert.True(RunUntil(() => career.hasClearFillNum == 1, 2));
		}
		else
		{
			// Unskipped, the landfill camera turns on before the dump is counted.
			Assert.True(RunUntil(() => land.speciviewCamera.activeSelf, 6));
			Assert.True(RunUntil(() => career.hasClearFillNum == 1, 10));
		}
		// One fill adds 8, taking 5000 to 5008.
		Assert.Equal(5008, Main.Sington().GetUserData().money);
		Assert.Same(game.Truck, game.Rule.userCar.gameObject);
		Assert.True(game.Truck.activeSelf);
		Assert.False(game.Loader.activeSelf);
		// The truck comes back one unit above the start point of the station under clear point 0.
		Assert.Equal(career.allStations.First(s => s.transform.IsChildOf(career.allClearPoints[0].transform)).garbageStartPoint.transform.position + Vector3.up, game.Truck.transform.position);
		Assert.All(career.showGarbageCan, b => Assert.True(b.parkArea.gameObject.activeSelf));
		Assert.False(fill.parkArea.gameObject.activeSelf);
		Assert.True(game.Ui.tankGroupRoot.activeSelf);
		Assert.False(land.speciviewCamera.activeSelf);
		Assert.NotNull(Camera.main);
		Assert.False(game.Rule.isAnimation);
		AssertNoError();
	}

	[Fact]
	public void DumpAtLandfillPaysAndBringsTruckBack() => DumpAtLandfill(false);

	[Fact]
	public void SkipAtLandfillRunsTheSameEnds() => DumpAtLandfill(true);

	void CollectBin()
	{
		// Parks at the first shown bin and waits until it counts as collected.
		CareerGarbageCan bin = career.showGarbageCan[0];
		Park(game, bin.parkArea);
		Assert.True(RunUntil(() => career.lastShowGarbageCan.Contains(bin), 10));
	}

	[Fact]
	public void ReachingLevel3RebuildsTheTownAndNextStartKeepsIt()
	{
		// Level 2 with 50 exp: one bin reaches expNeed[2] = 60, so level 3 is saved and camera 2
		// comes on.
		PlayerPrefs.SetInt("NoeLevel", 2);
		PlayerPrefs.SetInt("HasExp", 50);
		StartCareer();
		Assert.True(town.hideINLevel3[0].activeSelf);
		Assert.False(town.showInLevel3[0].activeSelf);
		CollectBin();
		Assert.Equal(3, PlayerPrefs.GetInt("NoeLevel"));
		Assert.True(town.cameraList[2].activeSelf);
		Assert.False(game.Ui.buildingAnimation.activeSelf);
		// The old block goes first while the building animation and its "building" sound play;
		// then the new block appears and the animation hides.
		Assert.True(RunUntil(() => !town.hideINLevel3[0].activeSelf, 3));
		Assert.True(game.Ui.buildingAnimation.activeSelf);
		Assert.Contains("building", MasterAudio.SoundsPlayed);
		Assert.True(RunUntil(() => town.showInLevel3[0].activeSelf, 3));
		Assert.False(game.Ui.buildingAnimation.activeSelf);
		Assert.True(UITween.GetIsTweening("UpgradeLevel3Show"));
		// One more frame before the dancers are expected in their "dance" state.
		Engine.Frame();
		Assert.Equal("dance", town.showInLevel3[0].GetComponent<Animator>().currentStateName);
		Assert.True(RunUntil(() => !town.cameraList[2].activeSelf, 3));
		Assert.True(game.Ui.withoutAnimationUI[0].activeSelf);
		AssertNoError();

		// PlayerPrefs survive Engine.Reset here, so the second start must rebuild the town at
		// level 3 from the saved level.
		Engine.Reset();
		StartCareer();
		Assert.Equal("Lv3", game.Ui.clearLevelText.text);
		Assert.False(town.hideINLevel3[0].activeSelf);
		Assert.True(town.showInLevel3[0].activeSelf);
		AssertNoError();
	}

	[Fact]
	public void ReachingLevel2BringsNpcCars()
	{
		// Level 1 with 30 exp: one bin reaches expNeed[1] = 40, giving level 2 and camera 1.
		PlayerPrefs.SetInt("NoeLevel", 1);
		PlayerPrefs.SetInt("HasExp", 30);
		StartCareer();
		Assert.False(town.npcTriggerRoot.activeSelf);
		CollectBin();
		Assert.True(town.cameraList[1].activeSelf);
		// A contact with a "Ground"-tagged object is the landing each car waits for before its
		// NpcCar drive is enabled.
		GameObject ground = new GameObject("Ground") { tag = "Ground" };
		Collision landing = new Collision { gameObject = ground, contacts = new[] { new ContactPoint() } };
		for (int i = 0; i < 4; i++)
		{
			NpcIntial npc = town.npcCar[i];
			Assert.True(RunUntil(() => npc.gameObject.activeSelf, 3));
			Assert.False(npc.GetComponent<NpcCar>().enabled);
			// i / 2 maps cars 0 and 1 to start point 0 and cars 2 and 3 to start point 1, each one
			// unit up.
			Assert.Equal(town.npcStartpoint[i / 2].transform.position + Vector3.up, npc.transform.position);
			npc.SendMessage("OnCollisionEnter", landing);
			Assert.True(RunUntil(() => npc.GetComponent<NpcCar>().enabled, 1));
		}
		Assert.True(RunUntil(() => !town.cameraList[1].activeSelf, 2));
		Assert.True(game.Ui.withoutAnimationUI[0].activeSelf);
		// Car 0 is expected to drive on to (0, 0, 20), the road's last point.
		Assert.True(RunUntil(() => town.npcCar[0].transform.position == new Vector3(0, 0, 20), 5));
		AssertNoError();
	}

	void OpenMap()
	{
		// SetTimePause sets Time.timeScale to 0, which the map test checks; the frame lets the
		// opened panel fill its icons.
		map.gameObject.SetActive(true);
		map.SetTimePause();
		Engine.Frame();
	}

	/// <summary>
	/// Example: Station1 at (−300, 0, 0) maps to (−290, 20).
	/// </summary>
	static Vector2 OnMap(Component c) => new Vector2(c.transform.position.x + 10, c.transform.position.z + 20);

	[Fact]
	public void CareerMapChoosesStationAndPaysToGoThere()
	{
		// Three bins in the tank, and the map flagged as opened before.
		PlayerPrefs.SetInt("HasGetGarBageCan", 3);
		PlayerPrefs.SetInt("CareerMapHasOpen", 1);
		StartCareer();
		OpenMap();
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(6, map.garageCanUI.Count);
		Assert.All(career.showGarbageCan, b =>
		{
			Assert.True(b.imageInMap.gameObject.activeSelf);
			Assert.Same(map.fullGarageSprite, b.imageInMap.GetComponent<SekectMapPoint>().showImg.sprite);
			// Each shown bin's icon sits at its world (x, z) plus (10, 20) and uses the full-bin
			// sprite.
			Assert.Equal(OnMap(b), b.imageInMap.rectTransform.anchoredPosition);
		});
		Assert.All(career.hideGarbageCan, b => Assert.False(b.imageInMap.gameObject.activeSelf));
		Assert.Equal(2, map.garageStationUI.Count);
		Assert.Equal(OnMap(career.allClearPoints[1]), map.garageStationUI[1].rectTransform.anchoredPosition);
		Assert.True(map.stationGroup.activeSelf);
		Assert.False(map.tianMaiGroup.activeSelf);
		Assert.Equal(OnMap(game.Truck.transform), map.imagePlayer.rectTransform.anchoredPosition);
		MiniMapPoint marker = career.allClearPoints[0].GetComponent<MiniMapPoint>();
		Assert.Contains(marker, map.points);
		Assert.Same(map.minimapParent.transform, marker.inNewMap.transform.parent);
		Assert.Equal(OnMap(marker), marker.inNewMap.rectTransform.anchoredPosition);
		// The map is scrolled so the player's icon lands at the centre: its offset is the negated
		// player position.
		Assert.Equal(-map.imagePlayer.rectTransform.anchoredPosition, map.map.anchoredPosition);
		// Two seconds after opening, the guide records GarbageHasClicked and spawns the tip, whose
		// button picks a shown bin as the target.
		Engine.Run(2);
		Assert.Equal(1, PlayerPrefs.GetInt("GarbageHasClicked"));
		TipShow tip = UnityEngine.Object.FindObjectOfType<TipShow>();
		Assert.NotNull(tip);
		tip.targetButton.onClick.Invoke();
		Assert.Contains(career.showGarbageCan, b => b.gameObject == game.Rule.nowtarget);
		Assert.True(map.garageCanUI.Count(i => i.GetComponent<SekectMapPoint>().selected.gameObject.activeSelf) == 1);

		// Choosing station 1 aims both the arrow and navigation at it, centres the map on its icon
		// and shows its button.
		map.StationClicked(1);
		Assert.Same(career.allClearPoints[1].gameObject, game.Arrow.missionTarget);
		Assert.Same(career.allClearPoints[1].gameObject, game.Rule.nowtarget);
		Assert.Equal(-map.garageStationUI[1].rectTransform.anchoredPosition, map.map.anchoredPosition);
		Assert.True(map.garageStationUI[1].GetComponent<SekectMapPoint>().selected.gameObject.activeSelf);
		Assert.True(map.stationButton[1].activeSelf);
		map.BackButtonClicked();
		Assert.Equal(1, Time.timeScale);
		// Reopening keeps the chosen station's button and the free warp button.
		OpenMap();
		Assert.True(map.stationButton[1].activeSelf);
		Assert.True(map.wtachAdToTargetPoint.activeSelf);

		// Zoom multiplies and divides the scale by the factor: 1 × 2 = 2, then 2 / 2 / 2 = 0.5.
		map.BiggerButtonClicked(2);
		Assert.Equal(Vector3.one * 2, map.center.localScale);
		map.SmallerButtonClicked(2);
		map.SmallerButtonClicked(2);
		Assert.Equal(Vector3.one * 0.5f, map.center.localScale);

		// The paid warp costs 90 (5000 to 4910), puts the truck one unit above station 1's pass
		// point, closes the map and restores time.
		map.UseMoneyToPoint();
		Assert.Equal(4910, Main.Sington().GetUserData().money);
		Assert.Equal(career.allClearPoints[1].passTransform.position + Vector3.up, game.Truck.transform.position);
		Assert.False(map.gameObject.activeSelf);
		Assert.Equal(1, Time.timeScale);
		AssertNoError("Error: stop");
	}

	[Fact]
	public void CareerMapSendsLoaderToLandfillAfterAd()
	{
		EmptyAtStation(true);
		Assert.True(RunUntil(() => !game.Rule.isAnimation, 10));
		OpenMap();
		// In loader mode only the landfill group is shown, with a single icon.
		Assert.True(map.tianMaiGroup.activeSelf);
		Assert.False(map.stationGroup.activeSelf);
		Assert.False(map.garbageCanGroup.activeSelf);
		Assert.Single(map.tianMainUI);
		map.MapImageClicked(map.tianMainUI[0]);
		Assert.Same(career.allLoaderClearPoints[0].gameObject, game.Arrow.missionTarget);
		Assert.True(map.tianMianButton[0].activeSelf);
		map.BackButtonClicked();
		OpenMap();
		Assert.True(map.wtachAdToTargetPoint.activeSelf);
		// The ad warp moves the loader to the landfill's pass point without charging.
		map.wtachAdToTargetPoint.GetComponent<Button>().onClick.Invoke();
		Assert.Equal(career.allLoaderClearPoints[0].passTransform.position + Vector3.up, game.Loader.transform.position);
		Assert.Equal(5000, Main.Sington().GetUserData().money);
		Assert.False(map.gameObject.activeSelf);
		Assert.Equal(1, Time.timeScale);
		AssertNoError("Error: stop");
	}

	[Fact]
	public void CareerResultShowsBinsAndFills()
	{
		StartCareer();
		CollectBin();
		CollectBin();
		// Sets the fill count directly instead of running the landfill.
		career.hasClearFillNum = 1;
		game.Rule.OpenResultPanel();
		Assert.True(game.Ui.result.activeSelf);
		// Two bins at 4 make 8, one fill at 8 makes 8, 16 in total; prices carry an "X" prefix.
		Assert.Equal("2", game.Ui.careerCanNum.text);
		Assert.Equal("X4", game.Ui.careerCanPrice.text);
		Assert.Equal("8", game.Ui.careerCanReward.text);
		Assert.Equal("1", game.Ui.careerFillNum.text);
		Assert.Equal("X8", game.Ui.careerFillPrice.text);
		Assert.Equal("8", game.Ui.careerFillReward.text);
		Assert.Equal("16", game.Ui.careerTotalReward.text);
		Assert.Contains("LevelComplete", MasterAudio.SoundsPlayed);
		AssertNoError();
	}

	// A drop-off point may share a station building, so there can be more clear points than
	// stations: the truck must still start at one of the stations.
	[Fact]
	public void TruckStartsAtAStationWhenClearPointsOutnumberStations()
	{
		// Twelve fresh starts, each of which must put the truck at a station.
		for (int run = 0; run < 12; run++)
		{
			Engine.Reset();
			StartCareer(() =>
			{
				GameObject level = CareerLevel();
				// The Dock is a third clear point with no Lift child, and its pass point is the
				// level root itself.
				Point<CareerClearGarbage>("Dock", level.transform, new Vector3(110, 0, 0)).passTransform = level.transform;
				return level;
			});
			Assert.Equal(3, career.allClearPoints.Count);
			// Unlike the start test's distance check, this one expects an exact position match.
			Assert.Contains(career.allStations, s => s.garbageStartPoint.transform.position + Vector3.up == game.Truck.transform.position);
			AssertNoError();
		}
	}
}
