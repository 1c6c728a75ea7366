/// <summary>
/// An upgraded skill: 1-5 stars, and 0-4 exp toward the next star.
/// </summary>
public class SkillData {
	public int star;
	public int exp;
}
