/// <summary>
/// A daily mission slot: the mission id (-1 while none is picked), and its finish and geted
/// (reward claimed) flags as 0 or 1.
/// </summary>
public class DayMissionData {
	public int id = -1;
	public int finish;
	public int geted;
}
