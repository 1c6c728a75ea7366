using UnityEngine;

/// <summary>
/// A coin: its spin animation starts after delay seconds.
/// </summary>
public class CoinScript : MonoBehaviour
{
	public float delay = 0;
	
	void Start()
	{
		Invoke("Spin",delay);
	}
	
	void Spin()
	{
		animation.Play();
	}
}
