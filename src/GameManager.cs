/*
 * A singleton that holds the current and previous game state and the current sound state, and
 * turns requested state changes into menu switches, ad requests and saved progress.
 * ChangeState(GameState) is the main path: it records the old state, asks for an ad, loads
 * UserPrefs on its first call, may swap the requested state for a vehicle reward or rate prompt,
 * and then passes the final state to SubMenusManager. The purchase and rewarded video callbacks
 * change coins and unlocks in UserPrefs, save them, and then show a result popup or call
 * ChangeState again. UserPrefs is the shared store that all these paths read and save.
 */
using UnityEngine;
using System;
using System.Globalization;
using DG.Tweening;


public class GameManager : SingeltonBase<GameManager>
{
    /// <summary>
    /// Changed only by SetGameState, which copies the outgoing current state here, or directly by
    /// SetPreviousGameState.
    /// </summary>
    private GameState previousGameState;
    private GameState currentGameState = GameState.INTRO;
    private SoundState currentSoundState;
    /// <summary>
    /// True until the first ChangeState(GameState) call, which uses it to run UserPrefs.Load once
    /// per run.
    /// </summary>
    private bool gameLaunch = true;
    
	
	/// <summary>
	/// Ad outcomes passed to UpdateUnityAdStatus; LOADED and DISPLAYED end that method early, and
	/// the others can grant a reward or restore the earlier state.
	/// </summary>
	public enum UnityAdStatus
	{
		LOADED,
		DISPLAYED,
		FINISHED,
		SKIPPED,
		FAILED
	}

    public delegate void StateHandler(GameState state);

	public enum GameState
    {
        INTRO,
        MAINMENU,
        EPISODEMENU,
        MODESELECTIONMENU,
        VEHICLESELECTIONMENU,
        CRASHED,
        PAUSED,
        GAMEPLAY,     
        RATEUS,
        LEVELENJOY,
        OUTOFCOINS,
        STORE,
        LEVELCOMPLETE,
        LEVELSKIP,
        LEVELSETTINGS,
        LEVELSHOP,
        LEVELEXIT,
        EPISODEUNLOCK,
        LOADING,
        REWARDMENU,
        UNLOCKMODES,
        UNLOCKALL,
		UNLOCKALLLEVELS,
        LOCKEDLEVELUNLOCK,		
		OUTOFCOINSENGINEUPGRADE,
		OUTOFCOINSSTEERINGUPGRADE,
		OUTOFCOINSBRAKESUPGRADE,
		OUTOFCOINSTYRESUPGRADE,
		OUTOFCOINSWHEELUPGRADE,
		OUTOFCOINSHANDLINGUPGRADE,
		CONFIRMENGINEUPGRADE,
		CONFIRMSTEERINGUPGRADE,
		CONFIRMBRAKESUPGRADE,
	    CONFIRMTYRESUPGRADE,
		CONFIRMCOLORUPGRADE,
		CONFIRMWHEELUPGRADE,
		CONFIRMHANDLINGUPGRADE,
		VEHICLEUNLOCK,
		DISABLEHUD,
		LEVELCONTINUE,
		GAMEPLAYEXIT,
		TWEETDAILOG,
		SHOWAD,
        NEWEPISODEUNLOCKED,
		LEVELSELECTIONMENU,
		LEVELSELECTION_SCROLLABLE,
        NOREWARD,
        REWARDEDVIDEO,
        NEWVEHICLEUNLOCKED,
        MODEUNLOCKED,
        EPISODELOCKED,
        FREECOINS,
        LEVELNOTUNLOCKED,
        REVIVE,
        LEVELOUTOFTIME,
        DAILYREWARD
        
    }

    public enum SoundState
    {
        BUTTONCLICKSOUND,
        LEVELFAILSOUND,
        LEVELSUCCESSSOUND,
        POPUPSOUND,
        VEHICLECRASHSOUND,
        VEHICLESTARTSOUND,
        MUTESOUND,
        UNMUTESOUND,
        IAPSUCCESSSOUND,
        APPLAUSESOUND,
        WATERSPLASHSOUND,
        IAPORUPGRADESUCCESSSOUND,
        COINSADD,
        COINSDEDUCT,
        KILL,
        SHOUTSOUND,
        EXPLODE,
        POLICESIREN,
        THIEFFALL,
        THIEFCRYING,
        PICKaTHING,
        NONE,

    }

