using UnityEngine;

/// <summary>
/// A lane path: its children are the waypoints, in child order.
/// </summary>
public class PathScript : MonoBehaviour
{
	public int Count()
	{
		int _count = 0;
		foreach(Transform _point in transform)
			_count++;
		return _count;
	}
	
	public Transform getTransation(int _index)
	{
		foreach(Transform _point in transform)
			if(_index-- == 0)
				return _point;
		return null;
	}
	
	public Vector3 getWay(int _index)
	{
		return getTransation(_index).position;
	}
	
	// A waypoint no higher than its path lies on the ground.
	public bool isInGround(int _index)
	{
		return getWay(_index).y <= transform.position.y;
	}
}
