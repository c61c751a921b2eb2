/*
 * Drives the seven-day reward panel on top of the shared DailyRewards singleton. Start switches
 * the final reward to coins when the day-7 vehicle is already owned, fills the labels, asks the
 * singleton to recheck and subscribes to its claim events; OnDestroy removes those subscriptions.
 * Day buttons call ClaimPrize only for the day that is currently available, and the singleton
 * answers through OnClaimPrize, which pays coins, unlocks the vehicle or adds missiles and shows
 * the matching popup. Update counts down to the next reward from lastRewardTime and the
 * singleton's timer, and redraws the panel when the countdown reaches zero.
 */
using UnityEngine;
using com.niobiumstudios.dailyrewards;

public class DailyRewardEventListner : MonoBehaviour
{
    #region Public var
    [HideInInspector]
    public GameObject animation;
    /// <summary>
    /// One label per day, indexed by day minus one; InitializeRewardLables reads rewards by the
    /// same index, so rewards needs at least as many entries as this array.
    /// </summary>
    public UILabel[] rewardLabels;
    /// <summary>
    /// Highlights indexed by day minus one, plus an extra one at index 7 that is used for day 7
    /// when the vehicle is already unlocked and the coins package is shown.
    /// </summary>
    public GameObject[] availableSprites;
    public UILabel txtTimeDue;
    public GameObject advanceDayBtn;
    public GameObject advanceHourBtn;
    public GameObject resetBtn;
    #endregion Public

    #region Pop up var
    public GameObject messageWidget;
    public UILabel popUpCoinsLbl;
    public UILabel popUpVehicleLbl;
    public UILabel popUpMissilesLbl;
    /// <summary>
    /// Only one of these two day-7 packages is active at a time; Start picks it from
    /// vehicleUnlockArray[2].
    /// </summary>
    public GameObject day7VehiclePkg;
    public GameObject day7CoinsPkg;
    #endregion

    #region Monobehaviour and private methods
    // Use this for initialization
    void Start()
    {
        if (animation == null)
        {

            animation = GameObject.FindGameObjectWithTag("animations");
        }
            
        
        advanceDayBtn.SetActive(false);
        advanceHourBtn.SetActive(false);
        resetBtn.SetActive(false);
        messageWidget.SetActive(false);
        day7CoinsPkg.SetActive(UserPrefs.vehicleUnlockArray[2]);
        day7VehiclePkg.SetActive(!UserPrefs.vehicleUnlockArray[2]);
        // The last reward's type has to be rewritten before InitializeRewardLables runs and before
        // any claim, so a player who already owns the vehicle is shown coins for day 7 and is paid
        // coins.
        if (UserPrefs.vehicleUnlockArray[2])
        {
            DailyRewards.instance.rewards[DailyRewards.instance.rewards.Count-1].rewardType = Reward.RewardType.Coins;
        }
        InitializeRewardLables();
        // CheckRewards runs before UpdateUI, so availableReward is already current when the
        // highlights are drawn.
        DailyRewards.instance.CheckRewards();
        // The singleton outlives this panel and keeps these handlers; OnDestroy removes them so
        // later events do not reach a destroyed component.
        DailyRewards.instance.onClaimPrize += OnClaimPrize;
        DailyRewards.instance.onPrizeAlreadyClaimed += OnPrizeAlreadyClaimed;
        UpdateUI();
    }
   
    private void InitializeRewardLables()
    {
        for (int i = 0; i < rewardLabels.Length; i++)
        {
            // Every entry except the last is labelled by its reward type; a Vehicle entry keeps
            // whatever text its label already has.
            if (i < rewardLabels.Length -1)
            {
                if(DailyRewards.instance.rewards[i].rewardType == Reward.RewardType.Coins)
                {
                    rewardLabels[i].text = DailyRewards.instance.rewards[i].coins + " coins";
                }
                else if(DailyRewards.instance.rewards[i].rewardType == Reward.RewardType.Missile)
                {
                    rewardLabels[i].text = DailyRewards.instance.rewards[i].rewardCount + " missiles";
                }
                else if (DailyRewards.instance.rewards[i].rewardType == Reward.RewardType.Vehicle)
                {
                }

            }
            else
            {
                // The last label always shows coins text, which matches Start turning that reward
                // into Coins when the vehicle is owned.
                rewardLabels[i].text = DailyRewards.instance.rewards[i].coins + " coins";
            }
            
        }
    }
    void OnDestroy()
    {
        DailyRewards.instance.onClaimPrize -= OnClaimPrize;
        DailyRewards.instance.onPrizeAlreadyClaimed -= OnPrizeAlreadyClaimed;
    }

