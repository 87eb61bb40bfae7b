/*
 * Loads free-run mode and drives it by the stub engine's clock. It checks the free-mode level and
 * the running timer, then triggers reward guides and follows each +100 from the flying coin to the
 * balance, and ends on the result panel. The balance rises only some time after each trigger, so
 * every money check follows a run of simulated seconds.
 */
using DarkTonic.MasterAudio;
using Stubs;
using UnityEngine;
using Xunit;

public class InGameFreeModeTests : GameTest
{
	[Fact]
	public void FreeModeCashPickupsAndResult()
	{
		InGame game = InGameScene.Load(ModeInfo.ModeType.Free);
		Assert.Equal("FreeMode(Clone)", game.Level.name);
		Assert.True(game.Truck.activeInHierarchy);
		Assert.Null(GameObject.Find("NotInFreeMode"));
		Assert.NotNull(GameObject.Find("NotInLevelMode"));
		Assert.StartsWith("In Free Run Mode", game.Ui.startInfoText.text);
		float time = game.Rule.time;
		Engine.Run(1);
		Assert.True(game.Rule.time > time);

		game.Rule.FreeModeEnterGuider();
		Engine.Run(1.1f);
		Assert.Equal("+100", game.Ui.rewardText.text);
		Assert.Equal("1", game.Ui.guideText.text);
		Assert.Contains("Buy", MasterAudio.SoundsPlayed);
		Assert.NotNull(GameObject.Find("targetText(Clone)"));
		Assert.Equal(5000, Main.Sington().GetUserData().money);
		// The 5000 at 1.1 seconds and 5100 at 3.2 seconds show the reward is paid between those
		// points, by which time the targetText coin has also been removed.
		Engine.Run(2.1f);
		Assert.Equal(5100, Main.Sington().GetUserData().money);
		Assert.Null(GameObject.Find("targetText(Clone)"));

		game.Rule.MissionEnterGuider();
		Engine.Run(3.2f);
		Assert.Equal(5200, Main.Sington().GetUserData().money);
		Assert.Equal(1, game.Rule.eatGuide);

		// Two rewards half a second apart: each flying coin lands and goes.
		game.Rule.MissionEnterGuider();
		Engine.Run(0.5f);
		game.Rule.MissionEnterGuider();
		Engine.Run(3.2f);
		Assert.Equal(5400, Main.Sington().GetUserData().money);
		Assert.Null(GameObject.Find("targetText(Clone)"));

		game.Rule.OpenResultPanel();
		Assert.True(game.Ui.result.activeSelf);
		Assert.Equal(new[] { "1", "X100", "100" }, new[] { game.Ui.guideNumTex.text, game.Ui.guidePrice.text, game.Ui.freeTotalBonus.text });
		Assert.Contains("LevelComplete", MasterAudio.SoundsPlayed);
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Error:") && l.Contains("Exception"));
	}
}
