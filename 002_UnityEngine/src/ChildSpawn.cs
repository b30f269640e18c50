using System.Collections.Generic;
using UnityEngine;

/// <summary>A spawner that keeps the children it spawned and still has alive.</summary>
public class ChildSpawn : MonoBehaviour
{
	protected readonly List<MovementParent> _children = new List<MovementParent>();

	public void Dishinerit(MovementParent child)
	{
		_children.Remove(child);
	}
}
