/*
 * Handles the main menu buttons. A mode button either sets Constants.GameMode and moves on to the
 * next menu, or, when that mode's slot in modesUnlockArray is false, opens the unlock screen and
 * names the mode through UnlockModesEventListner.mode. Most other buttons log a design event and
 * then change the game state or open an external page. Every frame, Update copies the coin total
 * to its label and shows the gift icon while DailyRewards reports a claimable day; OnEnable
 * refreshes that value by calling CheckRewards.
 */
using UnityEngine;
using com.niobiumstudios.dailyrewards;

public class MainMenuEventListner : MonoBehaviour {
	#region PUBLIC VAR
	
	private GameObject animation;
	public GameObject socialPanel;
	public GameObject SocialBtn;
	/// <summary>
	/// Set once the share panel has slid out; after that, ShowSharePanel ignores further taps.
	/// </summary>
	private bool isSharePanelShown=false;
	
	public UILabel coinsLabel;
	public GameObject modeunlockPopup;
	public GameObject unlockAllBtn;
    public GameObject restoreBtn;
    public GameObject GiftIcon;
    public GameObject moreGamespanel;
	
	public GameObject FunlockSprite;
	public GameObject KidslockSprite;
	public GameObject InvinciblelockSprite;
    public GameObject FreelockSprite;
    public GameObject FreeSprite;
	#endregion PUBLIC VAR
	#region MONO BEHAVIOUR
	// Use this for initialization
	void Start () {
		// Audio is unmuted and started here only when sound is enabled in the stored settings.
		if (UserPrefs.isSound) {
			GameManager.Instance.ChangeState(GameManager.SoundState.UNMUTESOUND);
			SoundManager.Instance.PlayAudio();
		}
        moreGamespanel.SetActive(false);
	}


    void OnEnable()
    {
       
        // Rechecks every time the menu becomes active, so availableReward, which Update reads for
        // the gift icon, reflects the time that passed while the player was elsewhere.
        DailyRewards.instance.CheckRewards();
    }


	void Awake()
	{

    }
	
    //Hide the unlock all and restore buttons once everything is unlocked
    public void RefreshStatus()
    {

        // Does nothing while anything is still locked, so both buttons keep whatever active state
        // they already had.
        if (UserPrefs.isAllUnlocked)
        {
            unlockAllBtn.SetActive(false);
            restoreBtn.SetActive(false);
        }
	}

	void Update () 
	{
		coinsLabel.text =  UserPrefs.totalCoins.ToString();
        // SetActive is called only when the icon's state actually needs to change, not on every
        // frame.
        if (DailyRewards.instance.availableReward > 0 && !GiftIcon.activeInHierarchy)
        {
            GiftIcon.SetActive(true);
        }
        else if (DailyRewards.instance.availableReward <= 0 && GiftIcon.activeInHierarchy)
        {
            GiftIcon.SetActive(false);
        }
			
	}

	#endregion MONO BEHAVIOUR

	#region Button Listeners

	/// <summary>
	/// Play Button Event listener
	/// </summary>
	public void Play() 
	{
		GAManager.Instance.LogDesignEvent("MainMenu:Play");
		MenuManager.Instance.SwitchNextMenu(); 
		// The click sound plays only when sound is on, and it is played directly on the effects
		// source rather than through a state change.
		if(UserPrefs.isSound)
			SoundManager.Instance.gamePlayEffectsSource.PlayOneShot(SoundManager.Instance.buttonClickSound);
	}

