using UnityEngine;

/// <summary>
/// The player ("Player"): runs forward at GameData.GameSpeed, keeps to one of three lanes, jumps,
/// rolls, picks up coins and notes, uses items and stops at tutorial triggers. An obstacle ends the
/// run: the round is saved and the end of round opens.
/// </summary>
public class ActorScript : MonoBehaviour
{
	public static ActorScript actorScript = null;
	
	public CharacterController character;
	public MissionController missionController;
	public ScoreDisplay scoreDisplay;
	public ArrowScript arrow;
	public Effect2DController effect2D;
	public Transform objectLayer;		//coins' layer (magnet): that of the map box the player is in
	public EndGameScrollView[] endGameViews;	//end of round: missions and upgrades
	
	public bool move = true;
	public bool isReverse = false;			//swipes reversed
	public bool isReverseCamera = false;	//camera reversed
	public bool isFlyer = false;
	public bool isAxisInput = false;
	public bool isTutorialStop = false;
	
	public int lane = 1;
	public float LANE_WIDTH = 3f;
	public float LANE_SPEED = 20f;
	public float JUMP_SPEED = 15f;
	public float GRAVITY = 40f;
	public float ROLL_TIME = 0.8f;
	public float MAGNET_RANGE = 8f;
	public float TUTORIAL_DELAY = 0.5f;
	public int NOTE_SCORE = 10;
	
	public float rollTime = 0;
	public float magnetTime = 0;
	private float ySpeed = 0;
	private float baseX, groundY;
	private float tutorialTime;
	private int axisDir = 0;
	private bool started = false;
	
	void Awake()
	{
		actorScript = this;
	}
	
	public static ActorScript identity()
	{
		return actorScript;
	}
	
	void Start()
	{
		GameData.Init();
		baseX = transform.position.x - (lane - 1) * LANE_WIDTH;
		groundY = transform.position.y;
	}
	
	void Update()
	{
		// The room's buttons show once the run starts (the controller hides them in its Start), and
		// the loading page that added the room goes.
		if(!started)
		{
			started = true;
			if(Room_TouchController.identity())
				Room_TouchController.identity().unLockAllButton();
			if(LoadPageScript.identity())
				LoadPageScript.identity().Delete();
		}
		if(!move || GameData.Pause || GameData.GameOver)
			return;
		
		float _dt = Time.deltaTime;
		int _period = (int)(GameData.Times / 30);
		GameData.Times += _dt;
		GameData.SetMetre(GameData.Times);
		if((int)(GameData.Times / 30) > _period)
			GameData.AddSpeedWith30Sec();
		
		float _step = LANE_SPEED * _dt;
		float _dx = Mathf.Clamp(baseX + (lane - 1) * LANE_WIDTH - transform.position.x, -_step, _step);
		ySpeed -= GRAVITY * _dt;
		float _dy = ySpeed * _dt;
		if(transform.position.y + _dy <= groundY)
		{
			_dy = groundY - transform.position.y;
			ySpeed = 0;
		}
		if(rollTime > 0)
			rollTime -= _dt;
		character.Move(new Vector3(_dx, _dy, GameData.GameSpeed * _dt));
		
		if(magnetTime > 0)
		{
			magnetTime -= _dt;
			if(magnetTime <= 0)
				Room_TouchController.identity().ButtonMagnetPlayAction(false);
			AutoGetCoins();
		}
	}
	
	// Magnet: coins within range are picked up.
	void AutoGetCoins()
	{
		foreach(Transform _box in objectLayer)
			foreach(Transform _coin in _box)
				if(_coin.tag == "Coin" && Vector3.Distance(_coin.position, transform.position) < MAGNET_RANGE)
					CallTriggerEnter(_coin.gameObject);
	}
	
	public void LockMove(bool _lock)
	{
		move = !_lock;
	}
	
	public void Horizontal(bool _left, bool _right = false)
	{
		if(_left && lane > 0)
			lane--;
		else if(_right && lane < 2)
			lane++;
	}
	
