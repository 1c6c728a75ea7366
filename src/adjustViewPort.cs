/*
 * Letterboxes or pillarboxes this camera to a centred 3:2 (960x640) rectangle whenever the screen
 * size changes, and OnGUI paints the bars outside it with fillTexture. lastGUIRect keeps the same
 * area in GUI coordinates, offset by bannerTopHeight. The static helpers apply the same fit to any
 * base size and map base-sized rects into it.
 */
using UnityEngine;

public class adjustViewPort : MonoBehaviour {
	private const int BASE_VIEWPORT_WIDTH = 960;
	private const int BASE_VIEWPORT_HEIGHT = 640;
	
	public Texture2D fillTexture;
	private int lastScreenWidth = 0, lastScreenHeight = 0;
	private Rect lastGUIRect = new Rect( 0, 0, 1, 1 );
	
	private static int bannerTopHeight = 0;
	
	void Awake(){
		GameObject abo = GameObject.Find("AdMobAndroidBanner");
		if( abo != null && abo.active ){
			bannerTopHeight = 0;
		}else{
			bannerTopHeight = 0;
		}
		// OnGUI only calls GUI.DrawTexture, so the layout pass is turned off.
		useGUILayout = false;
	}
	
	void OnPreCull () {
		if ( lastScreenWidth != Screen.width || lastScreenHeight != Screen.height ) {
			// For example, 1024x768 is taller than 3:2, so the view becomes 1024x682 (integer
			// division), starting 43 pixels up, with 43-pixel bars above and below.
			if( (Screen.height-bannerTopHeight)*BASE_VIEWPORT_WIDTH >= Screen.width*BASE_VIEWPORT_HEIGHT ){
				int guiWidth = Screen.width*BASE_VIEWPORT_HEIGHT/BASE_VIEWPORT_WIDTH;
				lastGUIRect = new Rect( 0, bannerTopHeight + (Screen.height-bannerTopHeight-guiWidth)/2, Screen.width, guiWidth );
				gameObject.camera.pixelRect = new Rect( 0, (Screen.height-guiWidth)/2, Screen.width, guiWidth );
			}else{
				int guiHeight = (Screen.height-bannerTopHeight)*BASE_VIEWPORT_WIDTH/BASE_VIEWPORT_HEIGHT;
				lastGUIRect = new Rect( (Screen.width-guiHeight)/2, bannerTopHeight, guiHeight, Screen.height-bannerTopHeight );
				gameObject.camera.pixelRect = new Rect( (Screen.width-guiHeight)/2, 0, guiHeight, Screen.height-bannerTopHeight );
			}
			lastScreenWidth = Screen.width;
			lastScreenHeight = Screen.height;
		}
	}
	void OnGUI(){
		// Nothing is drawn until OnPreCull has measured the screen once.
		if( lastScreenWidth != 0 || lastScreenHeight != 0 ){
			if( lastGUIRect.yMin > 0 )
				GUI.DrawTexture( Rect.MinMaxRect( 0, 0, (float)Screen.width, lastGUIRect.yMin ), fillTexture );
			if( lastGUIRect.yMax < Screen.height )
				GUI.DrawTexture( Rect.MinMaxRect( 0, lastGUIRect.yMax, (float)Screen.width, (float)Screen.height ), fillTexture );
			if( lastGUIRect.xMin > 0 )
				GUI.DrawTexture( Rect.MinMaxRect( 0, 0, lastGUIRect.xMin, (float)Screen.height ), fillTexture );
			if( lastGUIRect.xMax < Screen.width )
				GUI.DrawTexture( Rect.MinMaxRect( lastGUIRect.xMax, 0, (float)Screen.width, (float)Screen.height ), fillTexture );
		}
	}
	
	public static Rect getGUIRect( int baseWidth, int baseHeight ){
		if( (Screen.height-bannerTopHeight)*baseWidth >= Screen.width*baseHeight ){
			int guiWidth = Screen.width*baseHeight/baseWidth;
			return new Rect( 0, bannerTopHeight + (Screen.height-bannerTopHeight-guiWidth)/2, Screen.width, guiWidth );
		}else{
			int guiHeight = (Screen.height-bannerTopHeight)*baseWidth/baseHeight;
			return new Rect( (Screen.width-guiHeight)/2, bannerTopHeight, guiHeight, Screen.height-bannerTopHeight );
		}
	}
	
	/// <summary>
	/// Only the width and height of multiRect are used, so the result is relative to its origin
	/// rather than placed at its x and y.
	/// </summary>
	public static Rect ScaleRect( Rect srcRect, Rect multiRect, int baseWidth, int baseHeight ){
		return new Rect( srcRect.x*multiRect.width/baseWidth, srcRect.y*multiRect.height/baseHeight,
			srcRect.width*multiRect.width/baseWidth, srcRect.height*multiRect.height/baseHeight );
	}
}
