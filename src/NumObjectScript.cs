using UnityEngine;

/// <summary>
/// Shows a number through the GUIText on its object.
/// </summary>
public class NumObjectScript : MonoBehaviour {
	
	public int value;
	
	public void setValue(int _value)
	{
		value = _value;
		guiText.text = _value.ToString();
	}
}
