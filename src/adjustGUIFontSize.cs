/*
 * Every frame sets the GUIText font size to 24 scaled by how the screen fits a 960x360 reference;
 * for example, 1920x720 gives a factor of 2 and a size of 48.
 */
using UnityEngine;

public class adjustGUIFontSize : MonoBehaviour {
	
	bool inited = false;
	public Vector3 defineSize = Vector3.zero;
	public int _defaultScreenWidth = 960;
	public int _defaultScreenHeight = 360;

	void Update (){
		inited = true;
		defineSize = transform.root.localScale;
		
		Vector3 multi = Vector3.one;
		Vector3 p = Vector3.zero;
		
		if( _defaultScreenWidth*Screen.height >= Screen.width*_defaultScreenHeight ){
			multi.x = multi.y = 1.0f*Screen.width/_defaultScreenWidth;
			p.y = ( Screen.height-_defaultScreenHeight*multi.y )/2;
		}else{
			multi.x = multi.y = 1.0f*Screen.height/_defaultScreenHeight;
			p.x = ( Screen.width-_defaultScreenWidth*multi.x )/2;
		}
		guiText.fontSize = (int)(24*multi.x);
	}

}
