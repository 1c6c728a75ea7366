using System.Linq;
using UnityEngine;
using Xunit;

// The game room's jobs, played in the example's "room" scene. The tutorial
// stops the run at z 60 unless the Arrow's FinishTutorial is called first.
public class RoomSceneTests
{
	// Pause (870 600), XChange (840 67), the XChange box's close (682 432), the flyer buy (585 67).
	[Fact]
	public void SwipeMovesALanePauseResumesAfterTheCountdownAndMissingItemsGoToABoxOrPayment()
	{
		Play.Scene("room", "call Arrow FinishTutorial", "drag 500 300 300 300", "wait 0.5");
		Transform _player = Play.Find("Player").transform;
		Room_TouchController _room = Play.Find<Room_TouchController>("1TouchController");
		Assert.Equal(-3f, _player.position.x);
		Play.Do("click 870 600", "wait 1");
		float _z = _player.position.z;
		Assert.True(_room._room2DLayer.pauseGameBox.IsEnable());
		Play.Do("click 870 600", "wait 2.9");
		Assert.False(_room._room2DLayer.pauseGameBox.IsEnable());
		Assert.True(_room.timerAnimation.isPlaying);
		Assert.Equal(_z, _player.position.z);
		Play.Do("wait 0.2");
		Assert.True(_player.position.z > _z);
		Play.Do("click 840 67");
		Assert.True(GameData.Pause);
		Assert.True(_room._room2DLayer.xchangeBox.IsEnable());
		Play.Do("click 682 432", "wait 3.1", "call 1TouchController ShowFlyerButton true", "click 585 67");
		Assert.True(Play.Logged("Payment order 016 (Flyer 1.00): FAILED"));
		Assert.False(GameData.Pause);
		Assert.Equal(0, Play.data.GetItem(9));
		Play.Do("call 1TouchController OrderCallBack Fly,2");
		Assert.Equal(2, Play.data.GetItem(9));
		Assert.Equal("2", Play.Find<GUIText>("Flyer").text);
	}

	[Fact]
	public void HelperLaysCoinsClearsObstaclesAndTakesTheNextMapBoxUntilItsHitsAreUsed()
	{
		Play.Scene("room", "call Arrow FinishTutorial", "call Helper Play", "wait 1.3");
		ActorPointScript _helper = Play.Find<ActorPointScript>("Helper");
		Assert.Null(Play.Find("Obstacle1"));
		Assert.True(_helper.totalCoin > 0);
		Assert.True(GameData.Coins > 0);
		Play.Do("wait 6.5");
		Assert.True(_helper.transform.position.z > 300);
		Assert.NotNull(Play.Find("Obstacle2"));
		Play.Do("wait 1.5");
		Assert.Null(Play.Find("Obstacle2"));
		Assert.Null(Play.Find("Helper"));
	}

	// The steps' triggers are 4 s apart: a swipe ends each step.
	[Fact]
	public void TutorialArrowsTurnPerStepTheLastStepIsSavedAndReplayResetsIt()
	{
		Play.Scene("room", "wait 4.6");
		ArrowScript _arrow = Play.Find<ArrowScript>("Arrow");
		Assert.True(Play.Find<ActorScript>("Player").isTutorialStop);
		Assert.Equal(372f, _arrow.textures[1].transform.localScale.y);
		Play.Do("drag 480 200 480 400", "wait 4.6");
		Assert.Equal(-372f, _arrow.textures[1].transform.localScale.y);
		Play.Do("drag 480 400 480 200", "wait 4.6");
		Assert.Equal(372f, _arrow.textures[0].transform.localScale.x);
		Play.Do("drag 500 300 300 300", "wait 4.6");
		Assert.Equal(-372f, _arrow.textures[0].transform.localScale.x);
		Play.Do("drag 300 300 500 300", "wait 3.2");
		Assert.Equal(0, PlayerPrefs.GetInt("Tutorial", 0));
		Play.Do("drag 480 200 480 400");
		Assert.Equal(1, PlayerPrefs.GetInt("Tutorial", 0));
		Play.Do("call Arrow RePlayTutorial", "load room", "wait 4.6");
		Assert.True(Play.Find<ActorScript>("Player").isTutorialStop);
	}

