/// <summary>A damageable part of a boss.</summary>
public class BossHitbox : Enemy
{
}
