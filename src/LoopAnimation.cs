/*
 * Starts the named clip on the assigned Animation in a loop, at the given speed, negated when
 * reverse is set.
 */
using UnityEngine;

public class LoopAnimation : MonoBehaviour {
	
	public Animation animation;
	public string animationName = "Take 001";
	public float speed = 1f;
	public bool reverse;
	// Use this for initialization
	void Start () {
		
		// Does nothing when no Animation is assigned or it has no clip named animationName.
		if(animation && animation.animation[animationName])
		{
			animation.animation[animationName].speed = reverse?-speed:speed;
			animation.animation[animationName].wrapMode = WrapMode.Loop;
			animation.Play(animationName);
		}
	}
}
