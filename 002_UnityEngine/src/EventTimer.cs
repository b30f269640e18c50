/// <summary>A timer of level events.</summary>
public class EventTimer
{
}
