/// <summary>
/// Indexes of the custom styles in the scroll views' GUISkin.
/// </summary>
public class SelfGUIStyle {
	
	public enum CustomStyleIndex
	{
		BUTTON_SHOP = 0,
		BUTTON_POPUP = 1
	}
}
