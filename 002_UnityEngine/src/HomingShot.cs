using UnityEngine;

/// <summary>Turns its Drifter toward the player's main ship, from its firing angle, at TURN_PER_SECOND radians a second.</summary>
public class HomingShot : MonoBehaviour
{
	private const float TURN_PER_SECOND = 2f;

	private float _angle;

	public void Initialize(float p_angle_rad)
	{
		_angle = p_angle_rad;
		steer(0f);
	}

	private void FixedUpdate()
	{
		steer(TURN_PER_SECOND * TimeHelper.Instance.MusicFixedDeltaTime);
	}

	private void steer(float p_max_turn)
	{
		Vector3 to_player = Squadron.Instance.MainShip.transform.position - transform.position;
		float turn = Mathf.Atan2(to_player.y, to_player.x) - _angle;
		while (turn > Mathf.PI) turn -= 2f * Mathf.PI;
		while (turn < -Mathf.PI) turn += 2f * Mathf.PI;
		_angle += Mathf.Max(-p_max_turn, Mathf.Min(p_max_turn, turn));
		GetComponent<Drifter>().HomingDirection = new Vector2(Mathf.Cos(_angle), Mathf.Sin(_angle));
	}
}
