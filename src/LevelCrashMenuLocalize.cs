/*
 * Runs the level-failed screen: it hides the HUD, plays the fail sound, logs the failure and shows
 * either the button group with a skip option or the group without one. Its buttons retry, go to
 * vehicle selection, skip the level, or revive after a rewarded ad.
 */
using System;
using GameAnalyticsSDK;
using UnityEngine;

public class LevelCrashMenuLocalize : MonoBehaviour
{
	private UIPanel hudPanel;

	private bool isLevelSkip;

	public GameObject GrpOriginal;

	public GameObject GrpWithOutSkip;

	/// <summary>
	/// After a skip the HUD stays hidden; otherwise it is shown again.
	/// </summary>
	private void OnDestroy()
	{
		if (!this.isLevelSkip)
		{
			SubMenusManager.Instance.EnableHud();
		}
	}

	private void Start()
	{
		SubMenusManager.Instance.DisableHud();
		GameManager.Instance.ChangeState(GameManager.SoundState.LEVELFAILSOUND);
		GAManager.Instance.LogProgressionEvent(GAProgressionStatus.Fail, "indoor", "LevelFail", "Level" + UserPrefs.currentLevel.ToString(), 0);
		this.isLevelSkip = false;
		// Skip is hidden on the last level, or when the episode's unlocked count is above the
		// current level. With 5 unlocked, level 3 hides skip and level 5 shows it.
		if (UserPrefs.currentLevel == 18 || UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1] > UserPrefs.currentLevel)
		{
			this.GrpOriginal.SetActive(false);
			this.GrpWithOutSkip.SetActive(true);
		}
		else
		{
			this.GrpOriginal.SetActive(true);
			this.GrpWithOutSkip.SetActive(false);
		}
		UserPrefs.Save();
	}

	private void OnEnable()
	{
		// Repeats Start's choice each time the menu becomes active again.
		if (UserPrefs.currentLevel == 18 || UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1] > UserPrefs.currentLevel)
		{
			this.GrpOriginal.SetActive(false);
			this.GrpWithOutSkip.SetActive(true);
		}
		else
		{
			this.GrpOriginal.SetActive(true);
			this.GrpWithOutSkip.SetActive(false);
		}
	}

	private void Update()
	{
	}

	public void btnSkipClicked()
	{
		this.isLevelSkip = true;
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELSKIP);
	}

	public void bttnContinue()
	{
		GameManager.Instance.ChangeState(GameManager.GameState.SHOWAD);
		UserPrefs.adCounter++;
		SoundManager.Instance.vehicleEngineSoundSource.volume = 0f;
		Resources.UnloadUnusedAssets();
		GameManager.Instance.ChangeState(GameManager.GameState.GAMEPLAYEXIT);
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.VEHICLESELECTIONMENU);
	}

	public void bttnRetry()
	{
		GameManager.Instance.ChangeState(GameManager.GameState.SHOWAD);
		UserPrefs.Save();
		Time.timeScale = 1f;
		Resources.UnloadUnusedAssets();
		SubMenusManager.Instance.DestroyHud();
		Resources.UnloadUnusedAssets();
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOADING);
		StartCoroutine(MenuManager.Instance.LoadScene(1f));
	}

	public void btnRevive()
	{
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.REVIVE);
		UnityAdsHelper.isRewardedAd = true;
		UnityAdsHelper.ShowAd("rewardedVideo");
		// The menu removes itself right after the ad is requested.
		Destroy(gameObject);
	}
}