	public void StartJump()
	{
		if(transform.position.y <= groundY)
			ySpeed = JUMP_SPEED;
	}
	
	public void Roll()
	{
		rollTime = ROLL_TIME;
		if(transform.position.y > groundY)
			ySpeed = -JUMP_SPEED;
	}
	
	// Tilt: one lane change each time the tilt passes the threshold.
	public void AxisInputY(float _value)
	{
		int _dir = _value > 0.3f ? 1 : (_value < -0.3f ? -1 : 0);
		if(_dir != axisDir && _dir != 0)
			Horizontal(_dir < 0, _dir > 0);
		axisDir = _dir;
	}
	
	public bool XChange()
	{
		return UseItem((int)ShopScrollView.ItemType.XChange);
	}
	
	public bool UseAutoGetCoins()
	{
		if(!UseItem((int)ShopScrollView.ItemType.Magnet))
			return false;
		magnetTime = SkillController.GetSkillValue(SkillController.SkillType.Magnet);
		Room_TouchController.identity().ButtonMagnetPlayAction(true);
		return true;
	}
	
	bool UseItem(int _item)
	{
		PlayerPref _pref = PlayerPref.identity();
		if(!_pref.prefData.AddItem(_item, -1))
			return false;
		_pref.Save();
		scoreDisplay.UpdateUI();
		return true;
	}
	
	void OnTriggerEnter(Collider hit)
	{
		if(hit.tag == "Tutorial")
		{
			if(arrow.IsTutorial())
			{
				isTutorialStop = true;
				move = false;
				tutorialTime = Time.time;
				Room_TouchController.identity().LockAllButton(true);
				arrow.PlayAnimation(hit.name);
			}
		}
		else if(hit.name == "Start")
			objectLayer = hit.transform.parent.parent.GetComponent<Map>().objectLayer;
		else
			CallTriggerEnter(hit.gameObject);
	}
	
	// Obstacles: smashed while boosted (cleared as the helper clears them), a CollidHead one passed
	// while rolling, else the run is over.
	void OnControllerColliderHit(ControllerColliderHit hit)
	{
		string _tag = hit.gameObject.tag;
		if(_tag != "CollidBody" && _tag != "CollidHead" && _tag != "CollidObject")
			return;
		if(GameData.IsSpeedUp())
		{
			GameData.AddSpeed(false);
			for(Transform _t = hit.transform; _t; _t = _t.parent)
			{
				ShotJumpScripts _obstacle = _t.GetComponent<ShotJumpScripts>();
				if(_obstacle)
				{
					_obstacle.RemoveAllBoxCollider();
					break;
				}
			}
		}
		else if(rollTime <= 0 || _tag != "CollidHead")
			EndRound();
	}
	
	// Once: the player stops, the round's coins and best score are saved, the end of round opens.
	void EndRound()
	{
		GameData.GameOver = true;
		character.enabled = false;
		PlayerPref _pref = PlayerPref.identity();
		_pref.prefData.AddCoins(GameData.Coins);
		_pref.prefData.best = (int)Mathf.Max(_pref.prefData.best, (float)GameData.Score);
		_pref.Save();
		foreach(EndGameScrollView _view in endGameViews)
		{
			_view.initQueation();
			_view.show = true;
		}
	}
	
	public void CallTriggerEnter(GameObject _obj)
	{
		if(_obj.tag == "Coin")
		{
			GameData.AddCoin(1);
			Destroy(_obj);
			scoreDisplay.UpdateUI();
		}
		else if(_obj.tag == "MusicNote")
		{
			GameData.AddScore(NOTE_SCORE);
			Destroy(_obj);
			effect2D.PlaySoundNoteEffect();
			effect2D.PlayScoreNoteEffect();
		}
	}
	
	// Tutorial: touches right after the arrow shows are swallowed.
	public bool UpdateTutorialFollow()
	{
		return Time.time - tutorialTime < TUTORIAL_DELAY;
	}
	
	public void EndStepOfTutorial()
	{
		isTutorialStop = false;
		move = true;
		arrow.EndOfStepTutorial();
		arrow.Hide();
	}
}
