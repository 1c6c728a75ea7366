/*
 * Runs an exit confirmation popup. Show locks main-screen input and plays its message once until
 * Hide runs, and _Update routes the two buttons, either quitting the app or closing the popup
 * after a 1.5 second delay.
 */
using UnityEngine;

public class ExitGameScript : MonoBehaviour {
	
	public Transform child;
	public GuiButton btnExit;
	public GuiButton btnPlay;
	public bool isShow;
	

	public void Show()
	{
		if(!isShow){
			isShow = true;
			Main_TouchController.identity().LockBtn(true, true);
			Main_TouchController.identity().LockActorList(true);
			child.gameObject.SetActiveRecursively(true);
			
			
			SoundControllerScript.identity().PlayMessageSound("20");
		}
	}
	
	public void Hide()
	{
		isShow = false;
		Main_TouchController.identity().LockBtn(false, true);
		Main_TouchController.identity().LockActorList(false);
		child.gameObject.SetActiveRecursively(false);
	}
	
	public void _Update()
	{
		if(btnExit.GetButtonPress())
		{
			SoundControllerScript.identity().PlayMessageSound("21");
			// With PaymentFlag 2 and an initialized CMGAMEPLAUIN, quitting is handed to that
			// plugin; otherwise quit runs after 1.5 seconds.
			if(GameConfig.PaymentFlag == 2 && CMGAMEPLAUIN.inited()) {
				CMGAMEPLAUIN.quit();
			}else {
				Invoke("quit",1.5f);
			}
		}
		else if(btnPlay.GetButtonPress())
		{
			SoundControllerScript.identity().PlayMessageSound("8");
			Invoke("Hide",1.5f);
		}else
		{
			// Returning early without a press means the select sound plays only when one of the
			// two buttons was pressed.
			return;
		}
		SoundControllerScript.identity().PlaySoundEffect("select_1");
	}
	
	void quit(){
		// Only on Android does quit end the Flurry session and the process; on other platforms it
		// does nothing.
		if(Application.platform == RuntimePlatform.Android) {
			if(GameConfig.EnableFlurry) FlurryPlugin.onEndSession();
			System.Diagnostics.Process.GetCurrentProcess().Kill();
			Application.Quit();
		}	
	}
}