	[Fact]
	public void MessagePopUpShowsHeroBossAndTutorialVariantsAndHidesAfterTheEnd()
	{
		Play.Scene("room", "call HeadIcon Test_Show_Define");
		HeadIconTeachScript _teach = Play.Find<HeadIconTeachScript>("HeadIcon");
		Assert.Equal(0.5f, _teach.transform.localPosition.x);
		Assert.Equal("Message0", _teach.messageText.texture.name);
		Assert.True(_teach.headText.gameObject.active);
		Assert.False(_teach.bossText.gameObject.active);
		Play.Do("wait 2");
		Assert.Equal(-1f, _teach.transform.localPosition.x);
		Play.Do("call HeadIcon Test_Show_Boss");
		Assert.False(_teach.headText.gameObject.active);
		Assert.Equal("BossMsg0", _teach.bossMsg.texture.name);
		Assert.Equal("Red0", _teach.redText.texture.name);
		Assert.True(_teach.tutoralBox.gameObject.active);
		Play.Do("wait 2", "call HeadIcon Test_Show_Boss2");
		Assert.Equal("BossTalk0", _teach.bossMsg.texture.name);
		Assert.False(_teach.tutoralBox.gameObject.active);
		Play.Do("call HeadIcon Test_Show_Define");
		Assert.True(_teach.headText.gameObject.active);
		Assert.False(_teach.bossText.gameObject.active);
	}

	// The player runs into the note (z 30) at about 1.95 s. Effects sit in 640x960 layout units, the
	// screen is 960 wide: the note starts 20 right of the player's screen x, the score note 110.
	[Fact]
	public void NotePickupFliesANoteFromThePlayerToTheBarAndRaisesTheScoreNote()
	{
		Play.Scene("room", "wait 1.96");
		Transform _note = Play.Find("SoundNote(Clone)").transform;
		Transform _score = Play.Find("ScoreNote(Clone)").transform;
		float _x = Play.Find<Camera>("RoomCamera").WorldToScreenPoint(Play.Find("Player").transform.position).x * 2 / 3;
		Assert.InRange(_note.localPosition.x, _x, _x + 20);
		Assert.Equal(_x + 110, _score.localPosition.x, 1);
		Vector3 _bar = Play.Find("Bar").transform.position;
		Vector3 _start = _note.position;
		Vector3 _rise = _score.position;
		Play.Do("wait 0.9");
		Assert.True(Vector3.Distance(_note.position, _bar) < Vector3.Distance(_start, _bar) / 5);
		Assert.Equal(_rise.x, _score.position.x);
		Assert.True(_score.position.y > _rise.y);
		Play.Do("wait 0.2");
		Assert.Null(Play.Find("SoundNote(Clone)"));
	}

	// QingTing runs lane 2 through the row of 5 coins (z 100-120) the player in lane 1 never reaches.
	[Fact]
	public void SceneHelpersLoopScrollPickASignSendUpForwardPickupsSwapTexturesAndShowTheTilt()
	{
		Play.Scene("room", "call Sender SendMsg", "call Arrow FinishTutorial", "call QingTing Play", "wait 3");
		Assert.Equal(WrapMode.Loop, Play.Find<Animation>("Player")["Run"].wrapMode);
		Assert.True(Play.Find<Renderer>("Road").material.GetTextureOffset("_MainTex").x > 0.2f);
		Assert.Single(System.Array.FindAll(Play.Find<InternationalScript>("Signs").objs, _o => _o.active));
		Assert.True(Host.log.IndexOf("Sender") < Host.log.IndexOf("Relay"));
		Assert.Equal(5, GameData.Coins);
		Play.Do("call HeadMesh SetMeshTextureWithId 1", "call HeadMesh HoldHeadIcon true");
		Material _mesh = Play.Find<Renderer>("HeadMesh").material;
		Assert.Equal("HeadAlpha1", _mesh.GetTexture("_AlphaTex").name);
		Assert.Equal(0.1f, _mesh.color.r);
		Play.Do("call Test set_enabled true", "tilt 0.5");
		Assert.True(Play.Drawn("0.5"));
	}

