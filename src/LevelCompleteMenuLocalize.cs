/*
 * Runs the level-complete screen: on start it plays applause, hides the HUD, logs the completion,
 * adds the reward to the coin total and saves. Its buttons advance progress and load the next
 * level, go home, or retry, and OnDestroy shows the HUD again. Level 18 counts as the last level:
 * it shows only the second home button and moves progress on to episode 2, level 1.
 */
using GameAnalyticsSDK;
using UnityEngine;

public class LevelCompleteMenuLocalize : MonoBehaviour
{
	public UILabel levelCompleteCash;

	public UILabel timeBonusCash;

	public UILabel totalCash;

	public UILabel penalties;

	public GameObject nextBtn;

	public GameObject refreshBtn;

	public GameObject homeBtn1;

	public GameObject homebtn2;

	public GameObject Star1Filled;

	public GameObject Star2Filled;

	public GameObject Star3Filled;

	private bool isSoundChanged;

	/// <summary>
	/// Undoes Start's hiding of the HUD whenever the screen goes away. Sound is turned back on only
	/// if isSoundChanged was set.
	/// </summary>
	private void OnDestroy()
	{
		SubMenusManager.Instance.EnableHud();
		if (this.isSoundChanged)
		{
			this.isSoundChanged = false;
			UserPrefs.isSound = true;
		}
	}

	private void Start()
	{
		GameManager.Instance.ChangeState(GameManager.SoundState.APPLAUSESOUND);
		if (UserPrefs.currentLevel == 18)
		{
			this.nextBtn.SetActive(false);
			this.refreshBtn.SetActive(false);
			this.homeBtn1.SetActive(false);
			this.homebtn2.SetActive(true);
		}
		else
		{
			this.nextBtn.SetActive(true);
			this.refreshBtn.SetActive(true);
			this.homeBtn1.SetActive(true);
			this.homebtn2.SetActive(false);
		}
		// starsAgainstLevel is zero-based while currentLevel starts at 1, so level 3 reads entry
		// 2.
		GAManager.Instance.LogProgressionEvent(GAProgressionStatus.Complete, "indoor", "LevelComplete", "Level" + UserPrefs.currentLevel.ToString(), UserPrefs.starsAgainstLevel[UserPrefs.currentLevel - 1]);
		SubMenusManager.Instance.DisableHud();
		// Engine health left times 100, truncated, with a floor of 10: 0.456 gives 45, while 0.05
		// gives 5, which is raised to 10.
		int healthBonus = (int)(GameObject.FindGameObjectWithTag("Player").GetComponent<VehicleParent>().engine.HealthLeft * 100f);
		if (healthBonus < 10)
		{
			healthBonus = 10;
		}
		this.timeBonusCash.text = healthBonus.ToString();
		// For example, level 3 of episode 1 earns LEVELCOMPLETEREWARD + 15 + 70.
		int levelReward = Constants.LEVELCOMPLETEREWARD + UserPrefs.currentLevel * 5 + UserPrefs.currentEpisode * 70;
		this.levelCompleteCash.text = levelReward.ToString();
		this.totalCash.text = (healthBonus + levelReward).ToString();
		// Coins are granted and saved as soon as the screen starts, before any button is pressed.
		GameManager.Instance.AddCoins(healthBonus + levelReward);
		UserPrefs.Save();
	}

	public void bttnContinueClicked()
	{
		if (UserPrefs.currentLevel != 18)
		{
			UserPrefs.currentLevel++;
		}
		else
		{
			UserPrefs.currentEpisode = 2;
			UserPrefs.currentLevel = 1;
		}
		GameManager.Instance.ChangeState(GameManager.GameState.SHOWAD);
		SoundManager.Instance.StopLevelCompleteSound();
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOADING);
		StartCoroutine(MenuManager.Instance.LoadScene(1f));
	}

	public void bttnHomeClicked()
	{
		// Home advances progress the same way continue does.
		if (UserPrefs.currentLevel != 18)
		{
			UserPrefs.currentLevel++;
		}
		else
		{
			UserPrefs.currentEpisode = 2;
			UserPrefs.currentLevel = 1;
		}
		GameManager.Instance.ChangeState(GameManager.GameState.SHOWAD);
		SubMenusManager.Instance.DestroyHud();
		Resources.UnloadUnusedAssets();
		GameManager.Instance.ChangeState(GameManager.GameState.GAMEPLAYEXIT);
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
	}

	public void bttnTweetPressed()
	{
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.TWEETDAILOG);
	}

	private void playAnimationOnLabels()
	{
		// Slides the labels in from 10 units to the right over 0.5 and 0.7 seconds.
		// ignoretimescale keeps them moving even at time scale 0.
		iTween.MoveFrom(this.levelCompleteCash.gameObject, iTween.Hash(new object[]
		{
			"x",
			this.levelCompleteCash.gameObject.transform.position.x + 10f,
			"time",
			0.5,
			"ignoretimescale",
			true,
			"easetype",
			iTween.EaseType.easeInOutCubic
		}));
		iTween.MoveFrom(this.timeBonusCash.gameObject, iTween.Hash(new object[]
		{
			"x",
			this.timeBonusCash.gameObject.transform.position.x + 10f,
			"time",
			0.7,
			"ignoretimescale",
			true,
			"easetype",
			iTween.EaseType.easeInOutCubic
		}));
	}

	private void setEpisodeMessage()
	{
	}

	public void bttnRetry()
	{
		GameManager.Instance.ChangeState(GameManager.GameState.SHOWAD);
		UserPrefs.Save();
		// Normal time speed is set before the scene load, which starts one second later.
		Time.timeScale = 1f;
		Resources.UnloadUnusedAssets();
		SubMenusManager.Instance.DestroyHud();
		Resources.UnloadUnusedAssets();
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOADING);
		StartCoroutine(MenuManager.Instance.LoadScene(1f));
	}
}
