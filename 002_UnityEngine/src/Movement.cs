/// <summary>One movement of a Drifter: its speed and its heading over time.</summary>
[System.Serializable]
public class Movement
{
	public MovementCurve SpeedCurve;
	public MovementCurve DirectionCurve;
}
