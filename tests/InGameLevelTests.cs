/*
 * Plays level mode through the stub engine: loading a level, driving the truck and the loader
 * through their mission nodes by parking and trigger messages, winning with rewards, losing by
 * timeout or crash, pausing, and leaving through the Loading scene. Load's optional callback is
 * where prefabs and resources are prepared for the level. Timed steps advance with Engine.Run, or
 * with RunUntil under a limit.
 */
using System.Linq;
using DarkTonic.MasterAudio;
using eeGames.Widget;
using GameDataEditor;
using Stubs;
using UnityEngine;
using Xunit;

public class InGameLevelTests : GameTest
{
	// Crashes only: the game also logs a few plain lines as errors.
	static void AssertNoError()
	{
		string[] errors = Engine.Log.Where(l => l.StartsWith("Error:") && l.Contains("Exception")).ToArray();
		Assert.True(errors.Length == 0, string.Join("\n", errors));
	}

	[Fact]
	public void StartLevel()
	{
		// The level number is set before loading, so the callback registers Level/Level3 with the
		// Level1 layout, and MaxLevel is expected to follow that number.
		Main.Sington().GetUserData().nowlevel = 3;
		InGame game = InGameScene.Load(ModeInfo.ModeType.Level, g => Engine.RegisterPrefab("Level/Level3", InGameScene.Level1));
		Assert.Contains("scene1", Engine.LoadedScenes);
		Assert.Equal(game.Scene, MultiSceneManage.GetSingle().nowScene);
		Assert.NotNull(game.Level);
		Assert.InRange(game.Rule.time, 179, 180);
		Assert.Equal(180, game.Rule.totalTime);
		Assert.Equal(3, PlayerPrefs.GetInt("MaxLevel"));
		Assert.Same(game.Node<CollectionGarbageNode>(), game.Level.nowMissionNode);
		Assert.Equal("Level 3", game.Ui.startInfoText.text);
		Engine.Run(1);
		// Time starts between 179 and 180 of 180 seconds; one more second puts it below 179, which
		// shows as 02:58.
		Assert.Equal("02:58", game.Ui.gameTimeText.text);
		Assert.NotNull(game.Truck);
		Assert.Equal(1, SDKManager.Instance().InterstitialsShown);
		Engine.Run(2);
		Assert.False(game.Ui.blackmask.activeSelf);
		Assert.False(game.Ui.startInfoText.gameObject.activeSelf);
		AssertNoError();
	}

	[Fact]
	public void PlayLevelThroughMissions()
	{
		InGame game = InGameScene.Load(ModeInfo.ModeType.Level);
		CollectionGarbageNode collect = game.Node<CollectionGarbageNode>();
		ClearGarbageNode clear = game.Node<ClearGarbageNode>();
		Engine.Frame();
		Assert.Same(collect.gameObject, game.Arrow.missionTarget);
		Assert.Same(collect.gameObject, game.Rule.nowtarget);
		Assert.NotEmpty(game.Rule.trafficNavitation.targetNavigationList);
		Assert.False(game.Node<ClearGarbageNode>().parkArea.gameObject.activeSelf);

		InGameScene.Park(game, collect.parkArea);
		Engine.Run(1);
		// Halfway through the park hold the progress image is expected near 0.5, and the player
		// has lost control of the truck.
		Assert.InRange(Object.FindObjectOfType<ParkInfo>().processImage.fillAmount, 0.4f, 0.6f);
		Assert.False(game.Rule.userCar.canControl);
		Assert.True(RunUntil(() => game.Level.nowMissionNode == clear, 10));
		Vector3 end = collect.endPosition1.transform.position;
		Assert.Equal(new Vector2(end.x, end.z), new Vector2(game.Truck.transform.position.x, game.Truck.transform.position.z));
		Assert.False(collect.targetGarbageCan.copyGarbage.activeSelf);
		Assert.Equal("CollectGarbage", game.Truck.GetComponent<GarbageAnimationControl>().animator.currentStateName);
		Assert.True(game.Rule.userCar.canControl);
		Assert.Same(clear.gameObject, game.Rule.nowtarget);

		GarbageStationManager station = clear.GetComponentInChildren<GarbageStationManager>();
		// The station's trigger is fed the truck's ParkCube collider directly, standing in for a
		// physics contact.
		station.SendMessage("OnTriggerEnter", game.Truck.transform.Find("ParkCube").GetComponent<Collider>());
		InGameScene.Park(game, clear.parkArea);
		Engine.Run(0.5f);
		Assert.Equal("UpFloor", game.Follow.name);
		Assert.True(RunUntil(() => game.Truck.transform.parent == station.lift.transform, 5));
		Assert.True(RunUntil(() => game.Rule.gameState == GameState.win, 30));
		Assert.True(game.Rule.hasWin);
		Assert.Contains("LevelComplete", MasterAudio.SoundsPlayed);
		Assert.Equal("ClearTankGarbage", game.Truck.GetComponent<GarbageAnimationControl>().animator.currentStateName);
		AssertNoError();
	}