    /// <summary>
    /// The splash event is logged only on a device's first launch, because the flag is set to false
    /// and saved right away.
    /// </summary>
    void Start()
    {
        if(UserPrefs.isAppFirstLaunch)
        {
            GAManager.Instance.LogDesignEvent("GameLaunch:Splash");
            UserPrefs.isAppFirstLaunch = false;
            UserPrefs.Save();
        }
    }
  public  GameState GetCurrentGameState()
    {
        return currentGameState;
    }
  public  GameState GetPreviousGameState()
    {
        return previousGameState;
    }
  /// <summary>
  /// This setter and SetCurrentGameState write one field each and switch no menu, unlike
  /// ChangeState. Because they skip SetGameState, the previous and current states are not shifted.
  /// </summary>
  public  void SetPreviousGameState(GameState state)
    {
        previousGameState = state;
    }
  public  void SetCurrentGameState(GameState state)
    {
        currentGameState = state;
    }
    public SoundState GetSoundState()
    {
        return currentSoundState;
    }

    /// <summary>
    /// Moves the current state into previous before storing the new one. ChangeState may call this
    /// twice. For example, LEVELCOMPLETE requested from GAMEPLAY with the vehicle reward due gives
    /// previous GAMEPLAY and then LEVELCOMPLETE, with current ending as NEWVEHICLEUNLOCKED.
    /// </summary>
    private void SetGameState(GameState state)
    {
        previousGameState = currentGameState;
        currentGameState = state;
    }

    private void SetSoundState(SoundState state)
    {
        currentSoundState = state;
    }


    /// <summary>
    /// The state finally shown can differ from the argument, because the vehicle reward and rate
    /// prompt checks below replace it before SwitchMenu is called.
    /// </summary>
    public void ChangeState(GameState state)
    {
        if (state == GameState.GAMEPLAYEXIT)
        {
            // Leaving gameplay loads the menu scene. The menu music starts only when sound is
            // enabled.
            Application.LoadLevel("MenusScene");
            if(UserPrefs.isSound)
            SoundManager.Instance.PlayMenuBgSound();
        }
        SetGameState(state);
        // An ad is requested on every state change, including each nested ChangeState call made
        // from the ad and purchase callbacks.
        AdsManager.Instance.DisplayAd();

        if (gameLaunch)
        {
        	gameLaunch = false;
			// Loading happens after SetGameState, so the first state change of a run is recorded
			// before the saved data is read.
			UserPrefs.Load();
		}

        // currentEpisode is 1-based, so episode 1 reads index 0. When that episode's unlock count
        // is exactly 4, vehicle slot 1 is unlocked and the reward screen replaces the requested
        // state. The isVehicleRewarded flag makes this happen at most once.
        if (UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1] == 4 && !UserPrefs.isVehicleRewarded)
        {
            UserPrefs.vehicleUnlockArray[1] = true;
            SetGameState(GameState.NEWVEHICLEUNLOCKED);
            state = GameState.NEWVEHICLEUNLOCKED;
            UserPrefs.isVehicleRewarded = true;
        }

        // On every third counted level (counter 0, 3, 6...), LEVELCOMPLETE is swapped for
        // LEVELENJOY unless the player just came from RATEUS, has rated, or chose never. Because
        // state changes here, the counter below would not count this level, so it is advanced here.
        if (UserPrefs.currentLevelForRateUs%3==0 && state == GameState.LEVELCOMPLETE && previousGameState != GameState.RATEUS && !UserPrefs.isRatesUS  && !UserPrefs.RateUsNeverClicked)
        {
            SetGameState(GameState.LEVELENJOY);
            state = GameState.LEVELENJOY;
            UserPrefs.currentLevelForRateUs++;
        }
        // Counts only levels completed straight from GAMEPLAY. With a counter of 2, that
        // completion shows LEVELCOMPLETE (2 is not a multiple of 3) and raises the counter to 3,
        // so the next such completion is checked for the rate prompt.
        if(state==GameState.LEVELCOMPLETE && GetPreviousGameState() ==GameState.GAMEPLAY )
        {
            UserPrefs.currentLevelForRateUs++;
        }
	
