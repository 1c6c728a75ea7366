using UnityEngine;

/// <summary>
/// Turns around its y axis once played.
/// </summary>
public class RoundObjectScript : MonoBehaviour
{
	public float speed = 360f;
	public bool play = false;
	
	public void Play()
	{
		play = true;
	}
	
	void Update()
	{
		if(play)
			transform.localEulerAngles += new Vector3(0, speed * Time.deltaTime, 0);
	}
}
