using GameAnalyticsSDK;

/// <summary>
/// Passes the game's analytics events on to GameAnalytics.
/// </summary>
public class GAManager : SingeltonBase<GAManager>
{
	public void LogDesignEvent(string eventName)
	{
		GameAnalytics.NewDesignEvent(eventName);
	}

	public void LogProgressionEvent(GAProgressionStatus status, string progression01, string progression02, string progression03, int score)
	{
		GameAnalytics.NewProgressionEvent(status, progression01, progression02, progression03, score);
	}

	public void LogBusinessEvent(int amount, string itemType, string itemId, string receipt, string signature)
	{
		GameAnalytics.NewBusinessEvent(amount, itemType, itemId, receipt, signature);
	}
}