	[Fact]
	public void PlayLoaderLevel()
	{
		// Filled in by the setup callback, so the checks below can read each excavator arm's
		// current value.
		JointItems.JointItem one = null, two = null;
		InGame game = InGameScene.Load(ModeInfo.ModeType.Level, g =>
		{
			Engine.RegisterPrefab("Level/Level1", InGameScene.LoaderLevel);
			// The loader has no reversing lamp; the landfill's two excavators each raise and lower an arm.
			((GameObject)Resources.Load("Bus/loader1")).GetComponent<CarMachineCtrl>().backRunLight = null;
			LandFillManage landFill = InGameScene.Environment(null).landFillmanageANimation;
			one = landFill.exvactorNpcOneSequence.gameObject.AddComponent<JointItems.JointItem>();
			two = landFill.exvactorNpcTwoSequence.gameObject.AddComponent<JointItems.JointItem>();
			// Each step list points at that excavator's own joint, so each arm's value follows
			// only its own sequence.
			foreach (var npc in new[] { (landFill.exvactorNpcOneSequence, one), (landFill.exvactorNpcTwoSequence, two) })
				npc.Item1.steps = new[] { 1, 0 }.Select(v => new JointItems.JointItemSequenceAction.Step { item = npc.Item2, targetValue = v }).ToList();
		});
		Assert.False(game.Loader.activeSelf);
		game.Rule.ChangeVihicle();
		Assert.True(game.Loader.activeSelf);
		Assert.False(game.Truck.activeSelf);
		Assert.Same(game.Loader, game.Rule.userCar.gameObject);
		// One frame of full reverse input and then release, which drives the loader with its
		// reversing lamp removed above.
		CnControls.CnInputManager.SetAxis("Vertical", -1);
		Engine.Frame();
		CnControls.CnInputManager.SetAxis("Vertical", 0);

		// The excavators take turns while the loader is in, also when it leaves and comes back
		// in the middle of a turn.
		LandFillManage land = game.Rule.enviormentControl.landFillmanageANimation;
		Collider cube = game.Loader.transform.Find("ParkCube").GetComponent<Collider>();
		land.SendMessage("OnTriggerEnter", cube);
		Engine.Run(2.5f);
		// After 2.5 seconds in the area the second excavator is already moving, so the exit below
		// falls in the middle of its turn.
		Assert.True(two.GetCurrentValue() > 0);
		land.SendMessage("OnTriggerExit", cube);
		Engine.Run(0.2f);
		land.SendMessage("OnTriggerEnter", cube);
		// The check runs before each frame advance, over 300 frames: the two arms must never be
		// raised together.
		for (int i = 0; i < 300; i++, Engine.Frame())
			Assert.False(one.GetCurrentValue() > 0 && two.GetCurrentValue() > 0);
		land.SendMessage("OnTriggerExit", cube);

		LoaderStopNode stop = game.Node<LoaderStopNode>();
		InGameScene.Park(game, stop.parkArea);
		Assert.True(RunUntil(() => game.Level.nowMissionNode == game.Node<LoaderCollectGarbageNode>(), 5));
		// The loader is expected to end at the stop node's end position along z, to two decimal
		// places.
		Assert.Equal(stop.endPosition1.transform.position.z, game.Loader.transform.position.z, 2);

		InGameScene.Park(game, game.Node<LoaderCollectGarbageNode>().parkArea);
		Engine.Run(2.5f);
		Assert.Equal("LoaderGetGarbage", game.Follow.name);
		Assert.True(RunUntil(() => game.Level.nowMissionNode == game.Node<LoaderClearGarbageNode>(), 10));
		Assert.True(game.Loader.GetComponent<GarbageAnimationControl>().copyGarbage.activeSelf);

		InGameScene.Park(game, game.Node<LoaderClearGarbageNode>().parkArea);
		Assert.True(RunUntil(() => game.Rule.enviormentControl.landFillmanageANimation.speciviewCamera.activeSelf, 10));
		Assert.True(RunUntil(() => game.Rule.gameState == GameState.win, 10));
		Assert.True(game.Loader.activeSelf == false && game.Rule.cameraTransform.gameObject.activeSelf);
		AssertNoError();
	}

