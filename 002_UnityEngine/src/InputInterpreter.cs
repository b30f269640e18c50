using UnityEngine;

/// <summary>Turns touches into the position the squadron follows.</summary>
public class InputInterpreter
{
	public Vector2? MousePosition { get; set; }

	public void clearMouse()
	{
		MousePosition = null;
	}
}
