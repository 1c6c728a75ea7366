using UnityEngine;
using Xunit;

// The rules the jobs rest on, played in the example's scenes. On the main page the day-mission box
// opens at start: Get is at (330 173), Exit at (630 173); the shop's first row buys at (693 552).
public class RulesTests
{
	// A spend that would go below zero is refused whole: gold for coins, coins, an item the room uses.
	[Fact]
	public void SpendingNeverGoesBelowZero()
	{
		Play.Scene("room");
		Play.data.AddGold(10);
		Assert.False(Play.data.BuyCoins(0, 20, 5000));
		Assert.False(Play.data.AddCoins(-500));
		Assert.False(ActorScript.identity().XChange());
		Assert.Equal(10, Play.data.gold);
		Assert.Equal(0, Play.data.coins);
		Assert.Equal(0, Play.data.GetItem(1));
	}

	// 200000 coins buy the 20 upgrades of the [star-1, exp] table (192500), then the button is gone.
	[Fact]
	public void UpgradesFollowThePriceTableUpToFiveStarsAndTheSavedDataComesBack()
	{
		Play.Scene("main", "click 630 173", "call ScrollCamera pageIndex UpGrade", "call ScrollCamera show True");
		Play.data.AddCoins(200000);
		Play.Do("click 693 565");
		Assert.Equal(199500, Play.data.coins);
		for (int i = 0; i < 24; i++)
		{
			Play.Do("click 693 565");
		}
		Assert.Equal(7500, Play.data.coins);
		Assert.False(Play.data.UpSkill(0));
		Assert.True(Play.Drawn("提升每次使用磁石的持续时间至 30 秒"));
		Play.Do("load main");
		Assert.Equal(7500, Play.data.coins);
		Assert.Equal(5, Play.data.GetSkill(0).star);
		Assert.Equal(0, Play.data.GetSkill(0).exp);
		Assert.NotNull(Play.data.GetActor(ActorInforBox.ActorValue[0, 0]));
		Assert.Null(Play.data.GetActor(ActorInforBox.ActorValue[1, 0]));
	}

	// Gold spent on energy (20) and on an item (5) both count in achievement 4.
	[Fact]
	public void AchievementsShareTheirCountersAndStopAtTheTarget()
	{
		Play.Scene("main", "click 630 173", "call Main ShowShopBoxWith Coin");
		Play.data.AddGold(25);
		Play.Do("click 693 552", "call ScrollCamera pageIndex Item", "click 693 416", "load achievements");
		Assert.True(Play.Drawn("完成度: 25/50 (50%)"));
		AchievController _achiev = Play.Find<AchievController>("AchievController");
		_achiev.UpDateAchievData(4, 30);
		_achiev.UpDateAchievData(0, 12);
		Play.Do("wait 0.02");
		Assert.True(Play.Drawn("完成度: 50/50 (100%)"));
		Assert.True(Play.Drawn("完成度: 10/10 (100%)"));
		Assert.True(Play.Drawn("完成度: 12/1000 (1.2%)"));
		Play.Do("click 693 552");
		Assert.Equal(1, Play.data.gold);
		Assert.False(_achiev.FinishAchiev(0));
		_achiev.GetAchievData(1);
		Assert.False(_achiev.finish || _achiev.geted);
		_achiev.GetAchievData(24);
		Assert.Equal(1, _achiev.time);
		Assert.False(_achiev.GetAchievData(27));
	}

	// The room's start runs Init.
	[Fact]
	public void GameRulesKeepSpeedCostsMetresCoinsTimeScaleAndBossKillsInBounds()
	{
		GameData.RePlayTime = 2;
		Play.Scene("room");
		Assert.Equal(10, GameData.GetReplayGold());
		GameData.SetMetre(100000);
		Assert.Equal(999999f, GameData.Metre);
		GameData.AddCoin(999990);
		GameData.AddCoin(20);
		Assert.Equal(999999, GameData.Coins);
		for (int i = 0; i < 12; i++)
		{
			GameData.AddSpeedWith30Sec();
		}
		Assert.Equal(25f, GameData.GameSpeed);
		GameData.AddSpeed(true);
		GameData.SetGameSpeed(18);
		Assert.True(GameData.IsSpeedUp());
		Assert.Equal(2f, GameData.GetSpeedOfFrame());
		GameData.AddSpeed(false);
		Assert.Equal(20f, GameData.GameSpeed);
		GameData.AddSpeed(false);
		Assert.Equal(15f, GameData.GameSpeed);
		GameData.SmoothSpeed(true);
		Assert.Equal(10f, GameData.GameSpeed);
		GameData.SetGameSpeed(18);
		Assert.Equal(18f, GameData.GameSpeed);
		GameData.RePlay(true);
		Assert.Equal(20, GameData.GetReplayGold());
		GameData.RePlay(false);
		Assert.Equal(10, GameData.GetReplayGold());
		GameData.SaveTimeScale(0.5f);
		Assert.Equal(0.5f, Time.timeScale);
		GameData.SetTimeScale(0);
		Assert.Equal(0f, Time.timeScale);
		GameData.SetDefTimeScale();
		Assert.Equal(0.5f, Time.timeScale);
		for (int i = 0; i < 3; i++)
		{
			GameData.KillBoss();
		}
		Assert.True(GameData.KilledAllBoss());
		GameData.KillBoss();
		Assert.False(GameData.KilledAllBoss());
	}