	/// <summary>
	/// Settings Button Event Listener
	/// </summary>
	public void ShowSettings() 
	{
		GAManager.Instance.LogDesignEvent("MainMenu:Settings");
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.LEVELSETTINGS);
	}
	
	public void ShowSharePanel()
	{
		if(!isSharePanelShown)
		{
			// Disabling the collider, together with isSharePanelShown, blocks any further taps
			// once the panel starts sliding.
			SocialBtn.GetComponent<BoxCollider>().enabled = false;
			socialBtnAction(true);
			isSharePanelShown = true;
		}
	}

    /// <summary>
    /// Show Daily Reward pop up
    /// </summary>
    public void onClickDailyReward()
    {
        GAManager.Instance.LogDesignEvent("MainMenu:DailyReward");
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.DAILYREWARD);

    }
	
	/// <summary>
	/// Show Shop Event Listener
	/// </summary>
	public void ShowShopMenu()
	{
		GAManager.Instance.LogDesignEvent("MainMenu:Shop");
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
	}

    /// <summary>
    /// Show more games panel
    /// </summary>
    public void MoreGames()
    {
        GAManager.Instance.LogDesignEvent("MainMenu:MoreGames");
        // Opens a store search in the store app that matches the build, then closes the
        // confirmation panel.
        if (UserPrefs.isAmazonBuild)
        {

            Application.OpenURL("amzn://apps/android?s=com.brilaro");
        }
        else
        {
            Application.OpenURL("market://search?q=brilaro");

          
        }
        OnClickMoreGamesNO();
    }

    /// <summary>
    /// Opens the confirmation panel; its yes button leads to MoreGames and its no button closes it.
    /// </summary>
    public void OnClickMoreGames()
    {
        moreGamespanel.SetActive(true);
    }
    public void OnClickMoreGamesNO()
    {
        moreGamespanel.SetActive(false);
         
    }
    public void OnClickMoreGamesYes()
    {
        MoreGames();
    }

	/// <summary>
	/// Facebook Event Listener
	/// </summary>
	public void Fb() 
	{
		GAManager.Instance.LogDesignEvent("MainMenu:Facebook");
		Application.OpenURL("http://www.facebook.com/examplegamestudio");
	}

	/// <summary>
	/// Twitter Event Listener
	/// </summary>
	public void Tweet()
	{
		GAManager.Instance.LogDesignEvent("MainMenu:Twitter");
		Application.OpenURL("http://www.twitter.com/Brilaro");
	}
	
	/// <summary>
	/// Normal Mode Event Menu
	/// </summary>
	public void NormalModeClicked()
	{
		// Normal mode has no unlock check.
		Constants.GameMode=Constants.GAME_MODE.OUTSIDEDERBY;
		GAManager.Instance.LogDesignEvent("MainMenu:NormalMode");
		MenuManager.Instance.SwitchNextMenu();
		if(UserPrefs.isSound)
			SoundManager.Instance.gamePlayEffectsSource.PlayOneShot(SoundManager.Instance.buttonClickSound);
	}
	
	/// <summary>
	/// Fun Mode Event Menu
	/// </summary>
	public void FunModeClicked()
	{
		// Unlock slots by mode: 1 is free, 2 is fun, 3 is invincible and 4 is kids; slot 0 is not
		// read here.
		if(UserPrefs.modesUnlockArray[2])
		{
			Constants.GameMode = Constants.GAME_MODE.FUN;
			GAManager.Instance.LogDesignEvent("MainMenu:FunMode");
			MenuManager.Instance.SwitchNextMenu();
			if(UserPrefs.isSound)
				SoundManager.Instance.gamePlayEffectsSource.PlayOneShot(SoundManager.Instance.buttonClickSound);
		}
		else
		{
			// The unlock screen reads this static value to know which mode was requested.
			GameManager.Instance.ChangeState(GameManager.GameState.UNLOCKMODES);
			UnlockModesEventListner.mode=Constants.GAME_MODE.FUN;
			
		}
	}

    public void FreeModeClicked()
    {
        if (UserPrefs.modesUnlockArray[1])
        {
            Constants.GameMode = Constants.GAME_MODE.FREE;
            GAManager.Instance.LogDesignEvent("MainMenu:FreeMode");
            MenuManager.Instance.SwitchNextMenu();
            if (UserPrefs.isSound)
                SoundManager.Instance.gamePlayEffectsSource.PlayOneShot(SoundManager.Instance.buttonClickSound);
        }
        else
        {
            GameManager.Instance.ChangeState(GameManager.GameState.UNLOCKMODES);
            UnlockModesEventListner.mode = Constants.GAME_MODE.FREE;

        }
    }
	
	/// <summary>
	/// Kids Mode Event Menu
	/// </summary>
	public void KidsModeClicked()
	{
		// Kids mode is gated by slot 4 of the unlock array, its own slot.
		if(UserPrefs.modesUnlockArray[4])
		{
			Constants.GameMode = Constants.GAME_MODE.KIDS;
			GAManager.Instance.LogDesignEvent("MainMenu:KidsMode");
			MenuManager.Instance.SwitchNextMenu();
			if(UserPrefs.isSound)
				SoundManager.Instance.gamePlayEffectsSource.PlayOneShot(SoundManager.Instance.buttonClickSound);
		}
		else
		{
			GameManager.Instance.ChangeState(GameManager.GameState.UNLOCKMODES);
			UnlockModesEventListner.mode=Constants.GAME_MODE.KIDS;
			
		}
	}
	
	/// <summary>
	/// Invincible Mode Event Menu
	/// </summary>
	public void InvincibleModeClicked()
	{
		if(UserPrefs.modesUnlockArray[3])
		{
			Constants.GameMode = Constants.GAME_MODE.INVINCIBLE;
			GAManager.Instance.LogDesignEvent("MainMenu:InvincibleMode");
			MenuManager.Instance.SwitchNextMenu();
			if(UserPrefs.isSound)
				SoundManager.Instance.gamePlayEffectsSource.PlayOneShot(SoundManager.Instance.buttonClickSound);
		}
		else
		{
			GameManager.Instance.ChangeState(GameManager.GameState.UNLOCKMODES);
			UnlockModesEventListner.mode=Constants.GAME_MODE.INVINCIBLE;
		}
	}
	
	/// <summary>
	/// Restore Event Listener
	/// </summary>
	public void onClickRestore() 
	{
        // Restore and unlock-all act only while something is still locked.
        if(!UserPrefs.isAllUnlocked)
		    GameManager.Instance.Restore();
	}

	/// <summary>
	/// Unlock All Event Listener
	/// </summary>
	public void onClickUnlockAll() 
	{
	    if(!UserPrefs.isAllUnlocked)
			GameManager.Instance.ChangeState(GameManager.GameState.UNLOCKALL);
	}

	public void onClickQueryInventory() {
	}

    #endregion Button Listeners
    #region Private Methods
    /// <summary>
	/// Will run buttons animation according to its Press & Relese state
	/// </summary>
	/// <param name="isPressed">
	/// Pass Bool which will inticate true if button is pressed 
	/// or false if button is released
	/// </param>
	void socialBtnAction(bool isPressed)
	{
		// Over 0.4 seconds, the panel moves 0.8 world units down when pressed and up when
		// released. The move is relative to its current position, so calls must alternate to bring
		// the panel back to its starting height.
		if(isPressed)
		{
            SocialBtn.GetComponentInChildren<UISprite>().spriteName = "share-p";
			iTween.MoveTo(socialPanel, iTween.Hash("y", socialPanel.transform.position.y -0.8f, 
			                                       "time", 0.4, "easetype", iTween.EaseType.easeInOutCubic));
		}
		else
		{
			SocialBtn.GetComponentInChildren<UISprite>().spriteName = "share-up";
			iTween.MoveTo(socialPanel, iTween.Hash(
				"y", socialPanel.transform.position.y + 0.8f, "time", 0.4, "easetype", iTween.EaseType.easeInOutCubic));
		}
	}

	/// <summary>
	/// Will close the panel when cross button is clicked.
	/// </summary>
	public void onClickCross()
	{
		// Hides the mode unlock popup only if it is currently open.
		if(modeunlockPopup.activeSelf)
			modeunlockPopup.SetActive(false);
	}
	#endregion Private Methods

}