	[Fact]
	public void LevelArrowWaitsForAMission()
	{
		// Only the mode is set and no scene is loaded, so the arrow depends only on the
		// TrashcanCreator built below.
		ModeInfo.GetSington().NowModeInfo = ModeInfo.ModeType.Level;
		MissionArrow arrow = Bind(new GameObject("MissionArrow").AddComponent<MissionArrow>());
		Engine.Frame();
		Assert.False(arrow.arrow.activeSelf);
		TrashcanCreator level = new GameObject("Level").AddComponent<TrashcanCreator>();
		MissionNode node = InGameScene.Child("Node", level.transform).AddComponent<MissionNode>();
		// Until LevelInit runs on a level with a MissionNode child the arrow stays hidden;
		// afterwards it points at that node.
		level.LevelInit();
		Engine.Frame();
		Assert.True(arrow.arrow.activeSelf);
		Assert.Same(node.gameObject, arrow.missionTarget);
		AssertNoError();
	}

	// The level is completed with the given time left, as its success node reports it.
	static InGame Win(float timeLeft)
	{
		InGame game = InGameScene.Load(ModeInfo.ModeType.Level);
		// The time left has to be set before the notification; the callers expect a time bonus of
		// twice this value. Posting MissionComplete from the success node stops Time.timeScale at
		// once.
		game.Rule.time = timeLeft;
		NotificationCenter.DefaultCenter.PostNotification(game.Node<SuccessNode>(), "MissionComplete");
		Assert.Equal(0, Time.timeScale);
		Engine.Run(2.1f);
		return game;
	}

