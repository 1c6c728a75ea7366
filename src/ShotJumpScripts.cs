using UnityEngine;

/// <summary>
/// An obstacle that can be cleared: RemoveAllBoxCollider takes the box colliders off it and its
/// children.
/// </summary>
public class ShotJumpScripts : MonoBehaviour
{
	public void RemoveAllBoxCollider()
	{
		Remove(transform);
	}
	
	void Remove(Transform _transform)
	{
		BoxCollider _box = _transform.GetComponent<BoxCollider>();
		if(_box)
			Destroy(_box);
		foreach(Transform _child in _transform)
			Remove(_child);
	}
}
