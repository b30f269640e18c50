using UnityEngine;

/// <summary>One of the player's ships. A hit by an enemy ship or bullet loses it, unless it is protected.</summary>
public class ShipController : MonoBehaviour
{
	public ShipShield Shield;
	public ShipMode ActiveMode;
	/// <summary>Holds one model per ship type, as children.</summary>
	public GameObject GameobjectRenderer;

	public void SetActiveShipModel(int shipIndex)
	{
		for (int i = 0; i < GameobjectRenderer.transform.childCount; i++)
		{
			GameobjectRenderer.transform.GetChild(i).gameObject.SetActive(i == shipIndex);
		}
	}

	private void OnTriggerEnter2D(Collider2D p_collider)
	{
		if (!p_collider.CompareTag("EnemyBullet") && !p_collider.CompareTag("EnemyShip"))
		{
			return;
		}
		if (DebugMode.Instance.Invinciblity || Director.Instance.hasShield || Director.Instance.isGameEnded || Director.endEventActivated || Squadron.Instance.Respawn.respawning)
		{
			return;
		}
		if (p_collider.CompareTag("EnemyBullet"))
		{
			p_collider.GetComponent<PooledGameobject>().Dispose();
		}
		Squadron.Instance.destroyShip(this);
	}
}
