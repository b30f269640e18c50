using UnityEngine;

/// <summary>Frames per second of real time, smoothed over the last frames.</summary>
public class FpsCounter : MonoBehaviour
{
	private static FpsCounter _instance;

	public static FpsCounter Instance
	{
		get { return _instance; }
	}

	public float Fps { get; private set; }

	private void Awake()
	{
		_instance = this;
	}

	private void Update()
	{
		if (Time.unscaledDeltaTime > 0f)
		{
			float current = 1f / Time.unscaledDeltaTime;
			Fps = Fps == 0f ? current : Mathf.Lerp(Fps, current, 0.1f);
		}
	}
}
