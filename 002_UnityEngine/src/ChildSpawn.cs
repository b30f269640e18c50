using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A spawner that keeps the children it spawned and still has alive: they go with it when it is
/// switched off, unless Dishinerit has detached them.
/// </summary>
public class ChildSpawn : MonoBehaviour
{
	protected readonly List<MovementParent> _children = new List<MovementParent>();

	private void OnDisable()
	{
		foreach (MovementParent child in _children.ToArray())
		{
			child.pooledgameobject.Dispose();
		}
	}

	public void Dishinerit(MovementParent child)
	{
		_children.Remove(child);
	}
}
