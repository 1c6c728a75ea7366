/*
 * Scales this object's transform so that children laid out in a 640x960 design space fit the
 * screen without stretching. It recomputes whenever the screen size changes, but on iPhone and
 * Android Start disables the component, so only the first calculation applies there.
 */
using UnityEngine;

[AddComponentMenu("gui control/adjustGUIElementSize")]
public class adjustGUIElementSize : MonoBehaviour {
	private const int BASE_GUI_WIDTH = 640;
	private const int BASE_GUI_HEIGHT = 960;
	private int prevScreenWidth, prevScreenHeight;
	// Use this for initialization
	void Start () {
		recalcScreenSize();
		if (Application.platform == RuntimePlatform.IPhonePlayer ||
		    Application.platform == RuntimePlatform.Android) {
			enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Screen.width != prevScreenWidth || Screen.height != prevScreenHeight) {
			recalcScreenSize();
		}
	}
	
	[ContextMenu("recalcScreenSize")]
	public void recalcScreenSize(){
		Vector3 newLocalScale = transform.localScale;
		// The narrower side gets the full design extent: on 640x1136, which is taller than 2:3, x
		// becomes 1/640 and y 1/1136.
		if (Screen.height * BASE_GUI_WIDTH >= Screen.width * BASE_GUI_HEIGHT) {
			newLocalScale.x = 1.0f / BASE_GUI_WIDTH;
			newLocalScale.y = (Screen.width / (float)BASE_GUI_WIDTH) / Screen.height;
		} else {
			newLocalScale.x = (Screen.height / (float)BASE_GUI_HEIGHT) / Screen.width;
			newLocalScale.y = 1.0f / BASE_GUI_HEIGHT;
		}
		transform.localScale = newLocalScale;
		prevScreenWidth = Screen.width;
		prevScreenHeight = Screen.height;
	}
}
