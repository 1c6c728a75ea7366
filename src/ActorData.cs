/// <summary>
/// An owned hero.
/// </summary>
public class ActorData {
	public int level;
}
