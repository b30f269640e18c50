using UnityEngine;

/// <summary>
/// The game's clock: speed (NormalSpeed), slow motion and pause drive Time.timeScale. Music time
/// runs in beats at the music's tempo for the level; the fixed step runs in seconds.
/// </summary>
public class TimeHelper : MonoBehaviour
{
	private const float SLOW_SPEED = 0.3f;

	private static TimeHelper _instance;

	public static TimeHelper Instance
	{
		get { return _instance; }
	}

	private bool _paused;
	private bool _slow;
	private float _speed = 1f;
	private float? _step;

	public float NormalSpeed { get; set; } = 1f;

	/// <summary>Beats elapsed this frame; zero while paused.</summary>
	public float MusicDeltaTime
	{
		get { return Time.deltaTime * MusicSource.Instance.Bpm / 60f; }
	}

	/// <summary>Seconds of one fixed step; zero while paused.</summary>
	public float MusicFixedDeltaTime
	{
		get { return _paused ? 0f : Time.fixedDeltaTime; }
	}

	/// <summary>A new clock runs, whatever the last scene's clock left paused.</summary>
	private void Awake()
	{
		_instance = this;
		Unpause();
	}

	/// <summary>Moves the speed toward its target, at once or by the given step per second.</summary>
	private void Update()
	{
		float target = _slow ? SLOW_SPEED : NormalSpeed;
		if (_speed == target)
		{
			return;
		}
		if (_step == null)
		{
			_speed = target;
		}
		else
		{
			float move = _step.Value * Time.unscaledDeltaTime;
			_speed = Mathf.Abs(target - _speed) <= move ? target : _speed + (target > _speed ? move : -move);
		}
		apply();
	}

	private void apply()
	{
		Time.timeScale = _paused ? 0f : _speed;
		if (!_paused && SoundMaestro.Instance != null)
		{
			SoundMaestro.Instance.pitchSounds(_speed);
		}
	}

	public void Slow(bool p_slow, float? p_step)
	{
		_slow = p_slow;
		_step = p_step;
		Update();
	}

	public void DisableSlow(float p_step_per_second)
	{
		Slow(false, p_step_per_second);
	}

	public void Pause()
	{
		_paused = true;
		Utils2.Timer.paused = true;
		apply();
	}

	public void Unpause()
	{
		_paused = false;
		Utils2.Timer.paused = false;
		apply();
	}

	public void ResetTime()
	{
		_slow = false;
		_step = null;
		_speed = NormalSpeed;
		apply();
	}
}
