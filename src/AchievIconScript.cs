using UnityEngine;

/// <summary>
/// The achievements icon: its badge shows while an achievement waits to be claimed.
/// </summary>
public class AchievIconScript : MonoBehaviour {
	
	public AchievController achievController;
	public GUITexture badge;
	
	void Start()
	{
		init();
	}
	
	public void init()
	{
		badge.enabled = achievController.HasGift();
	}
}
