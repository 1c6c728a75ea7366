using UnityEngine;

/// <summary>
/// One map box: its three lane paths, the layer objects are laid in, and whether jumping is locked.
/// </summary>
public class Map : MonoBehaviour
{
	public Transform objectLayer;
	public bool LockJump = false;
	public PathScript[] paths = new PathScript[3];
	public int[] endState;
	
	public PathData GetPathData()
	{
		PathData _data = new PathData();
		_data.map = gameObject;
		_data.p0 = paths[0];
		_data.p1 = paths[1];
		_data.p2 = paths[2];
		_data.endState = endState;
		return _data;
	}
}
