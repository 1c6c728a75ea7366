using UnityEngine;

/// <summary>
/// The main page's input. A shown dialog takes the input, then the coin bar's buttons, then an open
/// shop (the back key closes it); otherwise the carousel's buttons and drag, the info box's buy button
/// and lock, the play button and the back key are read. The day-mission box opens when the page starts.
/// </summary>
public class Main_TouchController : TouchController
{
	public ActorListScript actorList;
	public ExitGameScript exitGameBox;
	public DayMissionBox dayMissionBox;
	public ShopScrollView shopView;
	public CoinGoldBar coinGoldBar;
	public GuiButton btnPlay;
	public GameObject uiRoot;	//the page's 2D parts, off during a run (the shop view is not under it)
	public string NextPage = string.Empty;
	private const float DRAG_DISTANCE = 30f;
	private float dragStart;
	private float dragX = 0;
	
	private void Awake()
	{
		touchController = this;
	}
	
	public static new Main_TouchController identity()
	{
		return TouchController.identity() as Main_TouchController;
	}
	
	private void Start()
	{
		// After every Start of the page: the box stops the carousel, which must be built first.
		dayMissionBox.Invoke("Show", 0f);
	}
	
	private void Update()
	{
		if(exitGameBox.isShow)
		{
			exitGameBox._Update();
			return;
		}
		if(dayMissionBox.isShow)
		{
			dayMissionBox._Update();
			return;
		}
		if(coinGoldBar.addCoin.GetButtonPress())
		{
			ShowShopBoxWith(ShopScrollView.ShopBoxIndex.Coin);
			return;
		}
		if(coinGoldBar.addGold.GetButtonPress())
		{
			ShowShopBoxWith(ShopScrollView.ShopBoxIndex.Gold);
			return;
		}
		if(shopView.show)
		{
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				shopView.show = false;
				actorList.Show(true);
			}
			return;
		}
		float _drag = Drag();
		ActorInforBox _infor = actorList.inforBox;
		if(actorList.btnPrev.GetButtonPress() || _drag > 0)
		{
			actorList.ScrollPrev();
			SoundControllerScript.identity().PlaySoundEffect("select_1");
		}
		else if(actorList.btnNext.GetButtonPress() || _drag < 0)
		{
			actorList.ScrollNext();
			SoundControllerScript.identity().PlaySoundEffect("select_1");
		}
		else if((_infor.btnBuy.GetComponent<GuiButton>().GetButtonPress() || _infor.lockBtn.GetButtonPress()) && _infor.inited)
		{
			BuyActor(_infor);
		}
		else if(btnPlay.GetButtonPress())
		{
			StartRun();
		}
		else if(Input.GetKeyDown(KeyCode.Escape))
		{
			exitGameBox.Show();
		}
	}
	
	/// <summary>
	/// A sideways drag past DRAG_DISTANCE previews that neighbour from the shown hero; its release
	/// returns the drag's direction (dragged left: negative, the next hero), any other frame 0.
	/// </summary>
	private float Drag()
	{
		if(Input.GetMouseButtonDown(0))
		{
			dragStart = Input.mousePosition.x;
			dragX = 0;
		}
		float _dx = Input.mousePosition.x - dragStart;
		if(Input.GetMouseButton(0) && dragX == 0 && Mathf.Abs(_dx) > DRAG_DISTANCE)
		{
			dragX = _dx;
			actorList.prevIndex = actorList.index;
			actorList.UpdatePosition(_dx);
		}
		return Input.GetMouseButtonUp(0) ? dragX : 0;
	}
	
	/// <summary>
	/// The info box's price: an owned hero goes up a level, a locked GOLD or COIN hero is owned at
	/// level 1; short of the money, that shop opens. A DOLLAR hero has no payment product here.
	/// </summary>
	private void BuyActor(ActorInforBox _infor)
	{
		PrefData _data = PlayerPref.identity().prefData;
		bool _byGold = _infor._gold > 0;
		if(!_byGold && _infor._coin == 0)
			return;
		if(!(_byGold ? _data.AddGold(-_infor._gold) : _data.AddCoins(-_infor._coin)))
		{
			ShowShopBoxWith(_byGold ? ShopScrollView.ShopBoxIndex.Gold : ShopScrollView.ShopBoxIndex.Coin);
			return;
		}
		ActorData _actor = _data.GetActor(_infor._actor);
		if(_actor != null)
			_actor.level++;
		else
			_data.AddActor(_infor._actor);
		PlayerPref.identity().Save();
		_infor.SetInfor(_infor._actor);
	}
	
	/// <summary>
	/// Runs with the shown hero when it is owned or a free-play ticket is spent on it. The
	/// loading page is added over this page, which stays loaded with its 2D parts off and its input no
	/// longer read.
	/// </summary>
	private void StartRun()
	{
		PlayerPref _playerPref = PlayerPref.identity();
		string _name = actorList.ActorName();
		if(_playerPref.prefData.GetActor(_name) == null && !_playerPref.prefData.AddItem((int)ShopScrollView.ItemType.FreePlay, -1))
			return;
		_playerPref.actorName = _name;
		_playerPref.Save();
		actorList.Show(false);
		uiRoot.SetActiveRecursively(false);
		enabled = false;
		Application.LoadLevelAdditive(NextPage);
	}
	
	/// <summary>
	/// _carousel: the carousel's prev/next buttons follow the lock (every caller passes true).
	/// </summary>
	public void LockBtn(bool _lock, bool _carousel)
	{
		if(_carousel)
		{
			actorList.btnPrev.SetEnable(!_lock);
			actorList.btnNext.SetEnable(!_lock);
		}
	}
	
	public void LockActorList(bool _lock)
	{
		actorList.Stop(_lock);
	}
	
	/// <summary>
	/// Opens the shop view: Gold on its Gold page, Coin (and Shop) on its Power page. The carousel
	/// is hidden under it.
	/// </summary>
	public void ShowShopBoxWith(ShopScrollView.ShopBoxIndex _index)
	{
		actorList.Show(false);
		shopView.pageIndex = _index == ShopScrollView.ShopBoxIndex.Gold ? ShopScrollView.PageIndex.Gold : ShopScrollView.PageIndex.Power;
		shopView.show = true;
	}
}
