using UnityEngine;

/// <summary>
/// A message pop-up cloned from a prefab: shows its text through its GUIText, then goes away.
/// </summary>
public class ItemPopupBox : MonoBehaviour {
	
	public float showTime = 2f;
	
	public void initMessage(string _message)
	{
		guiText.text = _message;
	}
	
	public void Show()
	{
		gameObject.SetActiveRecursively(true);
		Invoke("Hide", showTime);
	}
	
	void Hide()
	{
		Destroy(gameObject);
	}
}
