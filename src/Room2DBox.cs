using UnityEngine;

/// <summary>
/// A box of the room's 2D layer. Its close button resumes the game as the pause button does.
/// </summary>
public class Room2DBox : MonoBehaviour
{
	public GuiButton btnClose;
	
	void Start()
	{
		Hide();
	}
	
	void Update()
	{
		if(btnClose.GetButtonPress())
		{
			Room_TouchController _controller = Room_TouchController.identity();
			SoundControllerScript.identity().PauseAll(false);
			Hide();
			_controller.LockActorMove();
			_controller.LockAllButton(true,true);
			_controller.init();
		}
	}
	
	public void Show()
	{
		enabled = true;
		gameObject.SetActiveRecursively(true);
	}
	
	public void Hide()
	{
		enabled = false;
		gameObject.SetActiveRecursively(false);
	}
	
	public bool IsEnable()
	{
		return enabled && gameObject.active;
	}
}
