/*
 * Checks in-level actions on a level built by `InGameScene.Load`, whose callback can change the
 * layout before the level starts. The tests cover skipping a level by ad, skipping cutscenes,
 * action prompts and capacity tips, camera views with minimap and route, and the truck cab's
 * controls. Some tests post `NotificationCenter` messages in place of game events. Each test then
 * runs frames with `Engine.Run` and checks the UI, the rule's state and the truck.
 */
using System.Linq;
using CnControls;
using DarkTonic.MasterAudio;
using eeGames.Widget;
using Stubs;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class InGameActionTests : GameTest
{
	/// <summary>
	/// Invokes the button's `onClick` listeners directly.
	/// </summary>
	static void Click(Component c) => c.GetComponent<Button>().onClick.Invoke();

	static void NoErrors() => Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Error:"));

	/// <summary>
	/// A minimal Loading scene with its truck transform, so scene changes that pass through Loading
	/// can finish.
	/// </summary>
	static void LayOutLoadingScreen() => Engine.RegisterScene("Loading", () =>
		new GameObject("Loading").AddComponent<Loading>().carTrasnform = new GameObject("Truck").AddComponent<RectTransform>());

	// The pause and fail panels' skip-level button, wired to the rewarded ad.
	static InGame LoadWithSkipLevelButton()
	{
		LayOutLoadingScreen();
		return InGameScene.Load(ModeInfo.ModeType.Level, g =>
		{
			// The button sits beside the level UI under the same parent. The skip component and
			// the reward-ad button share its object.
			GameObject button = g.Ui.transform.parent.Find("WatchAdSkipLevelButton").gameObject;
			button.AddComponent<Button>();
			button.AddComponent<WatchADsToSkipLevel>().watchADToSkipLevel = button.AddComponent<RewardWatchAdButton>();
		});
	}

	static GameObject SkipLevelButton(InGame game) => game.Ui.transform.parent.Find("WatchAdSkipLevelButton").gameObject;

	[Fact]
	public void SkipLevelWithAd()
	{
		InGame game = LoadWithSkipLevelButton();
		// Pausing sets `TimeManager.scale` to 0 and shows the skip button. The click watches an ad
		// and reloads ingame through Loading. Level 2 is then open but level 3 is not, the player
		// is on level 2 and time runs again.
		game.Rule.ShowPause();
		Engine.Frame();
		Assert.Equal(0f, TimeManager.scale);
		Assert.True(SkipLevelButton(game).activeInHierarchy);
		Click(SkipLevelButton(game).transform);
		// ingame appears twice in the list: the first load and the reload after the skip.
		Assert.True(RunUntil(() => Engine.LoadedScenes.Count(n => n == "ingame") == 2 && GameObject.Find("GameRule") != null));
		Assert.Equal("Loading", Engine.LoadedScenes[Engine.LoadedScenes.LastIndexOf("ingame") - 1]);
		Assert.Equal(1, SDKManager.Instance().RewardAdsWatched);
		Assert.True(Main.Sington().GetNowLevelData(2).isunlcok);
		Assert.False(Main.Sington().GetNowLevelData(3).isunlcok);
		Assert.Equal(2, Main.Sington().GetUserData().nowlevel);
		Assert.Equal(1f, TimeManager.scale);
		NoErrors();
	}

	[Fact]
	public void SkipLevelOffersOnlyALockedNextLevelAndLeavesTheLastOneForTheCover()
	{
		// With level 2 already open, the fail panel that appears about 1.1 s after `CarDead` hides
		// the skip button.
		Main.Sington().GetNowLevelData(2).isunlcok = true;
		InGame game = LoadWithSkipLevelButton();
		game.Rule.CarDead();
		Engine.Run(1.1f);
		Assert.True(game.Ui.fail.activeSelf);
		Assert.False(SkipLevelButton(game).activeSelf);

		// At level 40, the last of the data's 40 levels, a successful skip loads Cover and leaves
		// the level number at 40.
		Main.Sington().GetUserData().nowlevel = 40;
		SkipLevelButton(game).GetComponent<WatchADsToSkipLevel>().SuccessSkipLevel();
		Assert.True(RunUntil(() => Engine.LoadedScenes.LastOrDefault() == "Cover", 10));
		Assert.Equal(40, Main.Sington().GetUserData().nowlevel);
		NoErrors();
	}

	// A player who has reached level 4 may skip cutscenes; level 4 is laid out as level 1.
	static InGame LoadLevel4()
	{
		// The Level4 prefab is registered with the level-1 builder inside the load callback,
		// before the level asks for it.
		Main.Sington().GetUserData().nowlevel = 4;
		return InGameScene.Load(ModeInfo.ModeType.Level, g => Engine.RegisterPrefab("Level/Level4", InGameScene.Level1));
	}

	[Fact]
	public void SkipCutscenes()
	{
		InGame game = LoadLevel4();
		CollectionGarbageNode collect = game.Node<CollectionGarbageNode>();
		ClearGarbageNode clear = game.Node<ClearGarbageNode>();
		Image black = game.Black.GetComponent<Image>();
		// Parking at the collection area leads, within 10 s, to the skip button appearing.
		InGameScene.Park(game, collect.parkArea);
		Assert.True(RunUntil(() => game.Ui.skipButton.gameObject.activeSelf, 10));

		// The garbage animation's skip: at the fade's midpoint the collection ends and the next step starts.
		game.Rule.OnSkipTrashmasterAnimation();
		Assert.False(game.Ui.skipButton.gameObject.activeSelf);
		Assert.True(black.enabled);
		// The fade is still on the collection node at 0.4 s and on the clear node by 0.6 s. By
		// then the copy garbage is hidden and control is back, and by 1.1 s the black image is
		// off.
		Engine.Run(0.4f);
		Assert.Same(collect, game.Level.nowMissionNode);
		Engine.Run(0.2f);
		Assert.Same(clear, game.Level.nowMissionNode);
		Assert.False(collect.targetGarbageCan.copyGarbage.activeSelf);
		Assert.True(game.Rule.userCar.canControl);
		Engine.Run(0.5f);
		Assert.False(black.enabled);

		// The station's skip action: the truck leaves the lift at the stop point and the level is won.
		GarbageStationManager station = clear.GetComponentInChildren<GarbageStationManager>();
		// Entering the station's trigger with the truck's ParkCube collider, then parking, sets
		// the station's skip action. Skipping clears it within 0.6 s, unparents the truck at (50,
		// 110, 40) and wins the level.
		station.SendMessage("OnTriggerEnter", game.Truck.transform.Find("ParkCube").GetComponent<Collider>());
		InGameScene.Park(game, clear.parkArea);
		Assert.True(RunUntil(() => game.Rule.specialSkipAction != null, 10));
		game.Rule.OnSkipTrashmasterAnimation();
		Engine.Run(0.6f);
		Assert.Null(game.Rule.specialSkipAction);
		Assert.Null(game.Truck.transform.parent);
		Assert.Equal(new Vector3(50, 110, 40), game.Truck.transform.position);
		Assert.Equal(GameState.win, game.Rule.gameState);
		NoErrors();
	}

	static UITween Tween(string name) => GameObject.Find("Canvas").transform.Find(name).GetComponent<UITween>();

	static int Count(string prefix) => Object.FindObjectsOfType<Transform>().Count(t => t.name.StartsWith(prefix));

	[Fact]
	public void ActionPromptsAndTips()
	{
		InGame game = LoadLevel4();
		CarParkGameRule rule = game.Rule;
		MissionInfo load = rule.levelMissionInfo;
		// The truck's animator gets an "ArcShape" state, and `inSkip` starts true so the prompt
		// can be seen to clear it. One frame lets the rule pick up the truck.
		TrashmasterBehaviourControl trashmaster = new GameObject("Trashmaster").AddComponent<TrashmasterBehaviourControl>();
		trashmaster.animator = trashmaster.gameObject.AddComponent<Animator>();
		trashmaster.missionStates.Add("ArcShape");
		trashmaster.inSkip = true;
		rule.trashmasterAnimator.animator = rule.trashmasterAnimator.gameObject.AddComponent<Animator>();
		rule.trashmasterAnimator.missionInfo = load;
		Engine.Frame();
		Assert.Same(trashmaster, rule.trashmaster);

		// The arc-shape prompt shows its button; the button plays the truck's next action, then offers the skip.
		NotificationCenter.DefaultCenter.PostNotification(trashmaster, "ArcShapeAction");
		Assert.True(game.Ui.arcShapeActionButton.gameObject.activeSelf);
		Assert.False(trashmaster.inSkip);
		rule.ArcShapeActionButtonClick();
		Assert.False(game.Ui.arcShapeActionButton.gameObject.activeSelf);
		Assert.Equal("ArcShape", trashmaster.animator.currentStateName);
		Engine.Run(0.6f);
		// 0.6 s after the action starts, the skip button is offered.
		Assert.True(game.Ui.skipButton.gameObject.activeSelf);

		// Collect and clear buttons run the truck's actions on its load.
		rule.CollectTrash(null);
		// `CollectTrash` shows its button, and the click loads 10 units. `ClearTrash`'s click
		// plays the ClearTrash state and empties the load to 0.
		Assert.True(game.Ui.collectTrashButton.gameObject.activeSelf);
		rule.CollectTrashButtonClick();
		Assert.False(game.Ui.collectTrashButton.gameObject.activeSelf);
		Assert.Equal(10, load.trashmasterCurrentTrashWeightValue);
		rule.ClearTrash(null);
		rule.ClearTrashButtonClick();
		Assert.Equal("ClearTrash", rule.trashmasterAnimator.animator.currentStateName);
		Assert.Equal(0, load.trashmasterCurrentTrashWeightValue);

		// Capacity tips: too little room left for the heaviest trashcan, then a full truck, then an empty one.
		MenuTipInfo tips = rule.trashmasterCapacityTips;
		rule.timeToClearTrashStrList.AddRange(new[] { "Truck nearly full.", "Go and empty it." });
		rule.notEnoughSpaceToColloceNextTrashcanStrList.Add("No room for the next trashcan.");
		rule.emptyTrashmasterCurrentTrashWeightList.Add("The truck is empty.");
		// With trashcans of 10 and 20 and 85 already loaded, the capacity check shows both
		// clear-trash lines joined by a newline after about a second.
		rule.trashcanLoader.trashcanWeights.AddRange(new float[] { 10, 20 });
		load.trashmasterCurrentTrashWeightValue = 85;
		NotificationCenter.DefaultCenter.PostNotification(trashmaster, "CheckTrashmasterRemainCapacity");
		Engine.Run(1.1f);
		Assert.Equal("Truck nearly full.\nGo and empty it.", tips.infoTextMesh.text);
		Assert.True(tips.infoTween.gameObject.activeSelf);
		load.trashmasterCurrentTrashWeightValue = 100;
		// At 100 loaded, the no-room line shows at once. The empty warning needs about a second to
		// replace it.
		NotificationCenter.DefaultCenter.PostNotification(trashmaster, "NotEnoughSpaceToColloceNextTrashcan");
		Engine.Frame();
		Assert.Equal("No room for the next trashcan.", tips.infoTextMesh.text);
		NotificationCenter.DefaultCenter.PostNotification(trashmaster, "TrashmasterEmptyWarning");
		Engine.Run(1.1f);
		Assert.Equal("The truck is empty.", tips.infoTextMesh.text);

		// The first levels use tip prefabs instead: level 3's full-truck tip, level 1's tip once only.
		Main.Sington().GetUserData().nowlevel = 3;
		NotificationCenter.DefaultCenter.PostNotification(trashmaster, "NotEnoughSpaceToColloceNextTrashcan");
		Main.Sington().GetUserData().nowlevel = 1;
		NotificationCenter.DefaultCenter.PostNotification(trashmaster, "CheckFirstLevelAnimation");
		NotificationCenter.DefaultCenter.PostNotification(trashmaster, "CheckFirstLevelAnimation");
		Engine.Run(0.6f);
		// Exactly one TipLevel3_2 and exactly one other object named from TipLevel3 exist, so the
		// second first-level check added nothing.
		Assert.Equal(1, Count("TipLevel3_2"));
		Assert.Equal(1, Count("TipLevel3") - Count("TipLevel3_2"));
		NoErrors();
	}

	[Fact]
	public void CamerasAndMaps()
	{
		InGame game = LoadLevel4();
		CarParkGameRule rule = game.Rule;
		CarMachineCtrl cab = game.Truck.GetComponent<CarMachineCtrl>();
		// A bin at world (30, 0, 40) puts its tracker at (30, 40, 0): world x and z become UI x
		// and y. Moved to (−5, 0, 10), it tracks at (−5, 10, 0) two frames later.
		MiniMapPoint point = new GameObject("Bin").AddComponent<MiniMapPoint>();
		point.type = MiniMapPoint.MiniPointType.GarbageCan;
		point.transform.position = new Vector3(30, 0, 40);
		MiniMapPointTrack track = new GameObject("BinTip").AddComponent<RectTransform>().gameObject.AddComponent<MiniMapPointTrack>();
		track.currentTransform = (RectTransform)track.transform;
		track.targetMapType = MiniMapPoint.MiniPointType.GarbageCan;
		track.alwayTrack = true;
		Engine.Frame();
		Engine.Frame();
		// The rig sits behind the truck it follows.
		Assert.Equal(game.Truck.transform.position + new Vector3(0, 5, -10), game.Follow.transform.position);
		Assert.Same(rule.minimap, MiniMap.single);
		Assert.Contains(point, rule.minimap.points);
		Assert.Equal(new Vector3(30, 40, 0), track.currentTransform.position);
		point.transform.position = new Vector3(-5, 0, 10);
		Engine.Frame();
		Engine.Frame();
		Assert.Equal(new Vector3(-5, 10, 0), track.currentTransform.position);

		// The route to the current node is drawn; a new target replaces it.
		Assert.Single(rule.trafficNavitation.targetNavigationList);
		// Adding a route to the bin hides the old route's dots and leaves one route, ending at the
		// bin.
		Image oldDot = rule.trafficNavitation.targetNavigationList[0].mapNavigation.dotItems[0];
		rule.Addnavigation(point.gameObject);
		Assert.False(oldDot.gameObject.activeSelf);
		Assert.Same(point.transform, rule.trafficNavitation.targetNavigationList.Single().to);

		// Views cycle; the first-person view shows the cab and moves the map and the route into it.
		rule.CameraNextChange();
		// Views cycle Normal → Far → FirstView → Normal. In first view the cab interior shows and
		// the minimap hides; the bin's marker and the route dots move under the cab's 3D map,
		// which becomes `MiniMap.single`. Back in Normal, all of this returns to the outside map.
		Assert.Equal("FarCamera", game.Follow.nowFollowData.name);
		rule.CameraNextChange();
		Assert.Equal("FirstViewCamera", game.Follow.nowFollowData.name);
		Assert.True(cab.insideTruckObject.activeSelf);
		Assert.False(cab.outsideTruckObject.activeSelf);
		Assert.False(Tween("OutSide").isShown);
		Assert.False(rule.minimap.gameObject.activeSelf);
		Assert.Same(cab.mini3Dmap, MiniMap.single);
		Assert.Contains(point, cab.mini3Dmap.points);
		Assert.Same(cab.mini3Dmap.transform, point.inMiniMapUI.transform.parent);
		Assert.True(rule.trafficNavitation.targetNavigationList.Single().mapNavigation.dotItems[0].transform.IsChildOf(cab.mini3Dmap.transform));
		rule.CameraNextChange();
		Assert.Equal("NormalCamera", game.Follow.nowFollowData.name);
		Assert.True(cab.outsideTruckObject.activeSelf && rule.minimap.gameObject.activeSelf && Tween("OutSide").isShown);
		Assert.Same(rule.minimap.transform, point.inMiniMapUI.transform.parent);

		// An action view puts the camera on the truck's anchor for it, and controls are off until it ends.
		Transform anchor = new GameObject("CollectAnchor").transform;
		anchor.SetParent(game.Truck.transform, false);
		// The added view's anchor is under the truck. The collect view parents the camera to it,
		// turns off the dpad and the control tween, and shows skip. `NormalAction` returns the
		// camera to `cameraNormalParent` and restores the controls.
		rule.trashmasterSpecialCameraView.specialViews.Add(new SpecialView { name = "CollectView", targetTransform = anchor });
		rule.ToggleActionCameraView(ActionFlags.CollectTrashAction);
		Assert.Same(anchor, rule.cameraTransform.parent);
		Assert.Equal("CollectView", game.Follow.nowFollowData.name);
		Assert.False(CnControls.DpadInputHelper.InputEnabled || Tween("CarUIControl").gameObject.activeSelf);
		Assert.True(game.Ui.skipButton.gameObject.activeSelf);
		rule.ToggleActionCameraView(ActionFlags.NormalAction);
		Assert.Same(rule.cameraNormalParent, rule.cameraTransform.parent);
		Assert.True(CnControls.DpadInputHelper.InputEnabled && Tween("CarUIControl").isShown);
		Assert.False(game.Ui.skipButton.gameObject.activeSelf);

		// A level object overrides a view with its own values and target.
		Transform crane = new GameObject("Crane").transform;
		crane.position = new Vector3(0, 5, 0);
		OverrideLanvozaCamera over = new GameObject("Override").AddComponent<OverrideLanvozaCamera>();
		over.changeDatas = new System.Collections.Generic.List<SmoothFollowData> { new SmoothFollowData { name = "NormalCamera", singleTarget = crane, distance = 4, height = 2, pitch = 0 } };
		Engine.Frame();
		rule.ChangeToCurrentControlCamera();
		game.Follow.UpdateCamera(true);
		// The crane at y 5 with height 2 and distance 4 puts the camera at (0, 7, −4): height is
		// added to y and distance goes back along z.
		Assert.Equal(new Vector3(0, 7, -4), game.Follow.transform.position);

		// No view change while the truck is not under control.
		rule.userCar.canControl = false;
		rule.CameraNextChange();
		Assert.Equal("NormalCamera", game.Follow.nowFollowData.name);
		NoErrors();
	}

	[Fact]
	public void DrivingTheCab()
	{
		// The truck prefab is changed before the level builds from it: a working light is added
		// and the right wiper's target is set to z = 60.
		InGame game = InGameScene.Load(ModeInfo.ModeType.Level, g =>
		{
			CarMachineCtrl prefab = ((GameObject)Resources.Load("Bus/car1")).GetComponent<CarMachineCtrl>();
			prefab.isHaveWorkingLight = true;
			prefab.swperRightTargetRotation = new Vector3(0, 0, 60);
		});
		TruckUi ui = game.TruckUi;
		GameObject truck = game.Truck;
		CarMachineCtrl cab = truck.GetComponent<CarMachineCtrl>();
		RCCCarControllerV2 car = game.Rule.userCar;
		GarbageAnimationControl garbage = truck.GetComponent<GarbageAnimationControl>();
		// The working light makes its button's group visible, and the garbage animation starts out
		// working.
		Assert.True(ui.worlLightButton.transform.parent.gameObject.activeSelf);
		Assert.True(cab.starRoot.activeSelf);
		Assert.False(cab.oilRoot.activeSelf);
		Assert.True(garbage.isWorking);

		// Hazards: both lamps blink every half second.
		Click(ui.twoFlashButton);
		// At 0.1 s both lamps are lit and the button is in state 1; after 0.5 s more both are
		// dark.
		Engine.Run(0.1f);
		Assert.True(cab.leftBackLight.activeSelf && cab.rightBackLight.activeSelf);
		Assert.Equal(1, ui.twoFlashButton.nowState);
		Engine.Run(0.5f);
		Assert.False(cab.leftBackLight.activeSelf || cab.rightBackLight.activeSelf);
		// Left signal: only the left lamp.
		Click(ui.leftFlashButton);
		Engine.Run(0.1f);
		Assert.True(cab.leftBackLight.activeSelf);
		Assert.False(cab.rightBackLight.activeSelf);
		Click(ui.leftFlashButton);
		Engine.Run(0.6f);
		Assert.False(cab.leftBackLight.activeSelf);

		// Headlights cycle near, far, off.
		Click(ui.carLightButton);
		Assert.True(cab.nearLight.activeSelf);
		Click(ui.carLightButton);
		Assert.True(cab.farLight.activeSelf && !cab.nearLight.activeSelf);
		Click(ui.carLightButton);
		Assert.False(cab.farLight.activeSelf || cab.nearLight.activeSelf);

		// Wipers sweep to the target and back.
		Click(ui.wiperButton);
		// Half a second in, the wiper is between 20° and 40° of its 60° target; 1.1 s after the
		// second click it is back near 0°.
		Engine.Run(0.5f);
		Assert.InRange(cab.swperRight.localEulerAngles.z, 20f, 40f);
		Click(ui.wiperButton);
		Engine.Run(1.1f);
		Assert.InRange(cab.swperRight.localEulerAngles.z, -0.5f, 0.5f);

		ui.trumpetButton.onClick.Invoke();
		Assert.Contains("TruckSiren", MasterAudio.SoundsPlayed);

		// The working-light button turns off the garbage animation and returns to state 0.
		Click(ui.worlLightButton);
		Assert.False(garbage.isWorking);
		Assert.Equal(0, ui.worlLightButton.nowState);

		// Engine off by its button, on again by throttle; reverse lights the lamp and beeps.
		ui.engineButton.onClick.Invoke();
		Assert.False(car.engineRunning);
		// Reverse throttle (−1) restarts the engine, lights the reversing lamp and plays
		// backwardAudio; releasing the throttle turns the lamp off.
		CnInputManager.SetAxis("Vertical", -1);
		Engine.Frame();
		Assert.True(car.engineRunning);
		Assert.True(cab.backRunLight.activeSelf);
		Assert.True(truck.transform.Find("backwardAudio").GetComponent<AudioSource>().isPlaying);
		CnInputManager.SetAxis("Vertical", 0);
		Engine.Frame();
		Assert.False(cab.backRunLight.activeSelf);

		// A speed of 30 shows "60" in both speed texts, a 0.32 gauge fill and an arrow at 262°
		// (360 − 98).
		car.speed = 30;
		Engine.Frame();
		Assert.Equal("60", ui.speedText.text);
		Assert.Equal("60", cab.speedText.text);
		Assert.Equal(0.32f, cab.imageSpeed.maskImage.fillAmount, 3);
		Assert.Equal(360f - 98f, ui.speedArrow.localEulerAngles.z, 1);
		NoErrors();
	}
}
