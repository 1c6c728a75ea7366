using UnityEngine;

/// <summary>
/// The main page's input. A shown dialog takes the input; otherwise the carousel's buttons and the
/// back key are read. The day-mission box opens when the page starts.
/// </summary>
public class Main_TouchController : TouchController
{
	public ActorListScript actorList;
	public ExitGameScript exitGameBox;
	public DayMissionBox dayMissionBox;
	public ShopScrollView shopView;
	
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
		if(actorList.btnPrev.GetButtonPress())
		{
			actorList.ScrollPrev();
			SoundControllerScript.identity().PlaySoundEffect("select_1");
		}
		else if(actorList.btnNext.GetButtonPress())
		{
			actorList.ScrollNext();
			SoundControllerScript.identity().PlaySoundEffect("select_1");
		}
		else if(Input.GetKeyDown(KeyCode.Escape))
		{
			exitGameBox.Show();
		}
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
	/// Opens the shop view: Gold on its Gold page, Coin (and Shop) on its Power page.
	/// </summary>
	public void ShowShopBoxWith(ShopScrollView.ShopBoxIndex _index)
	{
		shopView.pageIndex = _index == ShopScrollView.ShopBoxIndex.Gold ? ShopScrollView.PageIndex.Gold : ShopScrollView.PageIndex.Power;
		shopView.show = true;
	}
}
