/*
 * Exercises the main menu and its popups: game modes and their video unlock, settings, the coin
 * store and its billing results, the daily reward calendar, the social links, restore and
 * unlock-all. Tests start from the base class's defaults, a finished ad and unpaid billing, and
 * change them through Advertisement.resultForTests and InAppBilling's test hooks before the tap
 * that needs it. A Launch in the middle of a test reloads PlayerPrefs, so values checked after it
 * must have been saved. Log lines captured by GameTest are counted to check which URLs opened and
 * that the launch event is not repeated.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using GS = GameManager.GameState;
using Mode = Constants.GAME_MODE;

/// <summary>The main menu and its popups.</summary>
public class MenuTests : GameTest
{
	/// <summary>
	/// The music's AudioSource sits on the SoundManager singleton; the launch and sound tests check
	/// isPlaying and mute on it.
	/// </summary>
	static AudioSource Music { get { return SoundManager.Instance.GetComponent<AudioSource>(); } }
	static MainMenuEventListner Menu { get { return Open<MainMenuEventListner>(); } }
	static bool Shown(string name) { return GameObject.Find(name) != null; }
	/// <summary>
	/// Counts log lines containing the text, so a call made twice shows as 2.
	/// </summary>
	int Logged(string text) { return log.Count(l => l.Contains(text)); }
	static void TapMenu(string method) { Tap<MainMenuEventListner>(method); }
	static void TapDaily(string method) { Tap<DailyRewardEventListner>(method); }
	static void TapStore(string method) { Tap<StoreMenuEventListner>(method); }

	/// <summary>
	/// Claims a day, closes its message popup and moves the calendar a day on, ready for the next
	/// claim; the week test chains these.
	/// </summary>
	static void ClaimDay(int day)
	{
		TapDaily("OnClickRewardDay" + day);
		TapDaily("onClickMessagePopupCross");
		TapDaily("OnAdvanceDayClick");
	}

	[Fact]
	public void LaunchShowsMainMenuWithMusicAndSavedCoins()
	{
		Assert.Equal(GS.MAINMENU, State);
		Assert.NotNull(Menu);
		Assert.Equal("0", Label("coinsLabel"));
		Assert.True(Music.isPlaying);
		// The splash event is logged at the first launch only; a second Launch adds no line.
		Assert.Equal(1, Logged("GameLaunch:Splash"));
		Launch();
		Assert.Equal(1, Logged("GameLaunch:Splash"));

		// Day 1 gives 500 coins; zeroing the total in memory and relaunching must show the saved
		// 500, so the label comes from PlayerPrefs.
		TapMenu("onClickDailyReward");
		TapDaily("OnClickRewardDay1");
		UserPrefs.totalCoins = 0;
		Launch();

		Assert.Equal("500", Label("coinsLabel"));
		NoErrors();
	}

	[Fact]
	public void ModesGoOnToLevelSelectionOrTheUnlockPopup()
	{
		TapMenu("NormalModeClicked");
		Assert.Equal(GS.LEVELSELECTIONMENU, State);
		Assert.Equal(Mode.OUTSIDEDERBY, Constants.GameMode);
		Assert.NotNull(Open<LevelSelectionMenuManager>());
		Tap<LevelSelectionMenuManager>("Back");
		Assert.NotNull(Menu);

		// The four other modes, each paired with the mode it should record.
		var modes = new[] { ("FunModeClicked", Mode.FUN), ("FreeModeClicked", Mode.FREE), ("KidsModeClicked", Mode.KIDS), ("InvincibleModeClicked", Mode.INVINCIBLE) };
		foreach (var (button, mode) in modes)
		{
			// While locked, a mode opens the unlock popup, stores the chosen mode in
			// UnlockModesEventListner.mode and leaves GameMode at OUTSIDEDERBY.
			TapMenu(button);
			Assert.Equal(GS.UNLOCKMODES, State);
			Assert.NotNull(Open<UnlockModesEventListner>());
			Assert.Equal(mode, UnlockModesEventListner.mode);
			Assert.Equal(Mode.OUTSIDEDERBY, Constants.GameMode);
			Tap<UnlockModesEventListner>("onClickCancel");
		}

		// Five flags, all true, open every mode; each then goes straight to level selection and
		// sets GameMode.
		UserPrefs.modesUnlockArray = new[] { true, true, true, true, true };
		foreach (var (button, mode) in modes)
		{
			TapMenu(button);
			Assert.Equal(GS.LEVELSELECTIONMENU, State);
			Assert.Equal(mode, Constants.GameMode);
			Assert.NotNull(Open<LevelSelectionMenuManager>());
			Tap<LevelSelectionMenuManager>("Back");
			Assert.Equal(GS.MAINMENU, State);
		}
		NoErrors();
	}

	[Fact]
	public void ModeUnlockedByVideoThenASecondVideoTooSoonFails()
	{
		TapMenu("FunModeClicked");
		Tap<UnlockModesEventListner>("onClickCancel");
		Assert.Equal(GS.MAINMENU, State);
		Assert.Null(Open<UnlockModesEventListner>());
		// Index 2 is Fun mode's flag; Free, Invincible and Kids use 1, 3 and 4 in these tests.
		Assert.False(UserPrefs.modesUnlockArray[2]);

		TapMenu("FunModeClicked");
		Tap<UnlockModesEventListner>("onClickWatchVideo");
		Assert.True(UserPrefs.modesUnlockArray[2]);
		Assert.Equal(GS.MAINMENU, State);
		Assert.Null(Open<UnlockModesEventListner>());
		Assert.NotNull(Menu);

		// A second video right after the first is refused: Invincible stays locked and a "No video
		// available" message shows.
		TapMenu("InvincibleModeClicked");
		Tap<UnlockModesEventListner>("onClickWatchVideo");
		Assert.False(UserPrefs.modesUnlockArray[3]);
		Assert.Equal(GS.MAINMENU, State);
		Assert.StartsWith("No video available", Label("lbl"));
		Tap<PurchaseSuccessfullEventListner>("OnClickCross");
		Assert.Null(Open<PurchaseSuccessfullEventListner>());

		TapMenu("FunModeClicked");
		Assert.Equal(GS.LEVELSELECTIONMENU, State);
		Assert.Equal(Mode.FUN, Constants.GameMode);
		NoErrors();
	}

	[Fact]
	public void SkippedVideoUnlocksNothingAndAVideoAfterTheWaitUnlocksKidsAlone()
	{
		// A skipped ad unlocks nothing and shows no message either.
		Advertisement.resultForTests = ShowResult.Skipped;
		TapMenu("FreeModeClicked");
		Tap<UnlockModesEventListner>("onClickWatchVideo");
		Assert.False(UserPrefs.modesUnlockArray[1]);
		Assert.Equal(GS.MAINMENU, State);
		Assert.Null(Open<UnlockModesEventListner>());
		Assert.Null(Open<PurchaseSuccessfullEventListner>());

		Advertisement.resultForTests = ShowResult.Finished;
		// Moves the stored last-ad time back by TIME_TO_SHOW_AD minutes plus one, written as
		// DateTime.ToBinary text, so the wait has passed.
		UserPrefs.adLastTime = DateTime.Now.AddMinutes(-Constants.TIME_TO_SHOW_AD - 1).ToBinary().ToString();
		TapMenu("KidsModeClicked");
		GameManager.Instance.UpdateUnityAdStatus(GameManager.UnityAdStatus.LOADED); // the ad under way keeps the popup
		Assert.Equal(GS.UNLOCKMODES, State);
		Tap<UnlockModesEventListner>("onClickWatchVideo");
		Assert.True(UserPrefs.modesUnlockArray[4]);
		// Only Kids, index 4, is unlocked; the skipped Free and the untouched Fun stay locked.
		Assert.False(UserPrefs.modesUnlockArray[1] || UserPrefs.modesUnlockArray[2]);
		Assert.Equal(GS.MAINMENU, State);
		NoErrors();
	}

	[Fact]
	public void SettingsChangeControlsSoundAndGraphicsAndOpenTheShop()
	{
		TapMenu("ShowSettings");
		LevelSettingsMenuEventListner settings = Open<LevelSettingsMenuEventListner>();
		Assert.Equal(GS.LEVELSETTINGS, State);
		Assert.Equal("steering-select", settings.steerControl.GetComponentInChildren<UISprite>().spriteName);

		// accelerometerFactor records the control: 0 steering, 1 tilt, 2 touch; the chosen button
		// takes its "-select" sprite and the others drop it.
		Tap<LevelSettingsMenuEventListner>("ChangeControlToTilt");
		Assert.Equal(1, UserPrefs.accelerometerFactor);
		Assert.Equal("tilt-select", settings.tiltControl.GetComponentInChildren<UIButton>().normalSprite);
		Assert.Equal("steering", settings.steerControl.GetComponentInChildren<UISprite>().spriteName);
		Tap<LevelSettingsMenuEventListner>("ChangeControlToTouch");
		Assert.Equal(2, UserPrefs.accelerometerFactor);
		Assert.Equal("touch-select", settings.touchControl.GetComponentInChildren<UISprite>().spriteName);
		Tap<LevelSettingsMenuEventListner>("ChangeControlToSteer");
		Assert.Equal(0, UserPrefs.accelerometerFactor);

		// Low graphics stores 2 and high stores 0.
		Tap<LevelSettingsMenuEventListner>("ChangeRestoLow");
		Assert.Equal(2, UserPrefs.resolution);
		Assert.Equal("low-on", settings.low.GetComponentInChildren<UISprite>().spriteName);
		Tap<LevelSettingsMenuEventListner>("ChangeRestoHigh");
		Assert.Equal(0, UserPrefs.resolution);

		// Sound off is saved and mutes the music; after relaunch the music does not start.
		Tap<LevelSettingsMenuEventListner>("ToggleSound");
		Assert.False(UserPrefs.isSound);
		Assert.True(Music.mute);
		Assert.Equal("off", settings.soundBtn.GetComponentInChildren<UISprite>().spriteName);

		// A store opened from settings returns to settings, not to the main menu.
		Tap<LevelSettingsMenuEventListner>("ShowShopMenu");
		Assert.Equal(GS.STORE, State);
		TapStore("BackBtn");
		Assert.Equal(GS.LEVELSETTINGS, State);
		Tap<LevelSettingsMenuEventListner>("HideMenu");
		Assert.Equal(GS.MAINMENU, State);
		Assert.Null(Open<LevelSettingsMenuEventListner>());

		Launch();
		Assert.False(UserPrefs.isSound);
		Assert.False(Music.isPlaying);
		NoErrors();
	}

	[Fact]
	public void StorePacksGoToBillingAndShowTheUnpaidResult()
	{
		TapMenu("ShowShopMenu");
		Assert.Equal(GS.STORE, State);
		// The pack label uses a thousands separator while the result messages use plain digits.
		Assert.Equal("15,000", Label("Pack3Coins"));
		// CarStand hides while the store is open and shows again after Back.
		Assert.False(Shown("CarStand"));

		// Each coin pack paired with its amount; with no payment prepared, each ends in "Unable to
		// buy N coins." and no coins are added.
		var packs = new[] { ("coinsPackage1Pressed", 2000), ("coinsPackage2Pressed", 5000), ("coinsPackage3Pressed", 15000), ("bcoinsPackage4Pressed", 40000), ("coinsPackage5Pressed", 100000) };
		foreach (var (button, coins) in packs)
		{
			TapStore(button);
			Assert.Equal("Unable to buy " + coins + " coins.", Label("msg"));
			Tap<IAPResultHandler>("OnClickCross");
		}
		TapStore("coinsPackage6Pressed");
		Assert.Equal("Unable to buy Shields and Missiles.", Label("msg"));
		Tap<IAPResultHandler>("OnClickCross");
		Assert.Null(Open<SpinnerMenuHandler>());
		Assert.Equal(0, UserPrefs.totalCoins);

		// Restoring with nothing owned says so and hides the restore button.
		TapStore("onClickRestore");
		Assert.Equal("Nothing to restore.", Label("msg"));
		Assert.False(Open<StoreMenuEventListner>().restoreBtn.activeSelf);
		Tap<IAPResultHandler>("OnClickCross");

		TapStore("BackBtn");
		Assert.Equal(GS.MAINMENU, State);
		Assert.True(Shown("CarStand"));
		NoErrors();
	}

	[Fact]
	public void PaidPacksAddCoinsOrShieldsUnverifiedOnesNothingAndRestoreFromMainMenu()
	{
		TapMenu("ShowShopMenu");
		// PayNextPurchaseForTest with data and a signature makes the next purchase succeed; pack 3
		// adds 15000 coins and also turns ads off.
		InAppBilling.PayNextPurchaseForTest("data", "signature");
		TapStore("coinsPackage3Pressed");
		Assert.Equal(15000, UserPrefs.totalCoins);
		Assert.Equal("Successfully added 15000 coins.", Label("msg"));
		Assert.True(UserPrefs.isIgnoreAds);
		Tap<IAPResultHandler>("OnClickCross");

		InAppBilling.PayNextPurchaseForTest("data", "signature");
		TapStore("coinsPackage6Pressed");
		Assert.Equal("Successfully added 2 missiles and 2 shields per level.", Label("msg"));
		// The shield pack adds 2 of each on top of the starting 2, giving 4, and its button hides.
		Assert.Equal(4, UserPrefs.NoOfMissilesPerLevel);
		Assert.Equal(4, UserPrefs.NoOfShieldsPerLevel);
		Assert.False(Open<StoreMenuEventListner>().ShieldPackage.activeSelf);
		Tap<IAPResultHandler>("OnClickCross");

		// Null data and signature fail verification: the message says so and coins stay at 15000.
		InAppBilling.PayNextPurchaseForTest(null, null);
		TapStore("coinsPackage1Pressed");
		Assert.Equal("Unable to verifiy purchase.", Label("msg"));
		Assert.Equal(15000, UserPrefs.totalCoins);
		Tap<IAPResultHandler>("OnClickCross");

		TapStore("BackBtn");
		// OwnForTest marks the shield product as owned, so restoring from the main menu adds 2
		// shields again, 4 to 6.
		InAppBilling.OwnForTest("com.brilaro.monster.truck.derby.sheildsmissiles");
		TapMenu("onClickRestore");
		Assert.Equal("Restore Successful.", Label("msg"));
		Assert.Equal(6, UserPrefs.NoOfShieldsPerLevel);
		NoErrors();
	}

	[Fact]
	public void DailyRewardClaimsOnlyTheDayDueAndCountsDown()
	{
		Assert.True(Menu.GiftIcon.activeSelf);
		TapMenu("onClickDailyReward");
		Assert.Equal(GS.DAILYREWARD, State);
		Assert.True(Shown("Day1Glow"));
		Assert.Equal("500 coins", Label("Day1Reward"));

		// Tapping day 2 before day 1 is due does nothing.
		TapDaily("OnClickRewardDay2");
		Assert.Equal(0, UserPrefs.totalCoins);
		TapDaily("OnClickRewardDay1");
		Assert.Equal(500, UserPrefs.totalCoins);
		Assert.Equal("500 coins has been added.", Label("popUpCoinsLbl"));
		Assert.False(Shown("Day1Glow"));
		// A claim starts a 24-hour wait, shown just under it as 23:59:ss, and hides the gift icon.
		Assert.StartsWith("Return in 23:59:", Label("txtTimeDue"));
		Assert.False(Menu.GiftIcon.activeSelf);

		// The advance buttons move the clock on by an hour, giving 22:59, then by a day, which
		// makes day 2 due.
		TapDaily("OnAdvanceHourClick");
		Assert.StartsWith("Return in 22:59:", Label("txtTimeDue"));
		TapDaily("OnAdvanceDayClick");
		Assert.True(Shown("Day2Glow"));
		Assert.True(Menu.GiftIcon.activeSelf);
		TapDaily("OnClickRewardDay2");
		// Day 2 adds 1000: 500 becomes 1500.
		Assert.Equal(1500, UserPrefs.totalCoins);

		TapDaily("OnResetClick");
		Assert.True(Shown("Day1Glow"));
		TapDaily("BackBtn");
		Assert.Equal(GS.MAINMENU, State);
		Assert.Null(Open<DailyRewardEventListner>());
		NoErrors();
	}

	[Fact]
	public void WeekGivesMissilesAndTheTruckThenDay7TurnsToCoins()
	{
		TapMenu("onClickDailyReward");
		// Days 1 and 2 use ClaimDay; day 3 is claimed by hand to read its missile message.
		for (int day = 1; day <= 2; day++) ClaimDay(day);
		TapDaily("OnClickRewardDay3");
		Assert.Equal("1 missiles has been added per level.", Label("popUpMissilesLbl"));
		// Day 3 adds one missile per level, 2 becoming 3.
		Assert.Equal(3, UserPrefs.NoOfMissilesPerLevel);
		TapDaily("onClickMessagePopupCross");
		TapDaily("OnAdvanceDayClick");
		for (int day = 4; day <= 6; day++) ClaimDay(day);
		// Day 7 first offers the truck: claiming it owns vehicle index 2 and adds no coins.
		Assert.True(Shown("Day7TruckGlow"));
		int coins = UserPrefs.totalCoins;
		TapDaily("OnClickRewardDay7");
		Assert.True(UserPrefs.vehicleUnlockArray[2]);
		Assert.True(Shown("popUpVehicleLbl"));
		Assert.Equal(coins, UserPrefs.totalCoins);

		TapDaily("BackBtn");
		TapMenu("onClickDailyReward");
		// With the truck owned, the day 7 slot switches to its coin package.
		Assert.True(Shown("day7CoinsPkg"));
		Assert.False(Shown("day7VehiclePkg"));
		TapDaily("OnAdvanceDayClick");
		for (int day = 1; day <= 6; day++) ClaimDay(day);
		// A further run of six claims reaches day 7 again, which now pays 5000 coins.
		Assert.True(Shown("Day7CoinsGlow"));
		coins = UserPrefs.totalCoins;
		TapDaily("OnClickRewardDay7");
		Assert.Equal(coins + 5000, UserPrefs.totalCoins);
		Assert.Equal("5000 coins has been added.", Label("popUpCoinsLbl"));
		NoErrors();
	}

	[Fact]
	public void MoreGamesFacebookTwitterAndTheSharePanelOnce()
	{
		MainMenuEventListner menu = Menu;
		Assert.False(menu.moreGamespanel.activeSelf);
		TapMenu("OnClickMoreGames");
		Assert.True(menu.moreGamespanel.activeSelf);
		TapMenu("OnClickMoreGamesNO");
		Assert.False(menu.moreGamespanel.activeSelf);
		// No closes the panel without opening any URL; Yes, and each social button, opens exactly
		// one.
		Assert.Equal(0, Logged("OpenURL"));
		TapMenu("OnClickMoreGames");
		TapMenu("OnClickMoreGamesYes");
		Assert.Equal(1, Logged("OpenURL: market://search?q=brilaro"));
		Assert.False(menu.moreGamespanel.activeSelf);
		TapMenu("Fb");
		Assert.Equal(1, Logged("OpenURL: http://www.facebook.com/examplegamestudio"));
		TapMenu("Tweet");
		Assert.Equal(1, Logged("OpenURL: http://www.twitter.com/Brilaro"));

		// The share panel slides down 0.8 world units within 0.5 s; a second tap leaves it there,
		// with the button pressed and its collider off.
		float y = menu.socialPanel.transform.position.y;
		TapMenu("ShowSharePanel");
		Host.Run(0.5f);
		Assert.Equal(y - 0.8f, menu.socialPanel.transform.position.y, 3);
		Assert.Equal("share-p", menu.SocialBtn.GetComponentInChildren<UISprite>().spriteName);
		Assert.False(menu.SocialBtn.GetComponent<BoxCollider>().enabled);
		TapMenu("ShowSharePanel");
		Host.Run(0.5f);
		Assert.Equal(y - 0.8f, menu.socialPanel.transform.position.y, 3);
		NoErrors();
	}

	[Fact]
	public void RestoreAndUnlockAllFromTheMainMenu()
	{
		TapMenu("onClickRestore");
		Assert.Equal("Nothing to restore.", Label("msg"));
		// Restore sets isRestoreDone even when there was nothing to restore.
		Assert.True(UserPrefs.isRestoreDone);
		Tap<IAPResultHandler>("OnClickCross");

		TapMenu("onClickUnlockAll");
		Assert.Equal(GS.UNLOCKALL, State);
		Assert.NotNull(Open<UnlockAllEventListner>());
		Tap<UnlockAllEventListner>("NoBtn");
		Assert.Equal(GS.MAINMENU, State);
		Assert.Null(Open<UnlockAllEventListner>());

		// With everything unlocked, the unlock-all and restore taps open nothing and stay on the
		// main menu.
		UserPrefs.isAllUnlocked = true;
		TapMenu("onClickUnlockAll");
		TapMenu("onClickRestore");
		Assert.Equal(GS.MAINMENU, State);
		Assert.Null(Open<UnlockAllEventListner>());
		Assert.Null(Open<IAPResultHandler>());
		NoErrors();
	}
}
