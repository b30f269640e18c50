using UnityEngine;

/// <summary>A part of a boss that takes hits for the boss's body.</summary>
public class BossHitbox : MonoBehaviour
{
	public Enemy Body;

	public void RegisterHit(float p_damage)
	{
		Body.RegisterHit(p_damage);
	}
}
