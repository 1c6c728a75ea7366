/*
 * Turns touches, keys, accelerometer tilt and on-screen GUI buttons into actions on the first
 * actor during a run, and handles pausing and flyer purchases. Each frame Update first applies
 * tilt, then lets TouchButton claim the input; only if no button did and time is running do
 * keyboard keys, then swipe tracking, drive the actor. A swipe is tracked across frames in the
 * start, end and previous point fields, which init clears when a button opens a box. Pausing and
 * resuming go through the shared GameData.Pause flag, and a resume after a box is delayed three
 * seconds by Invoke-scheduled unlock methods.
 */
using UnityEngine;

public class Room_TouchController : TouchController
{
	/// <summary>
	/// Only slot 0 is read in this class; Start fills it from the object named Player when it is
	/// unset in the Inspector.
	/// </summary>
	public ActorScript[] Actors = new ActorScript[3];
	public GuiButton btnPause;	//暫停
	public GuiButton btnChange;	//X換人
	public GuiButton btnMagnet;	//磁鐵
	public GuiButton btnPoint;	//移動按鈕
	public GuiButton btnUpDown;	//上下按鈕
	public GuiButton btnFlyer;	//起飛裝置
	public GuiButton btnBuyFlyer;	//購買起飛裝置
	
	public Animation timerAnimation;	//使用道具倒數時間動畫
	
	public Room2DLayer 	_room2DLayer;
	/// <summary>
	/// changeButtonpoint true puts the side buttons on the left; downButtonPoint picks the lower of
	/// two heights. Start loads both from PlayerPrefs.
	/// </summary>
	public bool changeButtonpoint = false;
	public bool downButtonPoint = true;
	public Transform yellowBar;
	public Transform btnTransform;
	/// <summary>
	/// Set in Awake; this is a separate static field from TouchController.touchController of the
	/// base class.
	/// </summary>
	public static Room_TouchController touchController = null;	//自己
	
	private Vector3 StartPoint_ = Vector3.zero;		//起始點
	private Vector3 EndPoint_ = Vector3.zero;		//結束點
	private Vector3 PrevPoint_ = Vector3.zero;	//前一個觸控點
	/// <summary>
	/// True between the press and release of a touch; TouchScene uses it to tell a new press from a
	/// drag or a release.
	/// </summary>
	public 	bool IsFirstTouch_ = false;
	private bool IsTouchButton_ = false;	//有無點到按鈕
	private float AxisHorizontVale;			//hardware 左右按鈕
	
	private void Awake()
	{
		touchController = this;	
	}
	
	/// <summary>
	/// Forgets any swipe in progress, so a press that opened a box is not later read as a swipe.
	/// </summary>
	public void init()
	{
		IsFirstTouch_ = false;
		IsTouchButton_ = false;
		StartPoint_ = Vector3.zero;
		EndPoint_ = Vector3.zero;
		PrevPoint_ = Vector3.zero;
	}
	
	private void Start()
	{
		if( !Actors[0])
			Actors[0] = GameObject.Find("Player").GetComponent<ActorScript>();
		
		// Buttons start hidden; unLockAllButton and ShowFlyerButton show them later.
		btnPause.transform.gameObject.SetActiveRecursively(false);
		btnChange.transform.gameObject.SetActiveRecursively(false);
		btnMagnet.transform.gameObject.SetActiveRecursively(false);
		btnPoint.transform.gameObject.SetActiveRecursively(false);
		btnFlyer.transform.gameObject.SetActiveRecursively(false);
		btnBuyFlyer.transform.gameObject.SetActiveRecursively(false);
		
		// Missing keys default to the right-side layout (0) and the lower height (1).
		changeButtonpoint = PlayerPrefs.GetInt(GameConfig.PLAYERPREFS_UI_BTNPOINT,0) ==  1 ? true : false;
		downButtonPoint = PlayerPrefs.GetInt(GameConfig.PLAYERPREFS_UI_BTNUPDOWN, 1) == 1  ? true : false;
		
		SetButtonPosition(changeButtonpoint,downButtonPoint);
	}
	
