/*
 * Offers to skip the current level for 500 coins. Skip either spends the coins and advances the
 * saved progress, or records how many coins are missing and switches to OUTOFCOINS. No returns to
 * the earlier state, redirecting an out-of-coins return to CRASHED. The HUD is hidden while the
 * popup exists and shown again when it is destroyed.
 */
using UnityEngine;

public class SkipLevelMenuListenerNew : MonoBehaviour {

	public UILabel coinslbl;
	// Use this for initialization
	void Start () {
		SubMenusManager.Instance.DisableHud ();
		coinslbl.text = (500).ToString();
	}
	void OnDestroy() {
		SubMenusManager.Instance.EnableHud ();	
	}
	// Update is called once per frame
	void Update () {

	}

	public void onClickNo() {
		SoundManager.Instance.PlayAudio();
		Resources.UnloadUnusedAssets ();
		// Going back to OUTOFCOINS would reopen the coin popup, so the return target becomes
		// CRASHED.
		if (GameManager.Instance.GetPreviousGameState() == GameManager.GameState.OUTOFCOINS) {
			GameManager.Instance.SetPreviousGameState(GameManager.GameState.CRASHED);
		}
		GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.Instance.GetPreviousGameState ());
	}

	public void onClickSkip() {
		SoundManager.Instance.PlayAudio();
		if (UserPrefs.totalCoins >= 500) {
			SkipLevel();
		} else {
			// Records the shortfall, e.g. 320 coins gives CoinsReq 180.
			UserPrefs.CoinsReq=500-UserPrefs.totalCoins;
			GameManager.Instance.ChangeState (GameManager.GameState.OUTOFCOINS);
		}
	}

	private void SkipLevel()
	{
		GameManager.Instance.SubtractCoins(500);
		// currentLevel is 1-based, so its stars are read at currentLevel-1.
		GAManager.Instance.LogProgressionEvent (GameAnalyticsSDK.GAProgressionStatus.Complete, "indoor", "LevelSkipped", "Level"+UserPrefs.currentLevel,UserPrefs.starsAgainstLevel[UserPrefs.currentLevel-1]);
		// unlockLevelsArrays and currentEpisode are 1-based per episode. Only skipping the furthest
		// unlocked level unlocks the next one; passing 18 wraps to level 1.
		if (UserPrefs.unlockLevelsArrays [UserPrefs.currentEpisode - 1] == UserPrefs.currentLevel) {
			UserPrefs.unlockLevelsArrays [UserPrefs.currentEpisode - 1]++;
		}
		// Example: episode 2 with 18 unlocked, skipping level 18 gives 19, which wraps to 1, sets
		// episodeUnlockArray[2] and unlockedEpisodeNumber 3, and currentLevel becomes 1.
		if (UserPrefs.unlockLevelsArrays [UserPrefs.currentEpisode - 1] > 18) {
			UserPrefs.unlockLevelsArrays [UserPrefs.currentEpisode - 1] = 1;
			// The last episode has no next entry, so it only wraps.
			if (UserPrefs.currentEpisode < UserPrefs.episodeUnlockArray.Length) {
				UserPrefs.episodeUnlockArray [UserPrefs.currentEpisode] = true;//1 for currentEpisode as previous
				UserPrefs.isNewEpisodeUnlocked = true; //for epsidoes list based on players progression
				UserPrefs.unlockedEpisodeNumber = (UserPrefs.currentEpisode + 1); //for epsidoes list based on players progression
			}
		}
		// The player continues from the furthest unlocked level, which is 1 after a wrap.
		UserPrefs.currentLevel = UserPrefs.unlockLevelsArrays [UserPrefs.currentEpisode - 1];
		UserPrefs.Save ();
		Resources.UnloadUnusedAssets ();
		// Leaves gameplay, shows an ad, then plays the click and opens level selection.
		GameManager.Instance.ChangeState (GameManager.GameState.GAMEPLAYEXIT);
		GameManager.Instance.ChangeState (GameManager.GameState.SHOWAD);
		GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELSELECTIONMENU);
		if (UserPrefs.isAudioDisabled) {
			UserPrefs.isSound = true;
			UserPrefs.isAudioDisabled = false;
		}
	}

	private void NextLevel() {
		if(UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode-1] == UserPrefs.currentLevel) {
			UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode-1] ++;
		}
		if(UserPrefs.currentLevel + 1 > 18) {
			if(UserPrefs.currentEpisode < UserPrefs.unlockLevelsArrays.Length) {
				GameManager.Instance.ChangeState (GameManager.GameState.GAMEPLAYEXIT);
				GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.EPISODEUNLOCK);
				UserPrefs.episodeUnlockArray[UserPrefs.currentEpisode]=true;
				UserPrefs.Save();
			}
			else {
				GameManager.Instance.ChangeState (GameManager.GameState.GAMEPLAYEXIT);
				GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
				Application.LoadLevel("MenusScene");
			}
		} else {
			UserPrefs.currentLevel++;
			UserPrefs.adCounter++;
			if(MenuManager.Instance.isVehicleMenuPresent) {
				GameManager.Instance.ChangeState (GameManager.GameState.GAMEPLAYEXIT);
				GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.VEHICLESELECTIONMENU);
				Application.LoadLevel("MenusScene");
			}else {
				Destroy (GameObject.FindGameObjectWithTag ("LevelSkip"));
				Destroy (GameObject.FindGameObjectWithTag ("Hud"));
				Resources.UnloadUnusedAssets ();
				GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
				StartCoroutine (MenuManager.Instance.LoadScene (0f));
			}
		}
	}
}
