/*
 * Handles the level unlock popup: it can start a rewarded video and close itself, return to level
 * selection, or unlock an episode through the carousel menu.
 */
using UnityEngine;

public class UnlockLevelMenuLocalize : MonoBehaviour {
	public UILabel lbl;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnClickWatchVideo()
	{
		// The rewarded flag is set before the ad is requested.
		UnityAdsHelper.isRewardedAd=true;
		UnityAdsHelper.ShowAd("rewardedVideo");
		Destroy (this.gameObject);
	}

	public void btnCloseClicked()
	{
		GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELSELECTIONMENU);
	}

	public void bttnUnlockClicked()
	{
		// Episode 0 does nothing; 1 and 2 call UnlockEpisdoe with 3 and 2, then refresh the
		// overlay on the object tagged "EpisodeMenu".
		if(UserPrefs.currentFontEpisode == 0)
		{

		}
		else if(UserPrefs.currentFontEpisode == 1)
		{
			GameObject.FindGameObjectWithTag("EpisodeMenu").GetComponent<CarouselEventListenerNew>().UnlockEpisdoe(3);
			GameObject.FindGameObjectWithTag("EpisodeMenu").GetComponent<CarouselEventListenerNew>().updateOverlay();
		}
		else if(UserPrefs.currentFontEpisode == 2)
		{
			GameObject.FindGameObjectWithTag("EpisodeMenu").GetComponent<CarouselEventListenerNew>().UnlockEpisdoe(2);
			GameObject.FindGameObjectWithTag("EpisodeMenu").GetComponent<CarouselEventListenerNew>().updateOverlay();
		}
	}
}
