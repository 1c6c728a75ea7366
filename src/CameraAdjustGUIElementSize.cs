using UnityEngine;

/// <summary>
/// Base of the scroll views drawn with OnGUI. Layer's GUITexture gives the view's screen rect and
/// its local scale the size in design units; the views scale from these two themselves.
/// </summary>
public class CameraAdjustGUIElementSize : MonoBehaviour {
	
	public bool show = false;
	public GUISkin SelfGUISkin;
	public Transform Layer;
	public Vector2 scrollPosition = Vector2.zero;
	public Texture2D[] textures;
	public Texture2D boxTexture;
	
	public enum TextureIndex
	{
		done = 0,
		dollar_big = 1,
		coins_big = 2,
		coins = 3,
		bag = 4,
		star_blue = 5,
		coin_small_on = 6,
		coin_small = 7,
		coins_button = 8,
		strip = 9,
		double_on = 10
	}
}
