using UnityEngine;

/// <summary>
/// Fires a child Drifter from its ship's position while the ship's movement allows it. The cooldown
/// in seconds is BaseCooldown plus the curve, played over CooldownCurveDuration and scaled by
/// CooldownCurveMultiplier.
/// </summary>
public class TimeChildSpawn : ChildSpawn
{
	public PooledGameobject ChildPrefab;
	public float BaseCooldown = 1f;
	public AnimationCurve CooldownCurve;
	public float CooldownCurveDuration;
	public float CooldownCurveMultiplier;

	private float _time_alive;
	private float _since_spawn;

	private void OnEnable()
	{
		_time_alive = 0f;
		_since_spawn = 0f;
	}

	private void FixedUpdate()
	{
		float delta = TimeHelper.Instance.MusicFixedDeltaTime;
		_time_alive += delta;
		_since_spawn += delta;
		float curve = CooldownCurve == null || CooldownCurveDuration == 0f ? 0f : CooldownCurve.Evaluate(_time_alive / CooldownCurveDuration) * CooldownCurveMultiplier;
		MovementParent parent = GetComponent<MovementParent>();
		if (ChildPrefab == null || _since_spawn < BaseCooldown + curve || (parent != null && !parent.CanFire()))
		{
			return;
		}
		_since_spawn = 0f;
		Drifter child = Pool.Instance.GetInstance(ChildPrefab).GetComponent<Drifter>();
		child.transform.position = transform.position;
		child.PositionParent = parent;
		child.DirectionParent = parent;
		child.LifelinkParent = this;
		_children.Add(child);
		child.InitializeParentData();
	}
}
