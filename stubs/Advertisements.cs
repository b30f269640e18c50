// Stand-in for the rewarded-video ad service (UnityEngine.Advertisements): no video is fetched;
// Show reports the video finished.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		public static void Show(string zoneId, ShowOptions options)
		{
			Debug.Log("[ads] video " + zoneId + " finished");
			options?.resultCallback?.Invoke(ShowResult.Finished);
		}
	}
}
