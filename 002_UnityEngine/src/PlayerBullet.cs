using UnityEngine;

/// <summary>A player shot: its damage, and whether it is spent on the first enemy it hits.</summary>
public class PlayerBullet : MonoBehaviour
{
	public bool DestroyUponImpact = true;
	public float Damage = 1f;
}
