// Stand-in for Unity Ads (namespace UnityEngine.Advertisements). Not Unity's code: no ad is
// shown, each request is logged with Debug.Log. A rewarded ad (one shown with ShowOptions)
// reports its result at once: Finished, unless a test set resultForTests.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static ShowResult resultForTests = ShowResult.Finished;

		public static bool IsReady(string placementId)
		{
			return true;
		}

		public static void Show()
		{
			Debug.Log("Advertisement: showing an interstitial ad");
		}

		public static void Show(string placementId, ShowOptions options)
		{
			Debug.Log("Advertisement: showing ad " + placementId);
			if (options != null && options.resultCallback != null)
			{
				ShowResult result = resultForTests;
				Debug.Log("Advertisement: ad " + placementId + " " + result);
				options.resultCallback(result);
			}
		}
	}
}
