using System.Collections;
using UnityEngine;

/// <summary>The moment after a ship is lost, while the next one comes in and cannot be hit.</summary>
public class ShipRespawn : MonoBehaviour
{
	private const float DURATION = 1f;

	public bool respawning { get; private set; }

	public void respawn()
	{
		StopAllCoroutines();
		StartCoroutine(respawnSequence());
	}

	private IEnumerator respawnSequence()
	{
		respawning = true;
		yield return new WaitForSeconds(DURATION);
		respawning = false;
	}
}
