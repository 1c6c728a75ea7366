/*
 * On screens taller than 3:2, enlarges the camera's field of view and orthographic size in
 * proportion to the extra height. Wider screens get the original values.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class adjustViewPort2 : MonoBehaviour {
	private const int BASE_VIEWPORT_WIDTH = 960;
	private const int BASE_VIEWPORT_HEIGHT = 640;
	
	private int lastScreenWidth = 0, lastScreenHeight = 0;
	private bool takeCameraSetting = false;
	private float oriFieldOfView, oriOrthographicSize;
	
	void OnPreCull () {
		if ( lastScreenWidth != Screen.width || lastScreenHeight != Screen.height ) {
			// The originals are captured once, so later resizes scale from them instead of
			// compounding.
			if( !takeCameraSetting ){
				oriFieldOfView = camera.fieldOfView;
				oriOrthographicSize = camera.orthographicSize;
				takeCameraSetting = true;
			}
			if( Screen.height*BASE_VIEWPORT_WIDTH > Screen.width*BASE_VIEWPORT_HEIGHT ){
				// For example, 1024x768 gives 768*960 / (1024*640) = 1.125, so a field of view of
				// 60 becomes 67.5.
				camera.fieldOfView = oriFieldOfView*Screen.height*BASE_VIEWPORT_WIDTH /Screen.width/BASE_VIEWPORT_HEIGHT ;
				camera.orthographicSize = oriOrthographicSize*Screen.height*BASE_VIEWPORT_WIDTH /Screen.width/BASE_VIEWPORT_HEIGHT ;
			}else{
				camera.fieldOfView = oriFieldOfView;
				camera.orthographicSize = oriOrthographicSize;
			}
			lastScreenWidth = Screen.width;
			lastScreenHeight = Screen.height;
		}
	}
}
