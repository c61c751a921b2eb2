using System;
using System.Collections;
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
			Report(GameManager.UnityAdStatus.FAILED);
		}
	}

	// The result, a refusal included, reaches the game on the next frame, as the ads SDK reports it
	// after ShowAd returns: the caller has closed its own popup by then.
	static void Report(GameManager.UnityAdStatus status)
	{
		GameManager.Instance.StartCoroutine(ReportLater(status));
	}

	static IEnumerator ReportLater(GameManager.UnityAdStatus status)
	{
		yield return null;
		GameManager.Instance.UpdateUnityAdStatus(status);
	}

	static void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
			case ShowResult.Finished:
				// The time of the last watched video gates the next rewarded one.
				UserPrefs.adLastTime = DateTime.Now.ToBinary().ToString();
				UserPrefs.Save();
				Report(GameManager.UnityAdStatus.FINISHED);
				break;
			case ShowResult.Skipped:
				Report(GameManager.UnityAdStatus.SKIPPED);
				break;
			case ShowResult.Failed:
				Report(GameManager.UnityAdStatus.FAILED);
				break;
		}
	}
}
