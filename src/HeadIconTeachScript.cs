/*
 * Shows message panels in two layouts: an actor head with a message, or a boss image with a boss
 * message and optional red and green tutorial captions. ShowTextureWith records the layout in
 * isBoss and isTutoral, loads the needed textures from Resources by name, and schedules Show and
 * an optional Hide with Invoke. Show activates the chosen layout and plays the fade-in. Hide only
 * parks the panel off-screen, so the objects stay in place for the next call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HeadIconTeachScript : MonoBehaviour {
	
	public UnityEngine.GUITexture messageText;
	public UnityEngine.GUITexture headText;
	public UnityEngine.GUITexture bossText;
	public UnityEngine.GUITexture bossMsg;
	
	public UnityEngine.GUITexture greenText;
	public UnityEngine.GUITexture redText;
	
	public Transform tutoralBox;
	
	/// <summary>
	/// Textures are loaded through the parallel ...Name lists, whose entries are asset paths; this
	/// class never reads the Texture2D lists.
	/// </summary>
	public List<Texture2D> actorTextures;
	public List<String> actorTexturesName;
	
	public List<Texture2D> textures;
	public List<String> texturesName;
	
	public List<Texture2D> bossTextures;
	public List<String> bossTexturesName;
	
	public List<Texture2D> bossMsgTextures;
	public List<String> bossMsgTexturesName;
	
	public List<Texture2D> bossMsg2Textures;
	public List<String> bossMsg2TexturesName;
	
	public List<Texture2D> tutoralRedTextures;
	public List<String> tutoralRedTexturesName;
	
	public List<Texture2D> tutoralGreenTextures;
	public List<String> tutoralGreenTexturesName;
	
	public Transform selfTransform;
	private bool isBoss;
	private bool isTutoral;
	
	public bool isShow = false;
	
	public int msgId;
	
	public int testMsgId;
	
	/// <summary>
	/// Holds one boss text y value per message index, so boss messages use indices 0 to 2.
	/// </summary>
	public float[] _bossTextY = new float[]{30f,30f,5};
	
	void Start()
	{
		Hide();
	}
	
	public bool ShowTextureWith(int _index,float _delay = 0f, float _end = 0f,bool _isBoss = false,bool _tutoral = false,int _headId = 0)
	{
		// && binds tighter than ||, so this is true when the layout changes, or when both stay
		// boss and the tutorial flag changes, as in going from boss tutorial to plain boss.
		bool _switched = isBoss != _isBoss || _isBoss && isTutoral != _tutoral;
		// These are set before loading because SetBossTextureWith reads isTutoral and isBoss to
		// pick which textures to load.
		isBoss = _isBoss;
		isTutoral = _tutoral;
		
		msgId = _index;
		if(_isBoss)
		{
			SetBossTextureWith(_index);
		}else
		{
			SetActorTextureBox(_headId);
			SetTextureWith(_index);
		}
		
		// When already visible, the textures of the same message type swap in place without
		// replaying the fade-in; another type is shown again.
		if(!isShow || _switched)
		{
			Invoke("Show",_delay);						
		}
		
		if(_end > 0)
		{
			// Invokes from earlier calls are not cancelled here, so a Hide scheduled earlier can
			// still fire after a newer Show.
			Invoke("Hide",_delay+_end);				
		}
		
		return true;
	}
	
	[ContextMenu("Test_Show_Define")]
	public void TestShowDefine()
	{
		ShowTextureWith(testMsgId,0,2,false,false,0);
	}
	
	[ContextMenu("Test_Show_Boss")]
	public void TestShowBoss()
	{
		ShowTextureWith(testMsgId,0,2,true,true);
	}
	
	[ContextMenu("Test_Show_Boss2")]
	public void Test_Show_Boss2()
	{
		ShowTextureWith(testMsgId,0,2,true,false);
	}
	
	public void Show()
	{
		isShow = true;
		
		headText.transform.gameObject.SetActiveRecursively(!isBoss);		
		messageText.transform.gameObject.SetActiveRecursively(!isBoss);
		
		bossText.transform.gameObject.SetActiveRecursively(isBoss);
		bossMsg.transform.gameObject.SetActiveRecursively(isBoss);
		
		tutoralBox.gameObject.SetActiveRecursively(isBoss && isTutoral);
		
		
		// Brings the panel back on-screen from the x -1 position that Hide parks it at.
		selfTransform.localPosition = new Vector3(0.5f,0.55f,0);		
		animation.Play("FadeInWithBottom");
		
		if( isBoss && isTutoral)
		{
			SoundControllerScript.identity().PlayMessageSound("15");
		}
		
	}
	
	[ContextMenu("Hide")]
	public void Hide()
	{
		isShow = false;
		selfTransform.localPosition = new Vector3(-1,0,0);
	}
	
	public void SetActorTextureBox(int _index)
	{
		// Resources.Load takes paths relative to a Resources folder, so the "Resources/" prefix is
		// stripped first; the scale then matches the texture's pixel width and height.
		headText.texture = Resources.Load(actorTexturesName[_index].Replace("Resources/",string.Empty),typeof(Texture2D)) as Texture2D;
		headText.transform.localScale = new Vector3(headText.texture.width,headText.texture.height,1);
	}
	
	public void SetTextureWith(int _index)
	{
		messageText.texture = Resources.Load(texturesName[_index].Replace("Resources/",string.Empty),typeof(Texture2D)) as Texture2D;
		messageText.transform.localScale = new Vector3(messageText.texture.width,messageText.texture.height,1);
	}
	
	public void SetBossTextureWith(int _index)
	{
		bossText.texture = Resources.Load(bossTexturesName[_index].Replace("Resources/",string.Empty),typeof(Texture2D)) as Texture2D;
		bossText.transform.localScale = new Vector3(bossText.texture.width,bossText.texture.height,1);
		// Each boss index takes its own y from _bossTextY, while x and z stay fixed.
		bossText.transform.localPosition = new Vector3(-69,_bossTextY[_index],26);
		
		
		if(isTutoral)
		{
			bossMsg.texture = Resources.Load(bossMsgTexturesName[_index].Replace("Resources/",string.Empty),typeof(Texture2D)) as Texture2D;
		}else
		{
			bossMsg.texture = Resources.Load(bossMsg2TexturesName[_index].Replace("Resources/",string.Empty),typeof(Texture2D)) as Texture2D;
		}
		bossMsg.transform.localScale = new Vector3(bossMsg.texture.width,bossMsg.texture.height,1);
		
		// The red and green captions load only in the boss tutorial layout, the same case in which
		// Show activates tutoralBox.
		if(isBoss && isTutoral)
		{
			redText.texture = Resources.Load(tutoralRedTexturesName[_index].Replace("Resources/",string.Empty),typeof(Texture2D)) as Texture2D;
			
			greenText.texture = Resources.Load(tutoralGreenTexturesName[_index].Replace("Resources/",string.Empty),typeof(Texture2D)) as Texture2D;
			redText.transform.localScale = new Vector3(redText.texture.width,redText.texture.height,1);
			greenText.transform.localScale = new Vector3(greenText.texture.width,greenText.texture.height,1);
		}
	}
}
