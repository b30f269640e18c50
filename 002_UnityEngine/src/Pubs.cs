/// <summary>The banner ad slots, by index.</summary>
public class Pubs
{
	public enum Type
	{
		GoodJob,
		GameOver,
		Home,
		Back
	}
}