	// Nothing in the game finishes today's mission: the test marks it finished.
	[Fact]
	public void DayMissionGetIsOnlyEnabledWhenFinishedAndNotClaimed()
	{
		Play.Scene("main", "click 330 173");
		DayMissionBox _day = Play.Find<DayMissionBox>("DayMission");
		Assert.False(_day.btnGet.isEnable || _day.finishIcon.enabled || _day.show);
		Play.Do("click 630 173");
		Assert.False(_day.isShow);
		Play.data.GetDayMission(0).finish = 1;
		Play.Do("call DayMission Show", "click 630 173");
		Assert.True(_day.isShow && _day.btnGet.isEnable && _day.finishIcon.enabled);
		int _held = Play.Holds(Play.data, _day._dayGiftBox.giftType);
		Play.Do("click 330 173", "wait 3.5", "click 630 173");
		Assert.True(_day.isShow);
		Assert.Equal(_held + _day._dayGiftBox.count, Play.Holds(Play.data, _day._dayGiftBox.giftType));
		Assert.False(Play.data.GetMissionGift(0));
		Play.Do("wait 0.5", "click 630 173", "call DayMission Show");
		Assert.False(_day.btnGet.isEnable);
		Play.Do("click 630 173");
		Assert.False(_day.isShow);
		Play.Do("call DayMission monthGiftList 10,1>x", "call DayMission Show");
		Assert.False(_day.isShow || _day.child.gameObject.active);
	}

	[Fact]
	public void GoldIsAddedOnlyWhenThePaymentIsPaid()
	{
		Play.Scene("main", "click 630 173", "call Main ShowShopBoxWith Gold");
		try
		{
			Play.Do("click 693 552");
			CMGAMEPLAUIN.testAnswer = "CANCEL";
			Play.Do("click 693 552");
			Assert.Contains("FAILED", Host.log);
			Assert.Contains("CANCEL", Host.log);
			Assert.Equal(0, Play.data.gold);
			// The first pack counts double.
			CMGAMEPLAUIN.testAnswer = "PAID";
			Play.Do("click 693 552", "click 693 552");
			Assert.Equal(60, Host.prefs["Gold"]);
		}
		finally
		{
			CMGAMEPLAUIN.testAnswer = "FAILED";
		}
	}

	// The carousel's Next button (900 320): each press that does not count leaves the first hero.
	[Fact]
	public void AButtonCountsOnlyAPressReleasedInsideWhileEnabledAndActive()
	{
		Play.Scene("main", "click 630 173", "drag 900 320 500 320", "drag 500 320 900 320");
		ActorListScript _list = Play.Find<ActorListScript>("ActorList");
		GuiButton _next = _list.btnNext;
		Main_TouchController _main = Main_TouchController.identity();
		_main.LockBtn(true, true);
		Play.Do("click 900 320");
		Assert.Equal(0.25f, _next.guiTexture.color.r);
		// Pressed while enabled, locked while held, released once unlocked.
		_main.LockBtn(false, true);
		Host.SetMouse(900, 320, true);
		Host.Frame();
		_main.LockBtn(true, true);
		Host.Frame();
		_main.LockBtn(false, true);
		Host.SetMouse(900, 320, false);
		Host.Frame();
		_next.enabled = false;
		Play.Do("click 900 320");
		_next.enabled = true;
		_next.gameObject.active = false;
		Play.Do("click 900 320");
		Assert.Equal(0, _list.index);
		_next.gameObject.active = true;
		Play.Do("click 900 320");
		Assert.Equal(1, _list.index);
		// The rect is taken at the press, so it follows a new screen.
		Play.Do("screen 640 960", "click 600 480");
		Assert.Equal(2, _list.index);
	}

	// The helper (z 10, lane 1) runs at 45 a second into Obstacle1 (z 65) and Obstacle2 (z 400).
	[Fact]
	public void HelperChangesLaneAfterTenCoinsAndKeepsObstaclesWithoutRemoveCollObjAndWaitsWhilePaused()
	{
		Play.Scene("room", "call Arrow FinishTutorial");
		ActorPointScript _helper = Play.Find<ActorPointScript>("Helper");
		// Without removeCollObj an obstacle only loses its colliders and no hit is used.
		_helper.removeCollObj = false;
		Play.Do("call Helper Play");
		int _most = 0;
		for (int i = 0; i < 75; i++)
		{
			Play.Do("wait 0.02");
			_most = System.Math.Max(_most, _helper.countOfCoin);
			Assert.True(_helper.totalCoin >= 10 || _helper.pathIndex == 1);
		}
		Assert.True(_helper.totalCoin > 10 && _most < 10);
		Assert.NotNull(Play.Find("Obstacle1"));
		Assert.Null(Play.Find<BoxCollider>("Body"));
		Assert.Equal(2, _helper.COUNT_OF_HIT);
		// Paused, it waits.
		Play.Do("click 870 600");
		float _z = _helper.transform.position.z;
		Play.Do("wait 1");
		Assert.Equal(_z, _helper.transform.position.z);
	}
}
