using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>Takes the rewarded video's result: a finished video continues the level, anything else ends it.</summary>
public class UnityAdsManager : MonoBehaviour
{
	/// <summary>Continues used in this level.</summary>
	public static int unityAdsRetrys;

	private static UnityAdsManager _instance;

	public static UnityAdsManager Instance
	{
		get { return _instance; }
	}

	private void Awake()
	{
		_instance = this;
	}

	public void UnityAdsResult(ShowResult result)
	{
		if (result == ShowResult.Finished)
		{
			ContinueAdsUI.Instance.onAdsFinish();
		}
		else
		{
			ContinueAdsUI.Instance.gotoGameOver();
		}
	}
}