	public static Room_TouchController identity()
	{
		if( touchController)
			return touchController;
		return null;
	}
	
	private void Update()
	{
		// All input is skipped once GameData.GameOver is set.
		if( GameData.GameOver == true )
			return;
		
		AccelerationInput();
		// Buttons take priority; keys and swipes are read only when no button consumed the press
		// and Time.timeScale is above zero.
		if( TouchButton() == false && Time.timeScale > 0)
		{
			if( InputButton() == false )
				TouchGameScene();
		}
		else
		{
			// Reached when a button consumed the press, and also on every frame while the time
			// scale is zero.
			SoundControllerScript.identity().PlaySoundEffect("select_1");
		}
	}
	
	/// <summary>
	/// Returns true when a button consumed the press. Pause is checked first and on its own; the
	/// other buttons form an else-if chain, so at most one of them acts per frame, and while
	/// GameData.Pause is set they fall through to false.
	/// </summary>
	private bool TouchButton()
	{
		{

			// Pause is blocked while the xchange box is showing.
			if( btnPause.GetButtonPress() == true && _room2DLayer.xchangeBox.IsEnable() == false )
			{
				if( GameData.Pause == false )
				{
					GameData.Pause = true;
					SoundControllerScript.identity().StopSound();
					_room2DLayer.pauseGameBox.enabled = true;
					_room2DLayer.pauseGameBox.Show();
				}
				else
				{
					// Resuming does not clear GameData.Pause here: the actor and buttons stay
					// locked until, three seconds later, UnLockAllButton and UnLockActorMove
					// enable them and clear the flag, while the timer animation plays.
					SoundControllerScript.identity().PauseAll(false);
					_room2DLayer.pauseGameBox.Hide();
					LockActorMove();
					LockAllButton(true,true);
				}
				init();
				return true;
			}
			
			if( btnChange.GetButtonPress() == true )
			{
				if( GameData.Pause == false )
				{
					// When XChange returns false the game pauses and shows the xchange box
					// instead; the press is consumed either way.
					if( !Actors[0].XChange() )
					{
						btnChange.ScaleBack();
						GameData.Pause = true;
						SoundControllerScript.identity().StopSound();
						LockAllButton(true,false);
						_room2DLayer.xchangeBox.Show();
						init();
					}	
					return true;
				}
			}
			else if( btnMagnet.GetButtonPress() == true )
			{
				if( GameData.Pause == false )
				{
					// Same pattern as the change button, using the magnet box.
					if(!Actors[0].UseAutoGetCoins())
					{
						btnMagnet.ScaleBack();
						GameData.Pause = true;
						SoundControllerScript.identity().StopSound();
						LockAllButton(true,false);
						_room2DLayer.magnetBox.Show();
						init();
					}						
					return true;
				}
			}
			else if( btnPoint.GetButtonPress() == true )
			{
				if( GameData.Pause == false )
				{
					ChangeButtonPosition();
					return true;
				}
			}
			else if( btnFlyer.GetButtonPress() == true )
			{
				if( GameData.Pause == false )
				{
					// The flyer press is not consumed, so keyboard and swipe handling still run
					// this frame.
					return false;
				}		
			}
			else if( btnBuyFlyer.GetButtonPress() == true)
			{
				if( GameData.Pause == false )
				{
					// The pause stays set here; BuyFlyerItemWithGold clears it when gold suffices,
					// otherwise OrderCallBack does after the payment flow.
					GameData.Pause = true;
					SoundControllerScript.identity().StopSound();
					
					BuyFlyerItemWithGold();
					
					return true;
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// The first held key in the order A, D, W or space, S wins, and any held key skips swipe
	/// handling for that frame.
	/// </summary>
	private bool InputButton()
	{
		if( GameData.Pause == true )
			return false;
		
		if( Input.GetKey(KeyCode.A) == true )
		{
			Actors[0].Horizontal(true);
			return true;
		}
		else if( Input.GetKey(KeyCode.D) == true )
		{
			Actors[0].Horizontal(false,true);
			return true;
		}
		else if( Input.GetKey(KeyCode.W) == true || Input.GetKey("space") == true)
		{
			Actors[0].StartJump();
			return true;
		}
		else if( Input.GetKey(KeyCode.S) == true )
		{
			Actors[0].Roll();
			return true;
		}
		return false;
	}
	
	private void TouchGameScene()
	{
		if( GameData.Pause == true )
			return;
		
		// Press starts a swipe, release ends it, and every frame in between counts as a drag at
		// the current position.
		Vector3 TouchPoint = Input.mousePosition;
		if( IsFirstTouch_ == false && Input.GetMouseButtonDown(0) == true )
		{
			TouchScene(TouchPoint,true);
		}	
		else if( IsFirstTouch_ == true && Input.GetMouseButtonUp(0) == true )
		{
			TouchScene(TouchPoint,false);
		}
		else if( IsFirstTouch_ == true )
		{
			TouchScene(TouchPoint,true);
		}
	}
	
	
	//_down 是否為點下	
	private void TouchScene(Vector3 _touchPoint , bool _down)
	{
		// First press stores start and end and schedules LongTouch after 0.5 s; a drag moves the
		// end point; release ends the swipe and passes it to ControllActor.
		if( GameData.Pause == true )
			return;
		
		if( IsFirstTouch_ == false && _down == true )
		{
			IsFirstTouch_ = true;
			StartPoint_ = _touchPoint;
			EndPoint_ = _touchPoint;
			Invoke("LongTouch",0.5f);
			
		}
		else if( IsFirstTouch_ == true && _down == true )
		{
			PrevPoint_ = EndPoint_;
			EndPoint_ = _touchPoint;
			// Moving more than 15 pixels from the start point cancels the pending LongTouch.
			if( IsInvoking("LongTouch") == true && Vector3.Distance(StartPoint_,EndPoint_) > 15)
				CancelInvoke("LongTouch");
				
		}
		else if( IsFirstTouch_ == true && _down == false )
		{
			IsFirstTouch_ = false;	
			PrevPoint_ = EndPoint_;
			EndPoint_ = _touchPoint;
			// While the tutorial is stopped, a release for which UpdateTutorialFollow returns true
			// moves nothing; otherwise buttons unlock, the step ends and the swipe still moves the
			// actor.
			if( Actors[0].isTutorialStop == true )
			{
				if( Actors[0].UpdateTutorialFollow() )
				{
					return;	
				}
				else
				{
					LockAllButton(false);
					Actors[0].EndStepOfTutorial();
				}
			}
			ControllActor();
			if( IsInvoking("LongTouch") == true)
				CancelInvoke("LongTouch");
		}
	}
	
	//觸控座標控制角色
	void ControllActor()
	{
		// Picks the dominant axis and ignores moves under 3 pixels. Example: start (100,100), end
		// (140,110) gives offset_x 40 against 10, so it is horizontal and, without reversal, calls
		// Horizontal(false,true); (100,100) to (102,101) does nothing.
		float offset_x = EndPoint_.x - StartPoint_.x;
		float offset_y = EndPoint_.y - StartPoint_.y;
		if( Mathf.Abs(offset_x) > Mathf.Abs(offset_y) )
		{
			if( Mathf.Abs(offset_x) >= 3.0f )
			{
				// Either reversal flag mirrors left and right.
				if( Actors[0].isReverse == false && Actors[0].isReverseCamera == false)
				{
					if( offset_x > 0 )	//正
					{
						Actors[0].Horizontal(false,true);
					}
					else
					{
						Actors[0].Horizontal(true);
					}
				}
				else
				{
					if( offset_x > 0 )	//正
					{
						Actors[0].Horizontal(true);	
					}
					else
					{
						Actors[0].Horizontal(false,true);
					}
				}
			}
		}
		else
		{
			if( Mathf.Abs(offset_y) >= 3.0f )
			{
				// Vertical swipes are ignored while flying.
				if (Actors[0].isFlyer == true)
					return;
				// Only isReverse swaps jump and roll; the camera flag does not affect vertical
				// swipes.
				if( Actors[0].isReverse == false )
				{
					if( offset_y > 0 )
						Actors[0].StartJump();
					else
						Actors[0].Roll();
				}
				else
				{
					if( offset_y > 0 )
						Actors[0].Roll();
					else
						Actors[0].StartJump();
				}
			}
			
		}
	}
	
	private void LongTouch()
	{}	
	
	
	//加速器影響左右移動
	void AccelerationInput()
	{
		// Runs only when the actor enables axis input; outside the Windows editor the
		// accelerometer y value steers, in the editor the Horizontal axis.
		if( Actors[0].isAxisInput == false )
			return;
		
		if( Application.platform != RuntimePlatform.WindowsEditor )
			AxisHorizontVale = Input.acceleration.y;
		else
			AxisHorizontVale = Input.GetAxis("Horizontal");
		
		// A zero reading is not forwarded.
		if( AxisHorizontVale != 0 )
			Actors[0].AxisInputY(AxisHorizontVale);
	}
	
	/// <summary>
	/// Changes visibility of the four main buttons, unlike UnLockAllButton, which changes their
	/// enabled state.
	/// </summary>
	public void unLockAllButton()
	{
		btnPause.transform.gameObject.SetActiveRecursively(true);
		btnChange.transform.gameObject.SetActiveRecursively(true);
		btnMagnet.transform.gameObject.SetActiveRecursively(true);
		btnPoint.transform.gameObject.SetActiveRecursively(true);
		
	}
	
	/// <summary>
	/// Enables or disables the four main buttons and pauses or resumes all sound to match; with
	/// _autoUnlock it also schedules the three-second unlock.
	/// </summary>
	public void LockAllButton(bool _lock,bool _autoUnlock = false,bool _displayTimer = true)
	{
		btnPause.SetEnable(!_lock);
		btnChange.SetEnable(!_lock);
		btnMagnet.SetEnable(!_lock);
		btnPoint.SetEnable(!_lock);
		
		SoundControllerScript.identity().PauseAll(_lock);
		if(_autoUnlock)
			AutoUnLockButton(_displayTimer);
	}
	
	public void UnLockAllButton()
	{
		// Does nothing while the pause box is enabled, so a scheduled unlock cannot undo a pause
		// made during the countdown.
		if(_room2DLayer.pauseGameBox.IsEnable() == false)
		{
			LockAllButton(false,false,true);	
		}
		
	}
	
	public void AutoUnLockButton(bool _displayTimer = true)
	{
		// Both unlocks fire after 3 seconds; the timer animation is restarted from the beginning
		// to match that delay.
		Invoke("UnLockAllButton",3f);
		Invoke("UnLockActorMove",3f);
		
		if(timerAnimation && _displayTimer )
		{
			timerAnimation.Stop();
			timerAnimation.Play();
		}
	}
	
	public void LockActorMove()
	{
		Actors[0].LockMove(true);
	}
	
	public void UnLockActorMove()
	{
		// Clears GameData.Pause only when the pause box is not showing.
		if(_room2DLayer.pauseGameBox.IsEnable() == false)
		{
			GameData.Pause = false;
			Actors[0].LockMove(false);	
		}
	}
	
	/// <summary>
	/// Flips the side, saves it as 1 or 0 and applies the layout; runs from btnPoint and from the
	/// Inspector context menu.
	/// </summary>
	[ContextMenu("ChangeButtonPosition")]
	public void ChangeButtonPosition()
	{
		
		changeButtonpoint = !changeButtonpoint;
		PlayerPrefs.SetInt(GameConfig.PLAYERPREFS_UI_BTNPOINT,(changeButtonpoint == true ) ? 1 : 0);
		SetButtonPosition(changeButtonpoint,downButtonPoint);
	}
	
	/// <summary>
	/// Same as ChangeButtonPosition, for the height.
	/// </summary>
	[ContextMenu("UpDownButtonPosition")]
	public void UpDownButtonPosition()
	{
		downButtonPoint = !downButtonPoint;
		PlayerPrefs.SetInt(GameConfig.PLAYERPREFS_UI_BTNUPDOWN,(downButtonPoint == true) ? 1 : 0);
		SetButtonPosition(changeButtonpoint,downButtonPoint);
	}
	
	/// <summary>
	/// Writes changeButtonpoint but not downButtonPoint. Left puts the yellow bar at x 0.9 and the
	/// side buttons at x 80, anchored lower left; right puts the bar at 0, btnTransform at x 1 and
	/// buttons at x -80, anchored lower right. Heights 100, 240 and 360 are shared.
	/// </summary>
	public void SetButtonPosition(bool _left = true,bool _down = true)
	{
		changeButtonpoint = _left;
		if( _left == true )
		{
			yellowBar.transform.localPosition = new Vector3(0.9f,0,0);
			btnTransform.transform.localPosition = new Vector3(0,(_down == true) ? 0f : 0.45f,0);
			btnChange.transform.localPosition = new Vector3(80,100,0);
			btnMagnet.transform.localPosition = new Vector3(80,240,0);
			btnPoint.transform.localPosition = new Vector3(80,360,0);
			btnChange.rectAnchor = TextAnchor.LowerLeft;
			btnMagnet.rectAnchor = TextAnchor.LowerLeft;
			btnPoint.rectAnchor = TextAnchor.LowerLeft;
			
			btnChange.FillButtonRect();
			btnMagnet.FillButtonRect();
			btnPoint.FillButtonRect();
		}
		else
		{
			yellowBar.transform.localPosition = Vector3.zero;
			btnTransform.transform.localPosition = new Vector3(1f,(_down == true) ? 0f : 0.45f,0);
			btnChange.transform.localPosition = new Vector3(-80,100,0);
			btnMagnet.transform.localPosition = new Vector3(-80,240,0);
			btnPoint.transform.localPosition = new Vector3(-80,360,0);
			btnChange.rectAnchor = TextAnchor.LowerRight;
			btnMagnet.rectAnchor = TextAnchor.LowerRight;
			btnPoint.rectAnchor = TextAnchor.LowerRight;
			
			btnChange.FillButtonRect();
			btnMagnet.FillButtonRect();
			btnPoint.FillButtonRect();
		}
	}
	
	
	
	//使用金幣購買起飛裝置
	public void BuyFlyerItemWithCoins()
	{
		// Needs 500 coins; spends them, adds one Fly item, refreshes the score UI and logs
		// BUY_FLYER with the remaining coin count as the parameter key.
		PlayerPref _pref = PlayerPref.identity();
		if( _pref.prefData.coins >= 500 )
		{
			if( _pref.prefData.AddCoins(-500) == true )
			{
				if( _pref.prefData.AddItem((int)ShopScrollView.ItemType.Fly,1) == true )
				{
					Actors[0].scoreDisplay.UpdateUI();
					if( GameConfig.EnableFlurry == true )
					{
						System.Collections.Generic.Dictionary<string,string> flurryParams = new System.Collections.Generic.Dictionary<string, string>();
						flurryParams.Add(_pref.prefData.coins.ToString(),"1");
						FlurryPlugin.logEvent(FlurryEventEnum.BUY_FLYER.ToString(),flurryParams);
					}
				}
			}		
		}
	}
	
	//使用金幣購買起飛裝置
	public void BuyFlyerItemWithGold()
	{
		// Needs 5 gold; on success adds one Fly item, calls AddAchie(4,5,false), saves and
		// refreshes. With enough gold it unpauses, resumes sound and switches the pause button's
		// index whether or not the item was added.
		PlayerPref _pref = PlayerPref.identity();
		if( _pref.prefData.gold >= 5 )
		{
			if( _pref.prefData.AddGold(-5) == true )
			{
				if( _pref.prefData.AddItem((int)ShopScrollView.ItemType.Fly,1) == true )
				{
					_pref.prefData.AddAchie(4,5,false);
					_pref.Save();
					
					Actors[0].scoreDisplay.UpdateUI();
					if( GameConfig.EnableFlurry == true )
					{
						System.Collections.Generic.Dictionary<string,string> flurryParams = new System.Collections.Generic.Dictionary<string, string>();
						// The parameter key is the remaining gold balance.
						flurryParams.Add(_pref.prefData.gold.ToString(),"1");
						FlurryPlugin.logEvent(FlurryEventEnum.BUY_FLYER.ToString(),flurryParams);
					}
					
				}
			}
			GameData.Pause = false;
			SoundControllerScript.identity().PauseAll(false);
			identity().btnPause.ChangeButtonSwitchIndex();
		}
		else
		{
			//自訂義資訊
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			// Short of gold, the game stays paused and the payment request carries the detail
			// "Fly,1" and the callback name OrderCallBack, matching the format OrderCallBack
			// parses.
			sb.Append(DayGiftBox.GiftType.Fly.ToString());
			sb.Append(",");
			sb.Append(1);
			PaymentScript.identity().CallPaymentWithDetail("1TouchController","OrderCallBack",GameConfig.SHOP_PAYMENT[16,GameConfig.PaymentFlag],sb.ToString(),GameConfig.SHOP_PAYMENT[16,GameConfig.PAYMENT_INFOR_FLAG]);
		}
	}
	
	//顯示起飛裝置+購買按鈕
	public void ShowFlyerButton(bool _show)
	{
		// Flyer and buy buttons are shown or hidden together.
		btnFlyer.transform.gameObject.SetActiveRecursively(_show);
		btnBuyFlyer.transform.gameObject.SetActiveRecursively(_show);
	}
	
	
	//控制磁鐵按鈕動畫
	public void ButtonMagnetPlayAction(bool _play)
	{
		btnMagnet.PlayButtonAnimation(_play);
	}
	
	public void OrderCallBack(string _detail)
	{
		// The first comma-separated field is the message; for "Fly" the second must parse as an
		// int, so "Fly,1" adds one Fly item.
		string[] results = _detail.Split(',');
		string _msg = results[0];
		if( _msg == "Fly" ) //增加飛行道具數量
		{
			int count = int.Parse(results[1]);
			PlayerPref _playerPref = PlayerPref.identity();
			bool result = GameConfig.AddGiftWithItemTool(DayGiftBox.GiftType.Fly ,count);
			
			if( result == true )
			{
				_playerPref.Save();
				Actors[0].scoreDisplay.UpdateUI();
			}
		}
		
	    //購買完道具後 繼續遊戲
		GameData.Pause = false;
		// Any message, not only Fly, unpauses and resumes sound.
		SoundControllerScript.identity().PauseAll(false);
		
		if( GameConfig.EnableFlurry == true )
		{
			System.Collections.Generic.Dictionary<string,string> flurryParams = new System.Collections.Generic.Dictionary<string, string>();
			// Logs PAYMENT_CALLBACK_RESULT with the message as key and the full detail as value.
			flurryParams.Add(_msg,_detail);
			FlurryPlugin.logEvent(FlurryEventEnum.PAYMENT_CALLBACK_RESULT.ToString(),flurryParams);
		}
	}
}