    // Update is called once per frame
    void Update()
    {
        if (txtTimeDue.isActiveAndEnabled)
        {
            // Time left is lastRewardTime minus the current timer, plus 24 hours. For example, a
            // claim at 10:00 and a timer of 15:30 gives -5:30 + 24:00 = 18:30:00.
            System.TimeSpan diff = (DailyRewards.instance.lastRewardTime - DailyRewards.instance.timer).Add(new System.TimeSpan(24, 0, 0));

            // Once the 24 hours have passed, the singleton rechecks and the panel is redrawn; if a
            // reward became available, UpdateUI hides this label, which stops this branch from
            // running.
            if (diff.TotalSeconds <= 0)
            {
                DailyRewards.instance.CheckRewards();
                UpdateUI();
                return;
            }

            string timeStr = string.Format("{0:D2}:{1:D2}:{2:D2}", diff.Hours, diff.Minutes, diff.Seconds);

            txtTimeDue.text = "Return in " + timeStr + " to claim your reward";
        }
    }

    /// <summary>
    /// Updates the UI.
    /// </summary>
    public void UpdateUI()
    {
        // Stays false when no day matches availableReward, and in that case the countdown is shown
        // instead.
        bool displayTime = false;

        for (int i = 0; i < availableSprites.Length; i++)
        {
            availableSprites[i].SetActive(false);
        }

        // At most one day can match because availableReward is a single value; 0, or any value
        // past the list, leaves every highlight off.
        for (int i = 0; i < DailyRewards.instance.rewards.Count; i++)
        {
            int dayNum = i + 1;

            if (DailyRewards.instance.availableReward == dayNum)
            {
                displayTime = true;
                if (UserPrefs.vehicleUnlockArray[2] && DailyRewards.instance.availableReward == 7)
                {
                    // When the vehicle is owned, day 7 lights index 7, the extra highlight for the
                    // coins package, rather than index 6.
                    availableSprites[DailyRewards.instance.availableReward ].SetActive(displayTime);
                }
                else
                {
                    availableSprites[DailyRewards.instance.availableReward - 1].SetActive(displayTime);
                }
            }
        }

       

        // The countdown is visible only while nothing can be claimed.
        txtTimeDue.gameObject.SetActive(!displayTime);
    }

    private void OnClaimPrize(int day)
    {
        DebugNew.LogError("OnClaimPrize, Day" + day);
        // day is one-based, so its reward is stored at day - 1.
        switch (DailyRewards.instance.rewards[day-1].rewardType)
        {
            case Reward.RewardType.Coins:
                GameManager.Instance.AddCoins(DailyRewards.instance.rewards[day - 1].coins);
                popUpCoinsLbl.gameObject.SetActive(true);
                popUpCoinsLbl.text = DailyRewards.instance.rewards[day - 1].coins + " coins has been added.";
                messageWidget.SetActive(true);
                break;
            case Reward.RewardType.Vehicle:
                UnlockVehicle();
                break;
            case Reward.RewardType.Missile:
                AddMissiles(DailyRewards.instance.rewards[day - 1].rewardCount);
                break;
        }
    }

    void UnlockVehicle()
    {

        // Once this flag is set, the next time the panel opens Start shows the coins package and
        // makes day 7 pay coins.
        UserPrefs.vehicleUnlockArray[2] = true;
        UserPrefs.Save();
        popUpVehicleLbl.gameObject.SetActive(true);
        messageWidget.SetActive(true);

    }
    void AddMissiles(int count)
    {
        // The count is added to the stored per-level missile total and saved immediately.
        UserPrefs.NoOfMissilesPerLevel +=count;
        UserPrefs.Save();
        popUpMissilesLbl.text = count + " missiles has been added per level.";
        popUpMissilesLbl.gameObject.SetActive(true);
        messageWidget.SetActive(true);
    }

