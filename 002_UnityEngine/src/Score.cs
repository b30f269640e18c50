using UnityEngine;

/// <summary>
/// The level score. Each scoring event in a chain raises the multiplier by one; a chain ends when no
/// event comes for CHAIN_DURATION seconds, and its multiplier goes to the achievements.
/// </summary>
public class Score : MonoBehaviour
{
	private const float CHAIN_DURATION = 2f;

	private static Score _instance;

	public static Score Instance
	{
		get { return _instance; }
	}

	public int score { get; private set; }

	private float _multiplier;
	private float _since_last_event;

	private void Awake()
	{
		_instance = this;
	}

	private void Update()
	{
		if (_multiplier > 0f)
		{
			_since_last_event += Time.deltaTime;
			if (_since_last_event > CHAIN_DURATION)
			{
				EndChain();
			}
		}
	}

	public void PushScoringEvent(float p_value)
	{
		_multiplier++;
		_since_last_event = 0f;
		score += (int)(p_value * _multiplier);
	}

	public void EndChain()
	{
		if (_multiplier > 0f)
		{
			AchievementManager.checkMultiplyAchievements(_multiplier);
		}
		_multiplier = 0f;
	}

	public void resetScore()
	{
		score = 0;
		_multiplier = 0f;
	}
}
