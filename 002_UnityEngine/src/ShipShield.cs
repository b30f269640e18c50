using UnityEngine;

/// <summary>The shield of a ship: on, it protects the squadron for DURATION seconds of game time.</summary>
public class ShipShield : MonoBehaviour
{
	private const float DURATION = 5f;

	private float _time_left;

	private void Update()
	{
		_time_left -= Time.deltaTime;
		if (_time_left <= 0f && Director.Instance.hasShield)
		{
			deactivate();
			DebugMode.Instance.Invinciblity = false;
		}
	}

	public void setActive(bool active)
	{
		_time_left = DURATION;
		gameObject.SetActive(active);
	}

	public void deactivate()
	{
		Director.Instance.hasShield = false;
		gameObject.SetActive(false);
	}
}
