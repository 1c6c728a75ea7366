using UnityEngine;

/// <summary>
/// The room's 2D boxes: buy-XChange, pause and buy-magnet.
/// </summary>
public class Room2DLayer : MonoBehaviour
{
	public Room2DBox xchangeBox;
	public Room2DBox pauseGameBox;
	public Room2DBox magnetBox;
}
