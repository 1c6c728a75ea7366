using UnityEngine;

/// <summary>
/// A message pop-up cloned from a prefab at the origin: shows its text through the GUIText of its
/// child at the screen's centre, then goes away.
/// </summary>
public class ItemPopupBox : MonoBehaviour {
	
	public float showTime = 2f;
	public GUIText message;
	
	public void initMessage(string _message)
	{
		message.text = _message;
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
