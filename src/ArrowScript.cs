/*
 * Drives a tutorial arrow: Hide fades its GUITextures out, and each named animation mirrors the
 * arrow's scale before it plays. Tutorial progress is one PlayerPrefs integer under
 * GameConfig.PLAYERPREFS_TUTORIAL_KEY. init reads it once, and FinishTutorial, SetTutorialFlag and
 * RePlayTutorial write it. IsTutorial is true while the value is 0, and it runs init itself if
 * Start has not run yet.
 */
using UnityEngine;

public class ArrowScript : MonoBehaviour
{
	public enum TutorialFlag{
		NULL=0,
		FINISH=1,
		DTCOIN=2
	}
	
	public GUITexture[] textures;
	public string _tutorialName = string.Empty;

	public ArrowScript tutorial;
	
	public string FINAL_TUTORIAL_KEY = "EndTutorial";
	
	public int _tutorialFlag;
	
	private bool inited;
	
	// Use this for initialization
	void Start ()
	{
		Hide();
		init ();
	}
	
	public void init ()
	{
		if(!inited){
			// Any non-zero stored value switches off the linked tutorial component; 0, the default
			// when the key is absent, leaves it on.
			_tutorialFlag = PlayerPrefs.GetInt(GameConfig.PLAYERPREFS_TUTORIAL_KEY,0);
			if(_tutorialFlag != 0)
			{
				tutorial.enabled = false;
			}
			inited = true;
		}
	}
	
	[ContextMenu("FinishTutorial")]
	public void FinishTutorial()
	{
		_tutorialFlag = 1;
		PlayerPrefs.SetInt(GameConfig.PLAYERPREFS_TUTORIAL_KEY,_tutorialFlag);
	}
	
	public void SetTutorialFlag(int _flag)
	{
		_tutorialFlag = _flag;
		PlayerPrefs.SetInt(GameConfig.PLAYERPREFS_TUTORIAL_KEY,_tutorialFlag);
	}
	
	public void EndOfStepTutorial()
	{
		// The tutorial is marked finished only when the last played animation name equals
		// FINAL_TUTORIAL_KEY.
		if(_tutorialName == FINAL_TUTORIAL_KEY)
			FinishTutorial();
	}

	[ContextMenu("RePlayTutorial")]
	public void RePlayTutorial()
	{
		_tutorialFlag = 0;
		PlayerPrefs.SetInt(GameConfig.PLAYERPREFS_TUTORIAL_KEY,_tutorialFlag);
	}
	
	public void Hide()
	{
		animation.Stop();
		foreach(GUITexture _text in textures)
		{
			_text.color = new Color(0.5f,0.5f,0.5f,0f);
		}
	}
	
	public void PlayAnimation(string _name)
	{
		_tutorialName = _name;
		animation.Stop();	
		switch(_name)
		{
			case "Up":
			{
				textures[1].transform.localScale = new Vector3(213f,372f,1f);
				break;
			}
			case "Down":
			{
				// A negative y scale mirrors the vertical arrow (textures[1]) so the same art
				// points down; Left and Right do the same with textures[0] on x.
				textures[1].transform.localScale = new Vector3(213f,-372f,1f);
				break;
			}
			case "Left":
			{
				textures[0].transform.localScale = new Vector3(372f,213f,1f);
				break;
			}
			case "Right":
			{
				textures[0].transform.localScale = new Vector3(-372f,213f,1f);
				break;
			}
		}
		animation.Play(_name);
	}
	
	public void PlayAnimation(int _id)
	{
		int cont = 0;
		// Walks the clips in the Animation's enumeration order; an id past the last clip plays
		// nothing.
		foreach (AnimationState state in animation) 
		{
			if(_id == cont){	
				PlayAnimation(state.name);
				break;
			}
			cont ++;
		}
	}
	
	[ContextMenu("TestPlayAnimation")]
	public void TestPlayAnimation()
	{		
		// Random.Range with ints excludes the upper bound, so only ids 0 to 3 are tried.
		PlayAnimation(Random.Range(0,4));
	}
	
	public bool IsTutorial()
	{
		if(!inited)
		{
			GameConfig.print("init script...");
			init();
		}
		return _tutorialFlag == (int)TutorialFlag.NULL;
	}
}
