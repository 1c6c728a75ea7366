using UnityEngine;

/// <summary>
/// A 2D note: flies to a target over its life, or moves along a direction for its life; then goes.
/// </summary>
public class SoundNoteEffect : MonoBehaviour
{
	public float speed = 200f;	//layout pixels per second along the direction
	public float life = 1f;
	private Transform target;
	private Vector3 direction;
	
	public void init(Transform _target)
	{
		target = _target;
	}
	
	public void init(Vector3 _direction)
	{
		direction = _direction;
	}
	
	void Update()
	{
		float _dt = Time.deltaTime;
		// Closes the share of the gap that this frame is of the life left, so it lands as life ends.
		if(target)
			transform.position += (target.position - transform.position) * Mathf.Min(_dt / life, 1f);
		else
			transform.localPosition += direction * speed * _dt;
		life -= _dt;
		if(life <= 0)
			Destroy(gameObject);
	}
}
