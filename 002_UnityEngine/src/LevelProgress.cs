using System.Collections;
using UnityEngine;

/// <summary>Runs the start of a level: GameStart, then GameBegin once the squadron has flown in.</summary>
public class LevelProgress : MonoBehaviour
{
	private const float INTRO_DURATION = 2f;

	private static LevelProgress _instance;

	public static LevelProgress Instance
	{
		get { return _instance; }
	}

	private void Awake()
	{
		_instance = this;
	}

	public void init()
	{
		StopAllCoroutines();
		StartCoroutine(startSequence());
	}

	private IEnumerator startSequence()
	{
		// One frame first, so the whole scene is awake.
		yield return null;
		Director.Instance.GameStart();
		yield return new WaitForSeconds(INTRO_DURATION);
		Director.Instance.GameBegin();
	}
}