	[Fact]
	public void WinLevelWithNewStarsAndDoubleReward()
	{
		InGame game = Win(70);
		Assert.Equal(2, Main.Sington().GetNowLevelData(1).nowStars);
		Assert.True(Main.Sington().GetNowLevelData(2).isunlcok);
		Assert.True(game.Ui.win.activeSelf);
		Assert.Equal(new[] { false, true, true }, new[] { game.Ui.garageButton, game.Ui.nextLevelButton, game.Ui.restartButton }.Select(b => b.activeSelf));
		Assert.True(game.Ui.winDoubleRewardPanel.activeSelf);
		// With 70 seconds left and a new second star, the first panel reads star 100 plus time 140
		// for 240, and the doubled one swaps the star bonus for 1500: 1500 + 140 = 1640.
		Assert.Equal(new[] { "100", "140", "240", "1500", "1640" }, new[] { game.Ui.starBonueD1.text, game.Ui.timeBonusD1.text,
			game.Ui.totalBonusD1.text, game.Ui.starBonueD2.text, game.Ui.totalBonusD2.text });
		Assert.Equal(5000, Main.Sington().GetUserData().money);
		Assert.False(UITweenShown("winOverButton"));
		Engine.Run(3);
		Assert.True(UITweenShown("winOverButton"));

		game.Rule.GetDoubleRewardClicked();
		// Taking the double reward adds only the 1500 star bonus to the 5000 start, though the
		// total shown is 1640.
		Assert.Equal(5000 + 1500, Main.Sington().GetUserData().money);
		Assert.True(game.Ui.winOneRewardPanel.activeSelf);
		Assert.False(game.Ui.watchAdInOneReward.activeSelf);
		Assert.Equal("1640", game.Ui.totalBonus.text);
		AssertNoError();
	}

	[Fact]
	public void WinReplayWithoutNewStarPaysNothing()
	{
		// Three stars are already earned, so winning with 95 seconds left brings no new star: star
		// bonus 0, total 190 from time alone, and only the single-reward panel shows.
		Main.Sington().GetNowLevelData(1).nowStars = 3;
		InGame game = Win(95);
		Assert.True(game.Ui.winOneRewardPanel.activeSelf);
		Assert.False(game.Ui.winDoubleRewardPanel.activeSelf);
		Assert.Equal(5000, Main.Sington().GetUserData().money);
		Assert.Equal(new[] { "0", "190" }, new[] { game.Ui.starBonue.text, game.Ui.totalBonus.text });
		Assert.False(UITweenShown("winOverButton"));
		Engine.Run(3);
		Assert.True(UITweenShown("winOverButton"));
		AssertNoError();
	}

	[Fact]
	public void WinLastLevel()
	{
		// The prefab for the last level is registered before Win loads it; at 70 seconds it gets
		// two stars, one reward pays twice the level's money value, and the ad option stays
		// visible.
		Main.Sington().GetUserData().nowlevel = 40;
		Engine.RegisterPrefab("Level/Level40", InGameScene.Level1);
		InGame game = Win(70);
		GDELevelData level = Main.Sington().GetNowLevelData(40);
		Assert.Equal(2, level.nowStars);
		game.Rule.GetOneRewardClicked();
		Assert.Equal(5000 + 2 * level.money, Main.Sington().GetUserData().money);
		Assert.True(game.Ui.watchAdInOneReward.activeSelf);
		AssertNoError();
	}

	/// <summary>
	/// Find returns only active objects, so a tween whose object is inactive counts as not shown.
	/// </summary>
	static bool UITweenShown(string name) => GameObject.Find(name) != null && GameObject.Find(name).GetComponent<UITween>().isShown;

	[Fact]
	public void LoseLevelWhenTimeRunsOut()
	{
		InGame game = InGameScene.Load(ModeInfo.ModeType.Level);
		// At 91 seconds, 1.1 seconds of play is expected to show BestStar1 but not BestStar2; then
		// 2 seconds left runs out within 2.1.
		game.Rule.time = 91;
		Assert.False(UITweenShown("BestStar1"));
		Engine.Run(1.1f);
		Assert.True(UITweenShown("BestStar1"));
		Assert.False(UITweenShown("BestStar2"));
		game.Rule.time = 2;
		Engine.Run(2.1f);
		Assert.True(game.Rule.isFail);
		Assert.Equal("Time Out!", game.Ui.infoText.text);
		Assert.Contains("TimeOut", MasterAudio.SoundsPlayed);
		// The fail panel comes one second after the timeout message, and the game is then stopped
		// with Time.timeScale 0.
		Assert.False(game.Ui.fail.activeSelf);
		Engine.Run(1);
		Assert.True(game.Ui.fail.activeSelf);
		Assert.Equal(GameState.fail, game.Rule.gameState);
		Assert.Equal(0, Time.timeScale);
		Assert.True(UITweenShown("BestStar3"));
		AssertNoError();
	}

