using UnityEngine;

/// <summary>
/// A map's three lane paths and the lane each ends on (null: each its own).
/// </summary>
public class PathData
{
	public GameObject map;
	public PathScript p0;
	public PathScript p1;
	public PathScript p2;
	public int[] endState;
}
