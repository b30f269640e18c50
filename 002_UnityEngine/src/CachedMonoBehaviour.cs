using UnityEngine;

// Note: should be used ONLY for monobehaviours attached to the same go
// Base class variables cannot be overridden by derived classes the way they can be in C#
// so we use the 'new' keyword in derived classes.
public class CachedMonoBehaviour : MonoBehaviour
{
	/// <summary>
	/// NonSerialized keeps Unity from saving these cached references; they are filled in Awake.
	/// </summary>
	[System.NonSerialized]
	public Transform transform;

	[System.NonSerialized]
	public Rigidbody2D rigidbody2D;

	[System.NonSerialized]
	public PooledGameobject pooledgameobject;

	// Unity's default function order here:
	// http://docs.unity3d.com/Documentation/Manual/ExecutionOrder.html
	protected virtual void Awake()
	{
		// If you want to speed your game up,
		// always use specifically GetComponent<Transform>,
		// rather than just transform entry.
		// http://answers.unity3d.com/questions/244675/transform-vs-getcomponenttransform.html
		// http://answers.unity3d.com/questions/163502/transform-versus-GetComponentltTransformgt.html
		transform = GetComponent<Transform>(); // this is here to avoid the nullcheck and GetComponent
		// These are null when the component is missing. Derived classes that override Awake must
		// call base.Awake, or the cached fields stay null.
		rigidbody2D = GetComponent<Rigidbody2D>();
		pooledgameobject = GetComponent<PooledGameobject>();
	}
}
