using System;
using UnityEngine.Advertisements;

/// <summary>
/// Shows the video ads; callers set isRewardedAd before ShowAd for a rewarded one.
/// </summary>
public static class UnityAdsHelper
{
	public static bool isRewardedAd;

	public static void ShowAd(string placement)
	{
		if (GameManager.ShowVideoAdToUser() && Advertisement.IsReady(placement))
		{
			Advertisement.Show(placement, new ShowOptions { resultCallback = HandleShowResult });
		}
		else
		{
			GameManager.Instance.UpdateUnityAdStatus(GameManager.UnityAdStatus.FAILED);
		}
	}

	static void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
			case ShowResult.Finished:
				// The time of the last watched video gates the next rewarded one.
				UserPrefs.adLastTime = DateTime.Now.ToBinary().ToString();
				UserPrefs.Save();
				GameManager.Instance.UpdateUnityAdStatus(GameManager.UnityAdStatus.FINISHED);
				break;
			case ShowResult.Skipped:
				GameManager.Instance.UpdateUnityAdStatus(GameManager.UnityAdStatus.SKIPPED);
				break;
			case ShowResult.Failed:
				GameManager.Instance.UpdateUnityAdStatus(GameManager.UnityAdStatus.FAILED);
				break;
		}
	}
}
