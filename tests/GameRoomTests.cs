using UnityEngine;
using Xunit;

// Issue 5: the game room's helper runner, swipes and item buttons.
public class GameRoomTests
{
	static GameObject Go(string _name, Transform _parent = null)
	{
		GameObject _g = new GameObject(_name);
		_g.transform.parent = _parent;
		return _g;
	}
	static GuiButton Button(string _name, Transform _parent, float _size)
	{
		GameObject _g = Go(_name, _parent);
		_g.AddComponent<GUITexture>();
		_g.transform.localScale = new Vector3(_size, _size, 1);
		return _g.AddComponent<GuiButton>();
	}
	static Room2DBox Box(string _name)
	{
		Room2DBox _box = Go(_name).AddComponent<Room2DBox>();
		_box.btnClose = Button("Close", _box.transform, 0);
		return _box;
	}

	// The room: the actor "Player" and the touch controller with its buttons (only btnChange sized,
	// 100 px at the lower right once placed) and boxes.
	static ActorScript Room(out Room_TouchController _room)
	{
		Host.Reset();
		Host.SetScreen(640, 960);
		Go("PlayerPref").AddComponent<PlayerPref>();
		Go("Sound").AddComponent<SoundControllerScript>();
		GameObject _player = Go("Player");
		ActorScript _actor = _player.AddComponent<ActorScript>();
		_actor.character = _player.AddComponent<CharacterController>();
		_room = Go("TouchController").AddComponent<Room_TouchController>();
		Transform _ui = Go("Buttons").transform;
		_ui.localScale = new Vector3(1 / 640f, 1 / 960f, 1);
		_room.btnTransform = _ui;
		_room.yellowBar = Go("YellowBar").transform;
		_room.btnPause = Button("Pause", _ui, 0);
		_room.btnChange = Button("Change", _ui, 100);
		_room.btnMagnet = Button("Magnet", _ui, 0);
		_room.btnPoint = Button("Point", _ui, 0);
		_room.btnUpDown = Button("UpDown", _ui, 0);
		_room.btnFlyer = Button("Flyer", _ui, 0);
		_room.btnBuyFlyer = Button("BuyFlyer", _ui, 0);
		_room._room2DLayer = Go("Room2DLayer").AddComponent<Room2DLayer>();
		_room._room2DLayer.xchangeBox = Box("XChangeBox");
		_room._room2DLayer.pauseGameBox = Box("PauseBox");
		_room._room2DLayer.magnetBox = Box("MagnetBox");
		Host.Frame();
		return _actor;
	}

	[Fact]
	public void HelperRunnerLaysCoinsAndClearsAnObstacle()
	{
		Host.Reset();
		GameData.Init();
		// A map of three lanes, x -3, 0 and 3, each with waypoints every 10 units along z.
		Map _map = Go("Map").AddComponent<Map>();
		_map.objectLayer = Go("Objects", _map.transform).transform;
		for (int l = 0; l < 3; l++)
		{
			_map.paths[l] = Go("Path" + l, _map.transform).AddComponent<PathScript>();
			for (int i = 0; i < 10; i++)
				Go("P" + i, _map.paths[l].transform).transform.position = new Vector3((l - 1) * 3, 0, i * 10);
		}
		GameObject _coin = Host.Prefab("Coin");
		_coin.tag = "Coin";
		_coin.AddComponent<Animation>();
		_coin.AddComponent<CoinScript>();
		GameObject _obstacle = Go("Obstacle");
		_obstacle.transform.position = new Vector3(0, 0, 30);
		GameObject _body = Go("Body", _obstacle.transform);
		_body.tag = "CollidBody";
		_body.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
		_body.AddComponent<ShotJumpScripts>();
		GameObject _helper = Go("Helper");
		ActorPointScript _point = _helper.AddComponent<ActorPointScript>();
		_point.character = _helper.AddComponent<CharacterController>();
		_point.particleController = Go("FX", _helper.transform).AddComponent<ParticleSystemScript>();
		_point._coinObj = _coin;
		_point.removeCollObj = true;
		_point.COUNT_OF_HIT = 2;
		GameObject _actor = Go("Player");
		_actor.transform.position = new Vector3(0, 0, -10);
		_point.init(_map.gameObject, _actor.transform);
		Assert.Equal(0f, _helper.transform.position.z, 3);

		Host.Run(2f);
		Assert.True(_helper.transform.position.z > 30);
		Assert.False(_obstacle);
		int _coins = 0;
		foreach (Transform _c in _map.objectLayer)
		{
			_coins++;
			Assert.Equal(5f, _c.position.y, 3);
		}
		Assert.True(_coins >= 10, "coins laid: " + _coins);
	}

	[Fact]
	public void SwipeLeftMovesTheActorOneLaneLeft()
	{
		Room_TouchController _room;
		ActorScript _actor = Room(out _room);
		Host.SetMouse(400, 500, true); Host.Frame();
		Host.SetMouse(300, 500, true); Host.Frame();
		Host.SetMouse(300, 500, false); Host.Frame();
		Assert.Equal(0, _actor.lane);
		Host.Run(0.5f);
		Assert.Equal(-3f, _actor.transform.position.x, 3);
		Assert.True(_actor.transform.position.z > 5);
	}

	[Fact]
	public void XChangeWithoutAnItemPausesAndShowsItsBox()
	{
		Room_TouchController _room;
		Room(out _room);
		Assert.False(_room._room2DLayer.xchangeBox.IsEnable());
		Host.SetMouse(560, 100, true); Host.Frame();
		Host.SetMouse(560, 100, false); Host.Frame();
		Assert.True(GameData.Pause);
		Assert.True(_room._room2DLayer.xchangeBox.IsEnable());
		Assert.False(_room.btnPause.isEnable);
	}
}
