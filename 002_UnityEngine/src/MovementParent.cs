/*
 * Gives Drifters a position to read, and leaves subclasses to report their angle, parents,
 * lifelink spawn and whether they may fire.
 */
using UnityEngine;

/// <summary>Something a Drifter can take its position or direction from.</summary>
public abstract class MovementParent : CachedMonoBehaviour
{
	public Vector2 GetPosition()
	{
		// Prefers rigidbody2D's position; without a body, it takes the transform's x and y.
		return rigidbody2D != null ? rigidbody2D.position : (Vector2)transform.position;
	}

	public abstract float GetAngleRad();
	public abstract bool IsDirectionParented();
	public abstract MovementParent GetDirectionParent();
	public abstract bool IsPositionParented();
	public abstract MovementParent GetPositionParent();
	public abstract ChildSpawn GetLifelinkParent();
	public abstract bool CanFire();
}
