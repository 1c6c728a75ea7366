using UnityEngine;

/// <summary>
/// Plays or stops the effects under it.
/// </summary>
public class ParticleSystemScript : MonoBehaviour
{
	public void Play()
	{
		foreach(Transform _effect in transform)
			_effect.gameObject.SetActiveRecursively(true);
	}
	
	public void Stop()
	{
		foreach(Transform _effect in transform)
			_effect.gameObject.SetActiveRecursively(false);
	}
}
