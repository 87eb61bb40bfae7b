/*
 * Builds the game's "ingame" scene, the additive "scene1" and the level prefabs out of plain
 * objects and registers them with the stub engine, so a test can load a level and reach its parts
 * through an InGame. Register gives the engine closures over one InGame: loading "ingame" runs
 * Build, which fills that InGame, and loading "scene1" sets its Scene. Load drives frames until
 * both have happened, and Park then feeds the truck's park cube into a node's trigger. Bind fills
 * only single object fields, so arrays, lists and positions are set by hand after it.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Stubs;
using UnityEngine;
using UnityEngine.UI;
using eeGames.Widget;
using static GameTest;

/// <summary>What the "ingame" scene and the level it loads hold, for the tests to reach.</summary>
public class InGame
{
	public CarParkGameRule Rule;
	public CarParkUICtrl Ui;
	public SmoothFollow Follow;
	public MissionArrow Arrow;
	public BlackScreen Black;
	public TruckUi TruckUi;
	public SceneItem Scene;
	// Set once the rule has started: the level (or free-mode) prefab's instance and the vehicles.
	public TrashcanCreator Level => Rule.levelTrashcanCreator;
	public GameObject Truck => Rule.garbageTruck;
	public GameObject Loader => Rule.loader;
	/// <summary>
	/// Takes the first node of that type among the level's children, inactive ones included; with
	/// no such node the indexing throws, and before the rule has started Level is null.
	/// </summary>
	public T Node<T>() where T : MissionNode => Level.GetComponentsInChildren<T>(true)[0];
}

/// <summary>
/// Lays out the "ingame" scene (the rule, its HUD, camera rig, maps, black screen, cab buttons and
/// the UI tweens they name), the additive "scene1", and the prefabs they load: "Bus/car1",
/// "Bus/loader1", "Level/Level1" (collect a bin, empty the truck at a station, success), "Level/FreeMode"
/// and "ParkInfo".
/// </summary>
public static class InGameScene
{
	public static readonly string[] CameraViews = { "NormalCamera", "FarCamera", "FirstViewCamera" };
	public static readonly string[] ActionViews = { "UpFloor", "BackCamera", "ForwardCamera", "TruckCollectGarbage", "LoaderClearCamera", "LoaderGetGarbage", "CollectView", "ClearView" };
	public static readonly string[] Tweens = { "BestStar1", "BestStar2", "BestStar3", "Star1", "Star2", "Star3", "win", "Fail", "Pause", "ShowInfo",
		"winOver", "winOverButton", "NewRecord", "FreeHideAnim", "WatchAdSkipLevelButton", "CarUIControl", "OutSide", "Result", "resultOver",
		"ResultOverButton", "ShowProcessAnimation" };

	/// <summary>
	/// Chooses the mode, registers the scenes and prefabs, loads "ingame" and runs frames until the
	/// rule has started and "scene1" is in.
	/// <paramref name="setup"/> runs inside the scene build, after the layout and before Start.
	/// </summary>
	public static InGame Load(ModeInfo.ModeType mode, Action<InGame> setup = null)
	{
		Main.Sington();
		ModeInfo.GetSington().NowModeInfo = mode;
		// Registration must come before the load so that the "ingame" builder exists when
		// LoadLevel asks for it.
		InGame game = Register(setup);
		Application.LoadLevel("ingame");
		Engine.Frame();
		// The rule starts, and "scene1" comes in additively a moment later.
		for (int i = 0; i < 60 && (game.Scene == null || game.Rule.levelTrashcanCreator == null && mode != ModeInfo.ModeType.Career); i++)
			Engine.Frame();
		// Since && binds tighter than ||, Career mode waits only for "scene1"; after 60 frames the
		// game is returned as it stands, with no error, so a test must check what it needs.
		return game;
	}

	public static InGame Register(Action<InGame> setup = null)
	{
		InGame game = new InGame();
		// The builders below close over this one InGame, so its fields stay empty until "ingame"
		// is loaded.
		Engine.RegisterScene("ingame", () => Build(game, setup));
		Engine.RegisterScene("scene1", () =>
		{
			game.Scene = new GameObject("scene1").AddComponent<SceneItem>();
			game.Scene.trafficNavitaion = game.Scene.gameObject.AddComponent<TrafficNavigation>();
		});
		Engine.RegisterPrefab("Bus/car1", () => Vehicle("car1"));
		Engine.RegisterPrefab("Bus/loader1", () => Vehicle("loader1"));
		Engine.RegisterPrefab("Level/Level1", Level1);
		Engine.RegisterPrefab("Level/FreeMode", () =>
		{
			TrashcanCreator free = new GameObject("FreeMode").AddComponent<TrashcanCreator>();
			// Free mode holds no mission nodes, only the truck's start point.
			free.truckStartPoint = Child("TruckStart", free.transform).transform;
			return free.gameObject;
		});
		Engine.RegisterPrefab("ParkInfo", () =>
		{
			ParkInfo info = Bind(new GameObject("ParkInfo").AddComponent<ParkInfo>());
			// Bind skips arrays, since an array type is not a UnityEngine.Object, so the image
			// array is set by hand.
			info.parkTypeImages = new[] { Child("ParkingInfo", info.transform).AddComponent<Image>() };
			return info.gameObject;
		});
		return game;
	}

	static void Build(InGame game, Action<InGame> setup)
	{
		GameObject hud = new GameObject("Canvas");
		// Panels and prompts start hidden; the driving controls and the outside view start shown.
		foreach (string tween in Tweens)
			if (tween != "CarUIControl" && tween != "OutSide")
				Child(tween, hud.transform).AddComponent<UITween>().SetHide();
			else
				Child(tween, hud.transform).AddComponent<UITween>();

		// gameRule and gameMap are set further down, once the rule and its minimap exist;
		// timeImageCar stays null.
		CarParkUICtrl ui = Bind(Child("CarParkUICtrl", hud.transform).AddComponent<CarParkUICtrl>(), "gameRule", "gameMap", "timeImageCar");
		// Bind gave blackmask a bare GameObject; the CanvasGroup is added to it here.
		ui.blackmask.AddComponent<CanvasGroup>();
		foreach (GameObject panel in new[] { ui.pause, ui.win, ui.fail, ui.result })
			panel.SetActive(false);
		// Bind reaches only the fields of the component it is given, so nested components like
		// these need their own call.
		Bind(ui.timeImageGame);
		Bind(ui.speedImageGame);
		ui.deathInfoTexts = new[] { Child("DeathInfo", hud.transform).AddComponent<Text>() };
		ui.withoutAnimationUI = new[] { Child("WithoutAnimationUI", hud.transform) };
		ui.withoutAnimationCareerUI = new[] { Child("WithoutAnimationCareerUI", hud.transform) };
		// Empty rather than null, so loops over these arrays run zero times.
		ui.maxNum = new GameObject[0];
		ui.fillNum = new GameObject[0];
		foreach (GameObject panel in new[] { ui.winOneRewardPanel, ui.winDoubleRewardPanel })
		{
			// Each reward panel's animation waits to be played, lasts half a second and has
			// isIgnorTimeScale set.
			WidgetAnimation anim = panel.AddComponent<WidgetAnimation>();
			anim.isAutoPlay = false;
			anim.animationTime = 0.5f;
			anim.isIgnorTimeScale = true;
		}
		Bind(ui.rewardAnim).targetText.gameObject.SetActive(false);
		Child("CoinCounter", hud.transform).AddComponent<FinalPosition>().transform.position = new Vector3(300, 200, 0);
		GameObject modeUiHolder = Child("ModeUI", hud.transform);
		// The holder is inactive while FreeModeUI is added and its arrays assigned; Unity runs
		// Awake and OnEnable on activation, so they see the arrays.
		modeUiHolder.SetActive(false);
		FreeModeUI modeUi = modeUiHolder.AddComponent<FreeModeUI>();
		modeUi.freeModeUI = new[] { Child("NotInFreeMode", hud.transform) };
		modeUi.levelModeUI = new[] { Child("NotInLevelMode", hud.transform) };
		modeUi.careerModeUI = new[] { Child("NotInCareerMode", hud.transform) };
		modeUiHolder.SetActive(true);

		GameObject black = Child("BlackScreen", hud.transform);
		// The image starts off; the UITween registers under the object's name, "BlackScreen".
		black.AddComponent<Image>().enabled = false;
		black.AddComponent<UITween>();
		game.Black = black.AddComponent<BlackScreen>();

		TruckUi truckUi = Bind(Child("TruckUi", hud.transform).AddComponent<TruckUi>());
		// The TwoStateButton objects came from the Bind above; each is given a Button.
		foreach (TwoStateButton button in truckUi.GetComponentsInChildren<TwoStateButton>(true))
			button.gameObject.AddComponent<Button>();
		truckUi.worlLightButton.transform.SetParent(Child("WorkLightHolder", truckUi.transform).transform, false);
		Bind(truckUi.speedFillImage);
		game.TruckUi = truckUi;

		GameObject root = new GameObject("GameRule");
		CarParkGameRule rule = root.AddComponent<CarParkGameRule>();
		rule.uiCtrl = ui;
		ui.gameRule = rule;
		rule.cameraList = CameraViews;
		rule.clearTrashActionCameraViewName = "ClearView";
		rule.collectTrashActionCameraViewName = "CollectView";
		rule.connectTrashcanActionCameraviewName = "ConnectView";
		rule.firstCameraViewName = "FirstViewCamera";
		SmoothFollow follow = Child("CameraRig", root.transform).AddComponent<SmoothFollow>();
		// The rig holds an entry for every name in both lists, so any view name the rule uses is
		// found.
		foreach (string view in CameraViews)
			follow.cameraList.Add(new SmoothFollowData { name = view });
		foreach (string view in ActionViews)
			follow.cameraList.Add(new SmoothFollowData { name = view });
		rule.followCamera = follow;
		rule.cameraTransform = Child("Camera", follow.transform).AddComponent<Camera>().transform;
		// The tag makes Camera.main return this camera.
		rule.cameraTransform.gameObject.tag = "MainCamera";
		rule.cameraNormalParent = follow.transform;
		rule.trashmasterCapacityTips = Bind(Child("CapacityTips", hud.transform).AddComponent<MenuTipInfo>());
		// These fields stay null here; the truck, loader and level come from the prefabs once the
		// rule runs.
		Bind(rule, "garbageTruck", "loader", "userCar", "player", "garbageAnimationControl", "enviormentControl", "uiManager", "nowtarget", "levelTrashcanCreator");
		// The minimap exists only now, made by the Bind of the rule above.
		ui.gameMap = rule.minimap;
		game.Arrow = Bind(rule.missionArrow);
		game.Rule = rule;
		game.Ui = ui;
		game.Follow = follow;
		// setup runs last, so it sees the complete layout and can change any part of it.
		if (setup != null)
			setup(game);
	}

	static GameObject Vehicle(string key)
	{
		GameObject car = new GameObject(key);
		car.AddComponent<Rigidbody>();
		car.AddComponent<RCCCarControllerV2>();
		// An empty wheel array rather than null.
		car.AddComponent<WheelsControl>().wheels = new Transform[0];
		Bind(car.AddComponent<GarbageAnimationControl>(), "enterGarbageStation", "enterLandFill", "currentTargetTrashcan");
		CarMachineCtrl cab = Bind(car.AddComponent<CarMachineCtrl>());
		cab.mini3Dmap.gameObject.SetActive(false);
		cab.insideTruckObject.SetActive(false);
		Bind(cab.imageStart);
		Bind(cab.imageSpeed);
		// Park looks this collider up by the name "ParkCube".
		Child("ParkCube", car.transform).AddComponent<Collider>();
		return car;
	}

	// Level 1: collect a bin, empty the truck at the station, then win.
	public static GameObject Level1()
	{
		TrashcanCreator level = new GameObject("Level1").AddComponent<TrashcanCreator>();
		level.truckStartPoint = Child("TruckStart", level.transform).transform;

		CollectionGarbageNode collect = Child("Collect", level.transform).AddComponent<CollectionGarbageNode>();
		// The bin sits at (0,0,50) and the station node at (50,0,50), 50 units apart; the
		// station's stop point is set to world (50,0,40), 10 units short of its node.
		collect.transform.position = new Vector3(0, 0, 50);
		collect.parkArea = Area(collect.transform);
		collect.endPosition1 = Child("End", collect.transform);
		collect.targetGarbageCan = Child("Trashcan", collect.transform).AddComponent<GarbagecanControl>();
		// One garbage model per GarbageCanType value, named "Garbage" plus the value, so every can
		// type has a model.
		foreach (GarbageCanType type in Enum.GetValues(typeof(GarbageCanType)))
			collect.targetGarbageCan.garbageModels.Add(Child("Garbage" + type, collect.targetGarbageCan.transform));

		ClearGarbageNode clear = Child("Clear", level.transform).AddComponent<ClearGarbageNode>();
		clear.transform.position = new Vector3(50, 0, 50);
		clear.parkArea = Area(clear.transform);
		clear.endPosition1 = Child("End", clear.transform);
		GarbageStationManager station = Bind(Child("Station", clear.transform).AddComponent<GarbageStationManager>());
		station.stopPoint.transform.position = new Vector3(50, 0, 40);

		Child("Success", level.transform).AddComponent<SuccessNode>();
		return level.gameObject;
	}

	/// <summary>
	/// A loader level: the loader waits beside the truck; it stops at a marker, scoops a pile, dumps
	/// it at the landfill (the scene needs <see cref="Environment"/>), then the level is won.
	/// </summary>
	public static GameObject LoaderLevel()
	{
		TrashcanCreator level = new GameObject("LoaderLevel").AddComponent<TrashcanCreator>();
		level.truckStartPoint = Child("TruckStart", level.transform).transform;
		level.loaderStartPoint = Child("LoaderStart", level.transform).transform;
		// TruckStart stays at the level origin, so the loader starts 10 units to its side.
		level.loaderStartPoint.position = new Vector3(10, 0, 0);
		LoaderStopNode stop = Child("Stop", level.transform).AddComponent<LoaderStopNode>();
		// The areas are made before the node is moved; as children with zero local offset they
		// move along with it.
		stop.parkArea = Area(stop.transform);
		stop.endPosition1 = Child("End", stop.transform);
		stop.transform.position = new Vector3(10, 0, 30);
		LoaderCollectGarbageNode collect = Child("Collect", level.transform).AddComponent<LoaderCollectGarbageNode>();
		collect.parkArea = Area(collect.transform);
		collect.endPosition1 = Child("End", collect.transform);
		collect.transform.position = new Vector3(10, 0, 60);
		LoaderClearGarbageNode clear = Child("Clear", level.transform).AddComponent<LoaderClearGarbageNode>();
		clear.parkArea = Area(clear.transform);
		clear.endPosition1 = Child("End", clear.transform);
		clear.transform.position = new Vector3(60, 0, 60);
		Child("Success", level.transform).AddComponent<SuccessNode>();
		return level.gameObject;
	}

	/// <summary>The town's environment with its landfill, whose cutscene steps take a second each.</summary>
	public static EnviormentControl Environment(Transform parent)
	{
		GameObject go = Child("Environment", parent);
		// Kept inactive while its lists and links are filled, then activated at the end.
		go.SetActive(false);
		EnviormentControl env = go.AddComponent<EnviormentControl>();
		// Every public List<GameObject> field gets an empty list, so code walking them meets no
		// null.
		foreach (FieldInfo field in typeof(EnviormentControl).GetFields())
			if (field.FieldType == typeof(List<GameObject>))
				field.SetValue(env, new List<GameObject>());
		env.npcTriggerRoot = Child("NpcTriggers", go.transform);
		LandFillManage landFill = Bind(Child("LandFill", go.transform).AddComponent<LandFillManage>(), "mainCamera");
		// The sequence actions were made by the Bind above; each gets one default step.
		foreach (JointItems.JointItemSequenceAction sequence in landFill.GetComponentsInChildren<JointItems.JointItemSequenceAction>(true))
			sequence.steps.Add(new JointItems.JointItemSequenceAction.Step());
		landFill.speciviewCamera.SetActive(false);
		env.landFillmanageANimation = landFill;
		go.SetActive(true);
		return env;
	}

	static ParkArea Area(Transform parent)
	{
		ParkArea area = Bind(Child("ParkArea", parent).AddComponent<ParkArea>(), "bar", "parkinfo", "trashmasterTarget");
		// Four side triggers, one per edge of the area.
		area.Sides = new ParkTriger[4];
		for (int i = 0; i < 4; i++)
			area.Sides[i] = Child("Side" + i, area.transform).AddComponent<ParkTriger>();
		return area;
	}

	/// <summary>
	/// The truck parks in the current node's area: its park cube enters the centre trigger, as
	/// physics would report it; ParkArea then counts the parking time.
	/// </summary>
	public static void Park(InGame game, ParkArea area)
	{
		// userCar is set only after the rule has started, and the cube with its Collider comes
		// from Vehicle; without either the lookup yields null and the call throws.
		area.center.SendMessage("OnTriggerEnter", game.Rule.userCar.transform.Find("ParkCube").GetComponent<Collider>());
	}

	public static GameObject Child(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		// worldPositionStays false keeps the local pose at zero, so a new child sits on its
		// parent's origin until moved.
		go.transform.SetParent(parent, false);
		return go;
	}
}
