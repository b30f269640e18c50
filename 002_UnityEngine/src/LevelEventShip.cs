using System.Collections;
using UnityEngine;

/// <summary>
/// The ship of a level's end (Level_End_Ship_Going) or of a continue (Level_Continue_Ship_Coming).
/// The end ship marks the end event at once, and once it has flown the squadron out it shows the
/// good-job screen (which first reads the best saved so far) and ends the level. The continue ship
/// brings the squadron back, then the level goes on.
/// </summary>
public class LevelEventShip : MonoBehaviour
{
	public enum Kind
	{
		End,
		Continue
	}

	public Kind kind;
	public float FlightDuration = 2f;

	private void OnEnable()
	{
		if (kind == Kind.End)
		{
			Director.endEventActivated = true;
		}
		StartCoroutine(fly());
	}

	private IEnumerator fly()
	{
		yield return new WaitForSeconds(FlightDuration);
		if (kind == Kind.End)
		{
			GoodJobUI.Instance.showGoodJob();
			Director.Instance.endGame();
		}
		else
		{
			Director.Instance.GameBegin();
		}
		GetComponent<PooledGameobject>().Dispose();
	}
}
