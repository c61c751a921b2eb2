/*
 * Handles the mode unlock popup: cancel returns to the earlier state, and watch video requests a
 * rewarded ad.
 */
using UnityEngine;

public class UnlockModesEventListner : MonoBehaviour {
	/// <summary>
	/// Static, so the value is shared by all instances.
	/// </summary>
	public static Constants.GAME_MODE mode;
	public GameObject label_free;
	public GameObject label_career;
	void Start () {
	}

	void Update () {
	
	}

	public void onClickCancel(){
		GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.Instance.GetPreviousGameState ());
	}
	public void onClickWatchVideo() {
		UnityAdsHelper.isRewardedAd = true;
		UnityAdsHelper.ShowAd ("rewardedVideo");
	}

	public void onClickUnlockMode() {
	}
}
