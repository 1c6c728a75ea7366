/*
 * Runs the daily mission popup: Show locks main-screen input, picks today's gift from
 * monthGiftList and reads the mission state from PlayerPref, and _Update handles the Get and Exit
 * buttons. Get starts a roulette that FixedUpdate steps across the boxs highlights.
 * StopDropAnimation ends it after three seconds, and the next step picks a box and grants the
 * reward through getGift. Exit stays blocked while a claimable reward is still mid-roulette.
 */
using UnityEngine;
using System.Collections.Generic;

public class DayMissionBox : MonoBehaviour {
	
	public Transform child;
	public GuiButton btnGet;
	public GuiButton btnExit;
	public bool isShow;
	public GUITexture[] boxs;
	public GUITexture finishIcon;
	public int SelfPageFlag = (int)GameData.PageFlag.DayMission;
	public float speed=1f;
	
	public bool show;
	public float nextTextureTime;
	public int index;
	public bool droped;
	public int drop;
	public float exitTime;
	public GiftBoxScript _dayGiftBox;
	public DayQuateionScript _quateionBox;
	
	/// <summary>
	/// Entries are split on '&gt;' and each one is parsed by GiftData.init; entry i is offered on
	/// device day i+1.
	/// </summary>
	public string monthGiftList = "101,1>1,1>8,1>4,1>10,1>1,1>9,1>8,1>7,1>4,1>101,1>102,888>1,1>4,1>8,1>102,888>7,1>9,1>1,1>10,1>101,1>102,888>8,1>4,1>7,1>1,1>9,1>102,888>7,1>1,1>101,1";
	public List<GiftData> giftDataList ;
	
	private GiftData _gift;
	public bool _finishMission;
	public bool geted;
	
	[ContextMenu("Show")]
	public void Show()
	{
		GameData.CurrentPageFlag = SelfPageFlag;
		isShow = true;
		Main_TouchController.identity().LockBtn(true, true);
		Main_TouchController.identity().LockActorList(true);
		child.gameObject.SetActiveRecursively(true);
		_quateionBox.init();
		
		// The page flag and input locks are already set at this point, so each failure path calls
		// Hide to undo them.
		if(!BuildCodeList())
		{
			Hide();
			return;
		}
		int _day = GameConfig.GetDeviceDay()-1;
		if(_day >= 0 && _day < giftDataList.Count)
		{
			_gift = giftDataList[_day];
			_dayGiftBox.initWithValue(_gift.giftType,_gift.count,true);
		}else
		{
			Hide();
			return;
		}
		
		for(int i= 0; i < boxs.Length;i++)
		{
			boxs[i].guiTexture.color = new Color(0.5f,0.5f,0.5f,0f);
		}
		PlayerPref _playPref = PlayerPref.identity();
		DayMissionData _d = _playPref.prefData.GetDayMission(0);
		geted = _d.geted == 1;
		_finishMission = _d.id != -1 && _d.finish == 1;
		// Get is enabled only when the mission is finished and its reward is unclaimed.
		btnGet.SetEnable( _finishMission && _d.geted == 0);
		finishIcon.enabled = _finishMission;
	}
	
	[ContextMenu("Hide")]
	public void Hide()
	{
		GameData.CurrentPageFlag = (int)GameData.PageFlag.Main;
		isShow = false;
		Main_TouchController.identity().LockBtn(false, true);
		Main_TouchController.identity().LockActorList(false);
		child.gameObject.SetActiveRecursively(false);
	}
	
	public void _Update()
	{
		if(btnGet.GetButtonPress())
		{
			PlayDropAnimation();
		}else
		if(btnExit.GetButtonPress())
		{
			// For a claimable mission, leaving waits for the draw and exitTime; for example, Get
			// pressed at t=10 allows exit from t=14. A mission that is not finished or is already
			// claimed can always leave.
			if((drop == 1 && Time.time >= exitTime) || (!_finishMission || geted) ){
				Hide();
			}
		}else
		{
			return;
		}
		SoundControllerScript.identity().PlaySoundEffect("select_1");
	}
	
	[ContextMenu("PlayDropAnimation")]
	public void PlayDropAnimation()
	{
		// Nothing in this class resets drop to 0, so the roulette runs at most once per instance.
		if(!show && drop == 0)
		{
			nextTextureTime = Time.time + speed;
			index = 0;
			show = true;
			btnGet.SetEnable(false);
			exitTime = Time.time + 4;
			Invoke("StopDropAnimation",3f);
		}
	}
	
	public void StopDropAnimation()
	{		
		show = false;
		droped = true;
		nextTextureTime = Time.time + speed;
	}
		
	void FixedUpdate()
	{
		if(show)
		{
			if(Time.time >= nextTextureTime)
			{
				for(int i = 0;i < boxs.Length;i++)
				{
					boxs[i].guiTexture.color = new Color(0.5f,0.5f,0.5f,i == index?0.5f:0f);
				}
				index = (index+1)%boxs.Length;
				// With the default speed of 1, the first step already clamps it, because min(1.01,
				// 0.3) gives 0.3 seconds between the later steps.
				speed = Mathf.Min(speed + 0.01f,0.3f);
				nextTextureTime = Time.time + speed;
			}
			
		}
		if(droped)
		{
			if(Time.time >= nextTextureTime)
			{
				droped = false;
				
				int start = index-1 >= 0?index-1:0;
				// Random.Range with ints excludes the top value, so only a roll of exactly 0 picks
				// a random box among all but the last; every other roll lands on the last box.
				int _luckNum = Random.Range(0,999999999);
				if(_luckNum == 0){
					_luckNum = Random.Range(0,boxs.Length-1);
				}else{
					_luckNum = boxs.Length-1;
				}
				for(int i = start;i < boxs.Length;i++)
				{
					boxs[i].guiTexture.color = new Color(0.5f,0.5f,0.5f,i == _luckNum?0.5f:0f);
				}
				index = (index +1)%boxs.Length;
				nextTextureTime = Time.time + speed;
				drop = 1;
				
				getGift(_luckNum);
			}
		}
	}

	public void getGift(int _luckNum)
	{
		if(_luckNum == 0)
		{
			PlayerPref playPref = PlayerPref.identity();
			// && short-circuits, so the mission is claimed only after the item grant succeeds, and
			// Save runs only when both calls return true.
			if(playPref.prefData.AddSPItem(601,1)&&playPref.prefData.GetMissionGift(0))
					playPref.Save();
		}else
		if(_luckNum == 1)
		{
			PlayerPref playPref = PlayerPref.identity();
			if(playPref.prefData.AddSPItem(602,1)&&playPref.prefData.GetMissionGift(0))
					playPref.Save();
		}else
		if(_gift != null)
		{
			PlayerPref playPref = PlayerPref.identity();
			if(GameConfig.AddGiftWithItemTool(_gift.giftType,_gift.count)&&playPref.prefData.GetMissionGift(0))
					playPref.Save();
		}
		
		// Get Mission reword and Save.
	}
	
	[ContextMenu("BuildCodeList")]
	public bool BuildCodeList()
	{
		giftDataList = new List<GiftData>();
		string[] _lists = monthGiftList.Split('>');
		for(int i = 0; i< _lists.Length;i++)
		{
			GiftData _data = new GiftData();
			if(_data.init(_lists[i]))
			{
				giftDataList.Add(_data);
			}else
			{
				// Parsing stops at the first entry GiftData.init rejects, so Show hides instead of
				// using a partial list.
				GameConfig.print("At ["+i+"]");
				return false;
			}
		}
		return true;
	}
}
