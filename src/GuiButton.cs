using UnityEngine;

/// <summary>
/// A button on a GUITexture. GetButtonPress is true once for a click pressed and released inside
/// its rect while the button is enabled and its object active.
/// </summary>
public class GuiButton : MonoBehaviour {
	
	public TextAnchor rectAnchor = TextAnchor.LowerLeft;
	public Rect buttonRect;
	public bool isEnable = true;
	public Texture[] textures = new Texture[2];
	public int switchIndex = 0;
	private bool pressed = false;
	private Vector3 normalScale;
	
	void Awake()
	{
		normalScale = transform.localScale;
	}
	
	/// <summary>
	/// Recomputes the click rect from the texture's screen rect. rectAnchor names the screen corner
	/// the button's position counts from; the rect follows the transform there, so it fits any corner.
	/// </summary>
	public void FillButtonRect()
	{
		buttonRect = guiTexture.GetScreenRect();
	}
	
	public bool GetButtonPress()
	{
		if(!isEnable || !enabled || !gameObject.active)
		{
			pressed = false;
			return false;
		}
		// The rect is taken at the click, so layout and screen changes are followed.
		FillButtonRect();
		if(Input.GetMouseButtonDown(0))
		{
			pressed = buttonRect.Contains(Input.mousePosition);
		}
		if(Input.GetMouseButtonUp(0) && pressed)
		{
			pressed = false;
			return buttonRect.Contains(Input.mousePosition);
		}
		return false;
	}
	
	/// <summary>
	/// A disabled button ignores clicks and is drawn darker.
	/// </summary>
	public void SetEnable(bool _enable)
	{
		isEnable = _enable;
		guiTexture.color = _enable ? new Color(0.5f,0.5f,0.5f,0.5f) : new Color(0.25f,0.25f,0.25f,0.5f);
	}
	
	public void ScaleBack()
	{
		if(animation) animation.Stop();
		transform.localScale = normalScale;
	}
	
	public void ChangeButtonSwitchIndex()
	{
		switchIndex = 1 - switchIndex;
		guiTexture.texture = textures[switchIndex];
	}
	
	public void PlayButtonAnimation(bool _play)
	{
		if(_play)
			animation.Play();
		else
			ScaleBack();
	}
}