	[Fact]
	public void CarDead2FailsTheLevel()
	{
		InGame game = InGameScene.Load(ModeInfo.ModeType.Level);
		game.Rule.CarDead2();
		// CarDead2 ends the level at once and zeroes the time; the fail panel follows within 1.1
		// seconds.
		Assert.Equal("Game Over!", game.Ui.deathInfoTexts[0].text);
		Assert.Equal(0, game.Rule.time);
		Engine.Run(1.1f);
		Assert.True(game.Ui.fail.activeSelf);
		Assert.True(UITweenShown("Fail"));
		AssertNoError();
	}

	[Fact]
	public void PauseAndResume()
	{
		InGame game = InGameScene.Load(ModeInfo.ModeType.Level);
		// Counted before pausing, since opening the pause menu is expected to show one
		// interstitial.
		int ads = SDKManager.Instance().InterstitialsShown;
		game.Ui.OnPauseButtonClick();
		Assert.Equal(GameState.pause, game.Rule.gameState);
		Assert.False(CnControls.DpadInputHelper.InputEnabled);
		Assert.True(game.Ui.pause.activeSelf);
		Assert.True(UITweenShown("Pause"));
		Assert.Equal(ads + 1, SDKManager.Instance().InterstitialsShown);
		float time = game.Rule.time;
		Engine.Run(1);
		Assert.Equal(time, game.Rule.time);

		game.Rule.HidePause();
		Assert.True(CnControls.DpadInputHelper.InputEnabled);
		Engine.Run(1.1f);
		Assert.False(game.Ui.pause.activeSelf);
		Assert.True(game.Rule.time < time);
		game.Rule.ChangeMusic();
		// ChangeMusic moves the playlist from its first clip to index 1.
		Assert.Equal(1, MasterAudio.OnlyPlaylistController.ClipIndex);
		AssertNoError();
	}

	[Fact]
	public void LeaveTheLevelThroughTheLoadingScreen()
	{
		Engine.RegisterScene("Loading", () => new GameObject("Loading").AddComponent<Loading>().carTrasnform = new GameObject("Truck").AddComponent<RectTransform>());
		// Each row holds a way to leave the pause menu, the scene expected after Loading and the
		// level number afterwards. The rows run in order and share the user data, so OnNextLevel
		// raises 1 to 2 and OnNextLevePlay 2 to 3.
		var leaves = new (System.Action<CarParkGameRule> leave, string scene, int nowlevel)[]
		{
			(r => r.OnMenu(), "Cover", 1), (r => r.OnLevelSelect(), "LevelSelect", 1), (r => r.OnReset(), "ingame", 1),
			(r => r.OnGarage(), "Garage", 1), (r => r.OnNextLevel(), "Garage", 2), (r => r.OnNextLevePlay(), "ingame", 3),
		};
		foreach (var step in leaves)
		{
			// The prefab name follows the current level number, so later rows still find a level
			// to load.
			InGame game = InGameScene.Load(ModeInfo.ModeType.Level, g => Engine.RegisterPrefab("Level/Level" + Main.Sington().GetUserData().nowlevel, InGameScene.Level1));
			game.Rule.ShowPause();
			// Cleared after the level is loaded, so only the two scenes of the exit are recorded.
			Engine.LoadedScenes.Clear();
			step.leave(game.Rule);
			Assert.True(RunUntil(() => Engine.LoadedScenes.Count == 2, 10), step.scene);
			Assert.Equal(new[] { "Loading", step.scene }, Engine.LoadedScenes);
			Assert.Equal(step.nowlevel, Main.Sington().GetUserData().nowlevel);
		}
		AssertNoError();
	}
}
