/// <summary>
/// An achievement's counter, and its finish and geted (claimed) flags as 0 or 1.
/// </summary>
public class AchievementData {
	public int count;
	public int finish;
	public int geted;
}
