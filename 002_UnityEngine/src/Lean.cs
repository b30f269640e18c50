using UnityEngine;

/// <summary>Leans a 3D model with the sideways movement of the body it follows.</summary>
public class Lean : MonoBehaviour
{
	private const float DEGREES_PER_UNIT = 200f;
	private const float MAX_DEGREES = 30f;

	public Transform MonitoredBody;
	/// <summary>The model plane is offset so it faces the camera.</summary>
	public bool PlaneOffset;

	private float _last_x;

	private void Update()
	{
		if (MonitoredBody == null || Time.deltaTime == 0f)
		{
			return;
		}
		float speed = (MonitoredBody.position.x - _last_x) / Time.deltaTime;
		_last_x = MonitoredBody.position.x;
		float angle = Mathf.Max(-MAX_DEGREES, Mathf.Min(MAX_DEGREES, speed * DEGREES_PER_UNIT * Time.deltaTime));
		transform.eulerAngles = new Vector3(PlaneOffset ? 90f : 0f, angle, 0f);
	}
}
