using UnityEngine.Advertisements;

public class AdsManager : SingeltonBase<AdsManager>
{
	/// <summary>
	/// Called on every state change; shows an interstitial only in SHOWAD and while ads are on.
	/// </summary>
	public void DisplayAd()
	{
		if (GameManager.Instance.GetCurrentGameState() == GameManager.GameState.SHOWAD && !UserPrefs.isIgnoreAds)
		{
			Advertisement.Show();
		}
	}
}