    private void OnPrizeAlreadyClaimed(int day)
    {
        DebugNew.LogError("OnPrizeAlreadyClaimed, Day" + day);
    }
    #endregion


    #region Button Listener
    /// <summary>
    /// Reactivates the tagged animations object, destroys this panel, unloads assets that are no
    /// longer referenced, then returns to the previous game state.
    /// </summary>
    public void BackBtn()
    {
        if (animation != null)
        {
            animation.SetActive(true);
        }
        Destroy(this.gameObject);
        Resources.UnloadUnusedAssets();
        GameManager.Instance.ChangeState(GameManager.Instance.GetPreviousGameState());
    }

    public void OnClickRewardDay1()
    {
        DebugNew.LogError("OnClickRewardDay1, " + DailyRewards.instance.availableReward);
        // Each day button claims only when its own day is the available one, so taps on other days
        // do nothing. The singleton then raises onClaimPrize, which pays the reward here, and
        // UpdateUI refreshes the highlights.
        if (DailyRewards.instance.availableReward == 1)
        {
            DailyRewards.instance.ClaimPrize(DailyRewards.instance.availableReward);
            UpdateUI();
        }
    }

    public void OnClickRewardDay2()
    {
        DebugNew.LogError("OnClickRewardDay2");
        if (DailyRewards.instance.availableReward == 2) 
        {
            DailyRewards.instance.ClaimPrize(DailyRewards.instance.availableReward);
            UpdateUI();
        }
    }
    public void OnClickRewardDay3()
    {
        DebugNew.LogError("OnClickRewardDay3");
        if (DailyRewards.instance.availableReward == 3) 
        {
            DailyRewards.instance.ClaimPrize(DailyRewards.instance.availableReward);
            UpdateUI();
        }
    }
    public void OnClickRewardDay4()
    {
        DebugNew.LogError("OnClickRewardDay4");
        if (DailyRewards.instance.availableReward == 4) 
        {
            DailyRewards.instance.ClaimPrize(DailyRewards.instance.availableReward);
            UpdateUI();
        }
    }
    public void OnClickRewardDay5()
    {
        DebugNew.LogError("OnClickRewardDay5");
        if (DailyRewards.instance.availableReward == 5) 
        {
            DailyRewards.instance.ClaimPrize(DailyRewards.instance.availableReward);
            UpdateUI();
        }
    }
    public void OnClickRewardDay6()
    {
        DebugNew.LogError("OnClickRewardDay6");
        if (DailyRewards.instance.availableReward == 6) 
        {
            DailyRewards.instance.ClaimPrize(DailyRewards.instance.availableReward);
            UpdateUI();
        }
    }
    public void OnClickRewardDay7()
    {
        DebugNew.LogError("OnClickRewardDay7");
        if (DailyRewards.instance.availableReward == 7)
        {
            DailyRewards.instance.ClaimPrize(DailyRewards.instance.availableReward);
            UpdateUI();
        }
    }

    public void OnAdvanceDayClick()
    {
        // Moves the singleton's clock forward by one day and rechecks, so a reward can fall due
        // without waiting; Start hides this button.
        DailyRewards.instance.timer = DailyRewards.instance.timer.AddDays(1);
        DailyRewards.instance.CheckRewards();
        UpdateUI();
    }

    public void OnAdvanceHourClick()
    {
        // Works the same way as the day step, but advances one hour at a time.
        DailyRewards.instance.timer = DailyRewards.instance.timer.AddHours(1);
        DailyRewards.instance.CheckRewards();
        UpdateUI();
    }

    public void OnResetClick()
    {
        DailyRewards.instance.Reset();
        // With lastRewardTime at MinValue, the countdown in Update, while it is shown, comes out
        // far below zero and triggers a recheck instead of counting down.
        DailyRewards.instance.lastRewardTime = System.DateTime.MinValue;
        DailyRewards.instance.CheckRewards();
        UpdateUI();
    }

    public void onClickMessagePopupCross()
    {
        // Hides all three message labels, not only the one that was shown, so the next popup
        // starts with only its own label visible.
        popUpMissilesLbl.gameObject.SetActive(false);
        popUpCoinsLbl.gameObject.SetActive(false);
        popUpVehicleLbl.gameObject.SetActive(false);
        messageWidget.SetActive(false);
    }
    #endregion
}