        SubMenusManager.Instance.SwitchMenu(state);
    }
	
    /// <summary>
    /// The sound state is set before PlaySound, which is called without an argument.
    /// </summary>
    public void ChangeState(SoundState soundState)
    {
        SetSoundState(soundState);
        SoundManager.Instance.PlaySound();

    }

    /// <summary>
    /// The sound plays before the game state changes.
    /// </summary>
    public void ChangeState(SoundState soundState,GameState gameState)
    {
        ChangeState(soundState);
        ChangeState(gameState);

    }

    public void PurchasePackage(string package)
    {
        StoreManager.Instance.PurchasePackage(package);
    }

    public void Restore()
    {
        StoreManager.Instance.RestoreCompletedTransactions();
    }

    /// <summary>
    /// Adds to both the spendable balance and the lifetime collected total, then saves right away.
    /// </summary>
    public void AddCoins(int coins)
    {
        UserPrefs.totalCoins += coins;
        UserPrefs.coinsCollected += coins;
        UserPrefs.Save();
    }

    /// <summary>
    /// Maps a store product ID to its coin amount. Unknown IDs return 0, and so does the shields
    /// and missiles package. The same table is repeated in AddCoins(string), so the two must be
    /// changed together.
    /// </summary>
    public int GetPackageCoins(string package)
    {
        switch (package)
        {

            case ("com.brilaro.monster.truck.derby.100000coins"):

                 return 100000;
                 
            case ("com.brilaro.monster.truck.derby.40000coins"):

                return 40000;
                 
            case ("com.brilaro.monster.truck.derby.15000coins"):

                return 15000;
                    
            case ("com.brilaro.monster.truck.derby.5000coins"):

                return 5000;
                 
            case ("com.brilaro.monster.truck.derby.2000coins"):

                return 2000;
                

            default:

                return 0;             
        }
    }

    /// <summary>
    /// An unrecognised package adds 0 coins but still saves.
    /// </summary>
    public void AddCoins(string package)
    {
        int coins = 0;

        switch (package)
        {

            case ("com.brilaro.monster.truck.derby.100000coins"):

                coins = 100000;
                break;

            case ("com.brilaro.monster.truck.derby.40000coins"):

               coins = 40000;
                break;

            case ("com.brilaro.monster.truck.derby.15000coins"):

                coins = 15000;
                break;

            case ("com.brilaro.monster.truck.derby.5000coins"):

                coins = 5000;
                break;

            case ("com.brilaro.monster.truck.derby.2000coins"):

                coins = 2000;
                break;
            
            
            default:

               break;
             
        }
        UserPrefs.totalCoins += coins;
        UserPrefs.coinsCollected += coins;
        UserPrefs.Save();
    }


    /// <summary>
    /// Only the balance goes down; coinsCollected keeps its total.
    /// </summary>
    public void SubtractCoins(int coins)
    {
        UserPrefs.totalCoins -= coins;
        UserPrefs.Save();

    }

    /// <summary>
    /// Prices are parsed with the invariant culture, so the decimal point reads the same under any
    /// device locale. Unknown packages give 0.
    /// </summary>
    private float GetProPackagePrices(string package)
    {
        float price = 0;

        switch (package)
        {

            case ("com.brilaro.monster.truck.derby.100000coins"):

                price = float.Parse("19.99", CultureInfo.InvariantCulture);
                break;

            case ("com.brilaro.monster.truck.derby.40000coins"):

                price = float.Parse("9.99", CultureInfo.InvariantCulture);
                break;

            case ("com.brilaro.monster.truck.derby.15000coins"):

                price = float.Parse("4.99", CultureInfo.InvariantCulture);
                break;

            case ("com.brilaro.monster.truck.derby.5000coins"):

                price = float.Parse("1.99", CultureInfo.InvariantCulture);
                break;

            case ("com.brilaro.monster.truck.derby.2000coins"):

                price = float.Parse("0.99", CultureInfo.InvariantCulture);
                break;
            case ("com.brilaro.monster.truck.derby.sheildsmissiles"):

                price = float.Parse("0.99", CultureInfo.InvariantCulture);
                break;
	
            default:

                break;
	
        }

        return price;
    }

    /// <summary>
    /// The spinner is destroyed first, whatever the outcome. Successful results are split three
    /// ways: a restore with no transactions, a verified purchase, or a fake purchase.
    /// </summary>
    public void PurchaseProductResult(string package, bool result, bool isFakePurchase, bool isRestore, string InApp_purchaseData, string InApp_signature, GameObject spinnerGO)
	{
        Destroy(spinnerGO);
		if (result == true)
		{

            // This is checked before isFakePurchase, so an empty restore shows "Nothing to
            // restore" in either case.
            if (isRestore && UserPrefs.isEmptyTransaction)
            {
                UserPrefs.isEmptyTransaction = false;
                UserPrefs.isRestoreDone = true;
                GameObject resultPopup = Instantiate(Resources.Load("MenusNew/SubMenusNew/IAP_Result")) as GameObject;
                resultPopup.GetComponent<IAPResultHandler>().SetText("Nothing to restore.");
                foreach (StoreMenuEventListner store in FindObjectsOfType<StoreMenuEventListner>()) store.RefreshStatus();
                UserPrefs.Save();
                
            }
            else if (!isFakePurchase)
            {
                SetSoundState(SoundState.IAPSUCCESSSOUND);
                SoundManager.Instance.PlaySound();
                
			     
                // Any verified purchase sets both flags, including the shields and missiles
                // package.
                UserPrefs.isCoinsPurchsed = true;
                UserPrefs.isIgnoreAds = true;
                if (!package.Equals("com.brilaro.monster.truck.derby.sheildsmissiles"))
                {

                    AddCoins(package);
                    // The price is logged in hundredths, truncated by the int cast; for example,
                    // 0.99 logs 99.
                    GAManager.Instance.LogBusinessEvent((int)(GetProPackagePrices(package) * 100), "CoinsPack", package, InApp_purchaseData, InApp_signature);
                    GameObject resultPopup = Instantiate(Resources.Load("MenusNew/SubMenusNew/IAP_Result")) as GameObject;
                    resultPopup.GetComponent<IAPResultHandler>().SetText("Successfully added " + GetPackageCoins(package) + " coins.");
                    UserPrefs.Save();
                }
                else if (package.Equals("com.brilaro.monster.truck.derby.sheildsmissiles"))
                {
                    // Each call that reaches this line adds 2 to both per-level counts, whether it
                    // is a purchase or a restore.
                    UserPrefs.NoOfMissilesPerLevel += 2;
                    UserPrefs.NoOfShieldsPerLevel += 2;
                    UserPrefs.isShieldPackageBought = true;
                    if (isRestore)
                    {
                        GAManager.Instance.LogDesignEvent("Restore:"+package);
                        UserPrefs.isRestoreDone = true;
                        GameObject resultPopup = Instantiate(Resources.Load("MenusNew/SubMenusNew/IAP_Result")) as GameObject;
                        resultPopup.GetComponent<IAPResultHandler>().SetText("Restore Successful.");
                    }
                    else
                    {
                        GAManager.Instance.LogBusinessEvent((int)(GetProPackagePrices(package) * 100), "SheildsMissiles", package, InApp_purchaseData, InApp_signature);
                        GameObject resultPopup = Instantiate(Resources.Load("MenusNew/SubMenusNew/IAP_Result")) as GameObject;
                        resultPopup.GetComponent<IAPResultHandler>().SetText("Successfully added 2 missiles and 2 shields per level.");
                    }
                    // Store menus in the scene refresh so they show the new purchase status.
                    foreach (StoreMenuEventListner store in FindObjectsOfType<StoreMenuEventListner>()) store.RefreshStatus();
                    UserPrefs.Save();
                }
			}
			    else {

				GameObject resultPopup = Instantiate (Resources.Load ("MenusNew/SubMenusNew/IAP_Result")) as GameObject;
				resultPopup.GetComponent<IAPResultHandler> ().SetText ("Unable to verifiy purchase.");

			}


		} else {
				
				// This package is handled separately because GetPackageCoins returns 0 for it,
				// which would make the coin message read as 0 coins.
				if (package.Equals ("com.brilaro.monster.truck.derby.sheildsmissiles")) {
					GameObject resultPopup = Instantiate (Resources.Load ("MenusNew/SubMenusNew/IAP_Result")) as GameObject;
					resultPopup.GetComponent<IAPResultHandler> ().SetText ("Unable to buy Shields and Missiles.");
                }
                else
                {

                    GameObject resultPopup = Instantiate(Resources.Load("MenusNew/SubMenusNew/IAP_Result")) as GameObject;
                    resultPopup.GetComponent<IAPResultHandler>().SetText("Unable to buy " + GetPackageCoins(package) + " coins.");

                }				


		}
	}

	/// <summary>
	/// Forwards to the first GamePlaySpawner in the scene. If no spawner exists, FindObjectOfType
	/// returns null and the call throws.
	/// </summary>
	public void AddTime(float time)
	{
		FindObjectOfType<GamePlaySpawner>().AddTime(time);
	}
	
    /// <summary>
    /// For rewarded ads, returns true only once enough minutes have passed since the last ad. For
    /// any other ad, it always returns true.
    /// </summary>
    public static bool ShowVideoAdToUser(){

        if (UnityAdsHelper.isRewardedAd)
        {
            try
            {
			    DateTime currTime = DateTime.Now;

			    // adLastTime is converted to a long and read as a DateTime.ToBinary value. If it
			    // cannot be parsed, the catch below returns true.
			    long rewardTimeBin = Convert.ToInt64 (UserPrefs.adLastTime);
	
			    DateTime lastAdTime = DateTime.FromBinary (rewardTimeBin);

			    TimeSpan time = currTime.Subtract (lastAdTime);
					
			    // time.Minutes is only the minutes part of the gap. A gap of 1 hour 5 minutes
			    // prints 5 here, but the check below uses TotalMinutes, which is 65.
			    print ("Difference: " + time +"Minuts: "+time.Minutes);
			    if(time.TotalMinutes>=Constants.TIME_TO_SHOW_AD)
				    return true;
                return false;
            }
            catch (Exception)
            {

                return true;
            }
        }
		return true;
	}


    public void UpdateUnityAdStatus(UnityAdStatus status)
    {
        DebugNew.Log("Unity Ads: Status = " + status.ToString());
        // The reward given on FINISHED depends on which state was current when the ad ended.
        switch (status)
        {
            case UnityAdStatus.LOADED:
                return;

            case UnityAdStatus.DISPLAYED:
                return;

            case UnityAdStatus.FINISHED:

                GAManager.Instance.LogDesignEvent("RewardedVideos:Success");

                if (GameManager.Instance.GetCurrentGameState() == GameManager.GameState.FREECOINS)
                {
                    // Free coins add only to totalCoins, not to coinsCollected as AddCoins does.
                    UserPrefs.totalCoins += Constants.rewardedCashAmount;
                    UserPrefs.Save();
                }
                else if (GameManager.Instance.GetCurrentGameState() == GameManager.GameState.LOCKEDLEVELUNLOCK)
                {
                    // Unlocks one more level in the current episode, then refreshes every level
                    // button in the scene so the new unlock shows.
                    UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1]++;
                    UserPrefs.Save();
                    LevelSelectionMenuListnerNew[] levelElements = FindObjectsOfType<LevelSelectionMenuListnerNew>();
                    foreach (LevelSelectionMenuListnerNew element in levelElements)
                    {
                        element.RefreshStatus();
                    }
                }
                else if (GameManager.Instance.GetCurrentGameState() == GameManager.GameState.REVIVE)
                {
                    // Revives through the first WheelControllerGenericNew in the scene.
                    FindObjectOfType<WheelControllerGenericNew>().Revive();
                }
                else if (GameManager.Instance.GetCurrentGameState() == GameManager.GameState.UNLOCKMODES)
                {
                    

                    // Maps modes to modesUnlockArray slots 1 to 4. Slot 0 is never set here.
                    if (UnlockModesEventListner.mode == Constants.GAME_MODE.DUEL_MODE)
                    {
                        UserPrefs.modesUnlockArray[1] = true;
                    }

                    if (UnlockModesEventListner.mode == Constants.GAME_MODE.FRAG_ZONE_MODE)
                    {
                        UserPrefs.modesUnlockArray[2] = true;
                    }
                    if (UnlockModesEventListner.mode == Constants.GAME_MODE.BOMB_MODE)
                    {
                        UserPrefs.modesUnlockArray[3] = true;
                    }
                    if (UnlockModesEventListner.mode == Constants.GAME_MODE.KIDS)
                    {
                        UserPrefs.modesUnlockArray[4] = true;
                    }
                    UserPrefs.Save();
                    // The main menu refreshes so the newly unlocked mode shows.
                    FindObjectOfType<MainMenuEventListner>().RefreshStatus();
                }
               
                UserPrefs.Save();

                break;

            // A skipped ad grants nothing but still reaches the state restore below.
            case UnityAdStatus.SKIPPED:
                break;

            case UnityAdStatus.FAILED:

                if (UnityAdsHelper.isRewardedAd)
                {
                    GAManager.Instance.LogDesignEvent("RewardedVideos:Failed");
                    // Trace with current FREECOINS and previous MAINMENU: this call gives previous
                    // FREECOINS and current MAINMENU. The NOREWARD call then gives previous
                    // MAINMENU and current NOREWARD, and the NoVideoAvailable popup is created.
                    GameManager.Instance.ChangeState(GameManager.Instance.GetPreviousGameState());
                    GameManager.Instance.ChangeState(GameManager.GameState.NOREWARD);
                    Instantiate(Resources.Load("MenusNew/SubMenusNew/NoVideoAvailable"));
                }
                break;
        }
        // Runs after every result (LOADED and DISPLAYED return above, as the ad is still under way),
        // so any result outside GAMEPLAY returns to the previous state. After FAILED, current is
        // NOREWARD and previous is the state restored above, so the player ends back there.
        if (GetCurrentGameState() != GameState.GAMEPLAY)
        {
            GameManager.Instance.ChangeState(GameManager.Instance.GetPreviousGameState());
        }

    }
}
