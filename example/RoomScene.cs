// The game room, started directly or added on top of the load page.
// The track runs along z: lanes at x -3, 0 and 3, the player starting at the origin. Map box 1 spans
// z 0-300, map box 2 z 300-600 (entered through its "Start" trigger). Obstacle1 (z 65) follows the
// tutorial's jump step, Obstacle2 sits at z 400. The runners and obstacles loop a clip through
// LoopAnimation, so `show` prints where they are.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static void BuildRoom()
	{
		Common();
		ScreenFitting();
		Go("GameData").AddComponent<GameData>();

		Map _map = RoomMap("Map", 0);
		Map _map2 = RoomMap("Map2", 300);
		RoomTrigger("Start", Go("Box", _map2.transform).transform, 0, 300, 9);
		RoomObstacle("Obstacle1", 65);
		RoomObstacle("Obstacle2", 400);
		// Pickups: a note in the player's lane, a row of coins in lane 2 of each map box (for the magnet
		// and QingTing).
		RoomTrigger("Note", null, 0, 30, 1).tag = "MusicNote";
		RoomCoinRow(_map, 40);
		RoomCoinRow(_map2, 340);
		// The tutorial steps, 4 s apart at the start speed.
		string[] _steps = { "Up", "Down", "Left", "Right", "EndTutorial" };
		Transform _tutorial = Go("Tutorial").transform;
		for (int i = 0; i < _steps.Length; i++)
		{
			RoomTrigger(_steps[i], _tutorial, 0, 60 * (i + 1) - (i == 4 ? 20 : 0), 9).tag = "Tutorial";
		}

		// The player, with the camera behind it: it films the run, so it is the one fitted to the screen.
		GameObject _player = Go("Player");
		ActorScript _actor = _player.AddComponent<ActorScript>();
		_actor.character = _player.AddComponent<CharacterController>();
		_actor.objectLayer = _map.objectLayer;
		RoomLoop(_player, "Run");
		Camera _camera = Add<Camera>("RoomCamera", _player.transform);
		_camera.transform.localPosition = new Vector3(0, 3, -6);
		_camera.transform.localRotation = Quaternion.Euler(20, 0, 0);
		_camera.gameObject.AddComponent<adjustViewPort2>();

		// Score bar: the round's coins, then the XChange, magnet and flyer items.
		ScoreDisplay _score = _actor.scoreDisplay = Go("ScoreDisplay").AddComponent<ScoreDisplay>();
		_score.coins = Number("Coins", _score.transform, 0.2f, 0.95f, 0.1f, 0.05f);
		_score.xchange = Number("XChange", _score.transform, 0.4f, 0.95f, 0.1f, 0.05f);
		_score.magnet = Number("Magnet", _score.transform, 0.6f, 0.95f, 0.1f, 0.05f);
		_score.flyer = Number("Flyer", _score.transform, 0.8f, 0.95f, 0.1f, 0.05f);
		Transform _yellow = Go("YellowBar").transform;
		GUITexture _bar = Picture("Bar", _yellow, 0.05f, 0.5f, 0.06f, 0.6f);

		// The touch controller; its Start places Change, Magnet and Side in "Buttons" (640x960 units).
		Room_TouchController _room = Go("1TouchController").AddComponent<Room_TouchController>();
		_room.yellowBar = _yellow;
		_room.btnTransform = Root("Buttons");
		_room.btnChange = Button("Change", _room.btnTransform, 0, 0, 100, 100);
		_room.btnMagnet = Button("MagnetButton", _room.btnTransform, 0, 0, 100, 100);
		_room.btnMagnet.gameObject.AddComponent<Animation>().clip = new AnimationClip("Shake", 0.5f);
		_room.btnPoint = Button("Side", _room.btnTransform, 0, 0, 100, 100);
		Transform _hud = Root("Hud");
		_room.btnPause = Button("Pause", _hud, 580, 900, 80, 80);
		_room.btnPause.textures = new Texture[] { _room.btnPause.guiTexture.texture, Blank("Resume") };
		_room.btnFlyer = Button("FlyerButton", _hud, 250, 100, 100, 100);
		_room.btnBuyFlyer = Button("BuyFlyer", _hud, 390, 100, 100, 100);
		_room.timerAnimation = Go("CountDown").AddComponent<Animation>();
		_room.timerAnimation.clip = new AnimationClip("CountDown", 3f);
		Room2DLayer _layer = _room._room2DLayer = Go("Room2DLayer").AddComponent<Room2DLayer>();
		_layer.xchangeBox = RoomBox("XChangeBox", _layer.transform);
		_layer.pauseGameBox = RoomBox("PauseBox", _layer.transform);
		_layer.magnetBox = RoomBox("MagnetBox", _layer.transform);
		// The end of round, opened by a game over with the run's missions.
		_actor.missionController = _player.AddComponent<MissionController>();
		_actor.endGameViews = EndOfRound();

		// Note pickup: the note flies from the player's screen position to the bar, the score note rises.
		Effect2DController _effect = _actor.effect2D = Go("Effect2D").AddComponent<Effect2DController>();
		_effect._camera = _camera;
		_effect.effectLayer = Root("Effects");
		_effect.playerPosition = _player.transform;
		_effect.barPosition = _bar.transform;
		_effect.soundNote = RoomNote("SoundNote");
		_effect.scoreNote = RoomNote("ScoreNote");

		// Tutorial arrows (640x960 units): [0] the horizontal one, [1] the vertical one, mirrored
		// (scale -1) until a step turns them.
		ArrowScript _arrow = _actor.arrow = Root("Arrow").gameObject.AddComponent<ArrowScript>();
		_arrow.transform.localPosition = new Vector3(0.5f, 0.5f, 0);
		RoomClips(_arrow.gameObject, "Up", "Down", "Left", "Right");
		_arrow.textures = new GUITexture[] { Picture("ArrowH", _arrow.transform, 0, 0, -372, 213), Picture("ArrowV", _arrow.transform, 0, 0, 213, -372) };
		_arrow.tutorial = _arrow;

		// Message pop-up (pixel units); its textures are loaded from Resources by these names.
		HeadIconTeachScript _teach = Root("HeadIcon").gameObject.AddComponent<HeadIconTeachScript>();
		_teach.selfTransform = _teach.transform;
		RoomClips(_teach.gameObject, "FadeInWithBottom");
		_teach.headText = Picture("Head", _teach.transform, -200, 0, 1, 1);
		_teach.messageText = Picture("Message", _teach.transform, 60, 0, 1, 1);
		_teach.bossText = Picture("Boss", _teach.transform, 0, 0, 1, 1);
		_teach.bossMsg = Picture("BossMsg", _teach.transform, 60, -80, 1, 1);
		_teach.tutoralBox = Go("TutorialBox", _teach.transform).transform;
		_teach.tutoralBox.localScale = Vector3.one;
		_teach.redText = Picture("Red", _teach.tutoralBox, -100, -180, 1, 1);
		_teach.greenText = Picture("Green", _teach.tutoralBox, 100, -180, 1, 1);
		_teach.actorTexturesName = RoomTextures("Head", 2, 128, 128);
		_teach.texturesName = RoomTextures("Message", 2, 400, 120);
		_teach.bossTexturesName = RoomTextures("Boss", 3, 200, 80);
		_teach.bossMsgTexturesName = RoomTextures("BossMsg", 3, 400, 120);
		_teach.bossMsg2TexturesName = RoomTextures("BossTalk", 3, 400, 120);
		_teach.tutoralRedTexturesName = RoomTextures("Red", 3, 150, 60);
		_teach.tutoralGreenTexturesName = RoomTextures("Green", 3, 150, 60);

		// The helper runner laying coins (started by its "Play" menu item) and QingTing, a companion
		// on lane 2 that forwards the pickups it runs through to the player.
		ActorPointScript _helper = RoomRunner("Helper", _map, _actor, 0, 10);
		GameObject _coin = RoomCoin(Host.Prefab("Coin"));
		_helper._coinObj = _coin;
		_helper.COINT_HEIGHT = 1;
		_helper.removeCollObj = true;
		_helper.COUNT_OF_HIT = 2;
		ActorPointScript _qingTing = RoomRunner("QingTing", _map, _actor, 3, 0);
		_qingTing._type = ActorPointScript.PointType.Actor;
		_qingTing.createCoin = false;
		_qingTing.pathIndex = 2;
		_qingTing._round = Add<RoundObjectScript>("Wings", _qingTing.transform);
		_qingTing.gameObject.AddComponent<ActorQingTingQT>();

		// Scene helpers.
		Go("Road").AddComponent<MeshRenderer>().gameObject.AddComponent<UVScroller>();
		HelperMeshScript _mesh = Go("HeadMesh").AddComponent<HelperMeshScript>();
		_mesh._render = _mesh.gameObject.AddComponent<MeshRenderer>();
		_mesh._mainTexture = Blanks("HeadMain", 3);
		_mesh._alphaTexture = Blanks("HeadAlpha", 3);
		HelperMeshTestScript _meshTest = Go("MeshTest").AddComponent<HelperMeshTestScript>();
		_meshTest.render = _meshTest.gameObject.AddComponent<MeshRenderer>();
		_meshTest._test1 = Blank("Test1");
		_meshTest._test2 = Blank("Test2");
		InternationalScript _signs = Go("Signs").AddComponent<InternationalScript>();
		_signs.objs = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			_signs.objs[i] = Picture("Sign" + i, _signs.transform, 0.05f, 0.05f, 0.06f, 0.06f).gameObject;
		}
		Add<SendUp>("Sender", Add<SendUp>("Relay").transform);
		// The accelerometer test is off (its Update logs every frame); `call Test set_enabled true`.
		Add<TestScript>("Test").enabled = false;
	}

	// A clip looped by LoopAnimation: while it plays, `show` prints the object's position.
	static void RoomLoop(GameObject _g, string _clip)
	{
		LoopAnimation _loop = _g.AddComponent<LoopAnimation>();
		_loop.animation = RoomClips(_g, _clip);
		_loop.animationName = _clip;
	}

	// A map box: its layer for coins and three lanes of waypoints every 10 units over 300.
	static Map RoomMap(string _name, float _z)
	{
		Map _map = Go(_name).AddComponent<Map>();
		_map.objectLayer = Go("Objects", _map.transform).transform;
		for (int l = 0; l < 3; l++)
		{
			_map.paths[l] = Add<PathScript>("Path" + l, _map.transform);
			for (int i = 0; i <= 30; i++)
			{
				Go("P" + i, _map.paths[l].transform).transform.position = new Vector3((l - 1) * 3, 0, _z + i * 10);
			}
		}
		return _map;
	}

	// A trigger box across _width units at (x, 0, z).
	static GameObject RoomTrigger(string _name, Transform _parent, float _x, float _z, float _width)
	{
		GameObject _g = Go(_name, _parent);
		_g.transform.position = new Vector3(_x, 0, _z);
		BoxCollider _box = _g.AddComponent<BoxCollider>();
		_box.isTrigger = true;
		_box.size = new Vector3(_width, 4, 1);
		return _g;
	}

	// An obstacle across the three lanes: its body can be cleared by the helper runner.
	static void RoomObstacle(string _name, float _z)
	{
		GameObject _obstacle = Go(_name);
		GameObject _body = Go("Body", _obstacle.transform);
		_body.tag = "CollidBody";
		_body.AddComponent<BoxCollider>().size = new Vector3(9, 2, 1);
		_body.AddComponent<ShotJumpScripts>();
		RoomLoop(_obstacle, "Take 001");
		_obstacle.transform.position = new Vector3(0, 0, _z);
	}

	// Five coins in lane 2 from z on, in the map box's layer.
	static void RoomCoinRow(Map _box, float _z)
	{
		Transform _row = Go(_box.name + "Coins", _box.objectLayer).transform;
		for (int i = 0; i < 5; i++)
		{
			RoomCoin(Go("Coin", _row)).transform.position = new Vector3(3, 1, _z + i * 5);
		}
	}

	static GameObject RoomCoin(GameObject _coin)
	{
		_coin.tag = "Coin";
		_coin.AddComponent<BoxCollider>().isTrigger = true;
		RoomClips(_coin, "Spin");
		_coin.AddComponent<CoinScript>();
		return _coin;
	}

	static ActorPointScript RoomRunner(string _name, Map _map, ActorScript _actor, float _x, float _z)
	{
		GameObject _g = Go(_name);
		_g.transform.position = new Vector3(_x, 0, _z);
		ActorPointScript _point = _g.AddComponent<ActorPointScript>();
		_point.character = _g.AddComponent<CharacterController>();
		_point.character.enabled = false;
		_point.particleController = Add<ParticleSystemScript>(_name + "FX", _g.transform);
		_point.startMap = _map.gameObject;
		_point.actor = _actor;
		RoomLoop(_g, _name == "Helper" ? "Run" : "Fly");
		return _point;
	}

	// A Room2DBox: a panel with its close button at the upper right.
	static Room2DBox RoomBox(string _name, Transform _parent)
	{
		GUITexture _panel = Picture(_name, _parent, 0.5f, 0.5f, 0.6f, 0.5f);
		Room2DBox _box = _panel.gameObject.AddComponent<Room2DBox>();
		_box.btnClose = Button(_name + "Close", _panel.transform, 0.35f, 0.35f, 0.15f, 0.15f);
		return _box;
	}

	static GameObject RoomNote(string _name)
	{
		GameObject _note = Host.Prefab(_name);
		_note.AddComponent<GUITexture>().texture = Blank(_name);
		_note.AddComponent<SoundNoteEffect>();
		return _note;
	}

	// An Animation with 1 s clips, the first one its default.
	static Animation RoomClips(GameObject _g, params string[] _clips)
	{
		Animation _animation = _g.AddComponent<Animation>();
		foreach (string _clip in _clips)
		{
			_animation.AddClip(new AnimationClip(_clip, 1f), _clip);
		}
		_animation.clip = _animation.GetClip(_clips[0]);
		return _animation;
	}

	// Blank textures registered in Resources as "Teach/<name><i>", listed with the "Resources/" prefix.
	static List<string> RoomTextures(string _name, int _count, int _width, int _height)
	{
		List<string> _names = new List<string>();
		for (int i = 0; i < _count; i++)
		{
			Host.Register("Teach/" + _name + i, Blank(_name + i, _width, _height));
			_names.Add("Resources/Teach/" + _name + i);
		}
		return _names;
	}
}
