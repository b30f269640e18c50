using UnityEngine;

/// <summary>A curve played over time; timeElased is how far it has played.</summary>
public class LerpExtendedCurve : MonoBehaviour
{
	public float timeElased;

	private void Update()
	{
		timeElased += Time.deltaTime;
	}
}
