using UnityEngine;

/// <summary>The touched point in the world, which the main ship follows; null once forgotten.</summary>
public class InputInterpreter
{
	public Vector2? MousePosition { get; set; }

	public void clearMouse()
	{
		MousePosition = null;
	}
}
