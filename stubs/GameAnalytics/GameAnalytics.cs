// Stand-in for the GameAnalytics SDK (namespace GameAnalyticsSDK). Not the SDK's code: it sends
// nothing anywhere, it logs each event as one line with Debug.Log.
using UnityEngine;

namespace GameAnalyticsSDK
{
	public enum GAProgressionStatus
	{
		Complete,
		Fail
	}

	public static class GameAnalytics
	{
		public static void NewDesignEvent(string eventName)
		{
			Debug.Log("GameAnalytics design: " + eventName);
		}

		public static void NewProgressionEvent(GAProgressionStatus status, string progression01, string progression02, string progression03, int score)
		{
			Debug.Log("GameAnalytics progression: " + status + " " + progression01 + ":" + progression02 + ":" + progression03 + " score " + score);
		}

		public static void NewBusinessEvent(int amount, string itemType, string itemId, string receipt, string signature)
		{
			Debug.Log("GameAnalytics business: " + itemType + ":" + itemId + " amount " + amount
				+ (string.IsNullOrEmpty(receipt) ? " (no receipt)" : " (with receipt)"));
		}
	}
}