	// GameData's statics outlive a room: the room's start resets them. After the note (z 30) the
	// player swipes into lane 2, runs through its row of 5 coins (z 40-60), then into Obstacle1 (z 65).
	// Alone, the room has no shop for an upgrade short of coins: the round's views stay.
	[Fact]
	public void TheRoomResetsGameDataCountsScoreCoinsAndMetresAtTheStartSpeedAndAnObstacleEndsTheRound()
	{
		GameData.Score = 99;
		GameData.Coins = 99;
		GameData.GameSpeed = 30;
		GameData.Pause = true;
		Play.Scene("room", "call Arrow FinishTutorial", "wait 2.2", "drag 300 300 500 300", "wait 6");
		Assert.Equal(10.0, GameData.Score);
		Assert.Equal(5, GameData.Coins);
		Assert.Equal("5", Play.Find<GUIText>("Coins").text);
		Assert.Equal(GameData.Times * 10, GameData.Metre, 3);
		Assert.Equal(15 * GameData.Times, Play.Find("Player").transform.position.z, 1);
		Assert.True(GameData.GameOver);
		Assert.Equal(5, Host.prefs["Coins"]);
		Assert.Equal(10, Host.prefs["Best"]);
		Assert.True(Play.Drawn("Quest0") && Play.Drawn("UpgradeViewBox"));
		Play.Do("click 693 325", "wait 0.1");
		Assert.False(Play.Logged("Error"));
		Assert.True(Play.Drawn("UpgradeViewBox"));
	}

	// Boosted (speed 30) the player reaches Obstacle1 (z 65) at about 2.1 s.
	[Fact]
	public void ABoostedPlayerSmashesAnObstacleAndDropsToTheLowerSpeed()
	{
		Play.Scene("room", "call Arrow FinishTutorial", "call GameData AddSpeed true", "wait 2.5");
		Assert.False(GameData.GameOver);
		Assert.Equal(20f, GameData.GameSpeed);
		Assert.Null(Play.Find<BoxCollider>("Body"));
		Assert.True(Play.Find("Player").transform.position.z > 66);
	}

	// Obstacle1 (z 65) made a head-high one: a roll at z 61 lasts past it.
	[Fact]
	public void ARollPassesACollidHeadObstacle()
	{
		Play.Scene("room", "call Arrow FinishTutorial", "call Body set_tag CollidHead", "wait 4", "key S", "wait 1");
		Assert.False(GameData.GameOver);
		Assert.True(Play.Find("Player").transform.position.z > 66);
	}

	// The helper clears both obstacles. The player enters map box 2 at z 300 (20 s), whose coin row
	// lies in lane 2 at z 340-360; the magnet button (840 160) works 20 s.
	[Fact]
	public void TheMagnetTakesCoinsOfTheMapBoxEnteredAndEach30SecondsTheSpeedRises()
	{
		Play.Scene("room", "call Arrow FinishTutorial", "call Helper Play", "wait 10");
		Play.data.AddItem(8, 1);
		Play.Do("click 840 160", "wait 15");
		Assert.Empty(Play.Find("Map2Coins").transform.Cast<Transform>());
		Assert.Equal(15f, GameData.GameSpeed);
		Play.Do("wait 5.2");
		Assert.Equal(16f, GameData.GameSpeed);
	}
}
