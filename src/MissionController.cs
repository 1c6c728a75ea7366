using UnityEngine;

/// <summary>
/// The run's missions: which of the three are finished, and the coin reward of each mission id.
/// </summary>
public class MissionController : MonoBehaviour {
	public static int[] missionGift = new int[]{500, 1000, 1500};
	public bool[] finished = new bool[3];
}
