/*
 * Drives level selection, the episode carousel, the vehicle menu and the out-of-coins popup
 * through GameTest's Tap and Click helpers, checking GameManager's state, UserPrefs values and
 * label text after each step. Each test starts at the main menu that the base constructor loads,
 * and the helpers here first move on to level selection or the vehicle menu. Coin totals are
 * followed through each purchase: for example, 3500 coins less a 3000 truck leaves 500, and the
 * out-of-coins popup then asks for the shortfall on the next price. One test relaunches to check
 * that a bought episode and the coin total were saved.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using GameState = GameManager.GameState;

/// <summary>Level selection with the episodes carousel, episodes, the vehicle menu, the out-of-coins popup.</summary>
public class LevelVehicleTests : GameTest
{
	/// <summary>
	/// True when any UILabel that FindObjectsOfType returns, which means active ones only, shows
	/// exactly this text; used for messages whose label name the test does not pin down.
	/// </summary>
	static bool Shows(string text)
	{
		return Object.FindObjectsOfType<UILabel>().Any(l => l.text == text);
	}

	/// <summary>
	/// GameObject.Find only sees active objects, so this works only while level selection is
	/// showing its buttons.
	/// </summary>
	static bool Locked(string level)
	{
		return GameObject.Find(level).GetComponent<LevelSelectionMenuListnerNew>().lockedSprite.activeSelf;
	}

	/// <summary>
	/// Local x of a carousel container; the paging checks compare it against whole steps of 1400.
	/// </summary>
	static float X(string name)
	{
		return GameObject.Find(name).transform.localPosition.x;
	}

	/// <summary>
	/// The assert stops a test at once if Normal mode did not reach level selection, so later
	/// failures point at the right step.
	/// </summary>
	static void ToLevelSelection()
	{
		Tap<MainMenuEventListner>("NormalModeClicked");
		Assert.Equal(GameState.LEVELSELECTIONMENU, State);
	}

	/// <summary>
	/// The balance is set before the menus open, so every later buy in the test starts from this
	/// amount; level "1" is open from the start.
	/// </summary>
	static void ToVehicleMenu(int coins)
	{
		UserPrefs.totalCoins = coins;
		ToLevelSelection();
		Click("1");
		Assert.Equal(GameState.VEHICLESELECTIONMENU, State);
		Assert.NotNull(Open<VehicleMenuManager>());
	}

	/// <summary>
	/// Level 1 starts open and level 2 locked; level 3 gives the not-unlocked popup, while level 2
	/// gives the video-unlock popup, which the base class's finished ad result lets succeed.
	/// </summary>
	[Fact]
	public void LevelSelectionOpensLevelsPopupsPanelsShopAndGoesBack()
	{
		ToLevelSelection();
		Assert.False(Locked("1"));
		Assert.True(Locked("2"));

		Click("3");
		Assert.Equal(GameState.LEVELNOTUNLOCKED, State);
		Tap<GeneralPopup>("OnClickCross");
		Assert.Equal(GameState.LEVELSELECTIONMENU, State);
		Assert.Null(Open<GeneralPopup>());

		Click("2");
		Assert.Equal(GameState.LOCKEDLEVELUNLOCK, State);
		Tap<UnlockLevelMenuLocalize>("btnCloseClicked");
		Assert.Null(Open<UnlockLevelMenuLocalize>());
		Click("2");
		Tap<UnlockLevelMenuLocalize>("OnClickWatchVideo");
		Assert.Equal(GameState.LEVELSELECTIONMENU, State);
		// Index 0 moves to 2 after the video, and level 2's lock sprite hides with it.
		Assert.Equal(2, UserPrefs.unlockLevelsArrays[0]);
		Assert.False(Locked("2"));

		Tap<LevelSelectionMenuManager>("RightPanel");
		// Two seconds lets the slide finish; each page turn moves both containers by 1400, e.g.
		// Container1 from 0 to -1400 and Container2 from 1400 to 0, and LeftPanel undoes it.
		Host.Run(2f);
		Assert.Equal(-1400f, X("Container1"));
		Assert.Equal(0f, X("Container2"));
		Tap<LevelSelectionMenuManager>("LeftPanel");
		Host.Run(2f);
		Assert.Equal(0f, X("Container1"));
		Assert.Equal(1400f, X("Container2"));

		Tap<LevelSelectionMenuManager>("Shop");
		Assert.Equal(GameState.STORE, State);
		Tap<StoreMenuEventListner>("BackBtn");
		Assert.Equal(GameState.LEVELSELECTIONMENU, State);
		Tap<LevelSelectionMenuManager>("UnlockAllLevels");
		Assert.Equal(GameState.UNLOCKALLLEVELS, State);
		Tap<UnlockAllEventListner>("NoBtn");
		Assert.Equal(GameState.LEVELSELECTIONMENU, State);

		// Now that level 2 is open, its button leads to the vehicle menu and records 2 as the
		// current level.
		Click("2");
		Assert.Equal(GameState.VEHICLESELECTIONMENU, State);
		Assert.Equal(2, UserPrefs.currentLevel);
		Tap<VehicleMenuManager>("Back");
		Tap<LevelSelectionMenuManager>("Back");
		Assert.Equal(GameState.MAINMENU, State);
		Assert.NotNull(Open<MainMenuEventListner>());
		NoErrors();
	}

	[Fact]
	public void EpisodesTurnBuyForTenThousandAndShowTheNewEpisodePopup()
	{
		// Preset as if episode 3 had just been won, so Normal mode shows the new-episode popup
		// before level selection.
		UserPrefs.currentEpisode = 3;
		UserPrefs.isNewEpisodeUnlocked = true;
		Tap<MainMenuEventListner>("NormalModeClicked");
		Assert.Equal(GameState.NEWEPISODEUNLOCKED, State);
		Tap<NewEpisodeUnlocked>("LevelUnlockedOk");
		Assert.Equal(GameState.LEVELSELECTIONMENU, State);
		// Index 2 is episode 3; the popup's OK keeps it unlocked and clears the pending flag so
		// the popup does not return.
		Assert.True(UserPrefs.episodeUnlockArray[2]);
		Assert.False(UserPrefs.isNewEpisodeUnlocked);
		Tap<CarouselEventListenerNew>("OnClickEpisode");
		Assert.Equal(GameState.LEVELSELECTIONMENU, State);

		// Turning right selects episode 2, which is still locked, so the carousel's overlay shows.
		Tap<CarouselEventListenerNew>("TurnRight");
		Assert.Equal(2, UserPrefs.currentEpisode);
		Assert.True(Open<CarouselEventListenerNew>().overlay.activeSelf);

		// With no coins, the 10000 price leads to out-of-coins, which shows the full 10000 as
		// shortfall and a 15000 pack as first option.
		UserPrefs.totalCoins = 0;
		Tap<CarouselEventListenerNew>("OnClickEpisode");
		Assert.Equal(GameState.EPISODELOCKED, State);
		Assert.Equal("10000", Label("coins"));
		Tap<GeneralPopup>("OnClickBuy");
		Assert.Equal(GameState.OUTOFCOINS, State);
		Assert.Equal("10000", Label("coinsLbl"));
		Assert.Equal("15000", Label("opt1_coins"));
		Tap<LevelOutOfCoins>("No");
		Assert.Equal(GameState.LEVELSELECTIONMENU, State);

		// 12500 covers the 10000 price: 2500 remains, the popup closes and the overlay hides.
		UserPrefs.totalCoins = 12500;
		Tap<CarouselEventListenerNew>("OnClickEpisode");
		Tap<GeneralPopup>("OnClickBuy");
		Assert.Equal(GameState.LEVELSELECTIONMENU, State);
		Assert.Null(Open<GeneralPopup>());
		Assert.Equal(2500, UserPrefs.totalCoins);
		Assert.False(Open<CarouselEventListenerNew>().overlay.activeSelf);
		NoErrors();

		// Launch reads PlayerPrefs back from the same folder, so these checks pass only if the buy
		// was saved.
		Launch(); // the bought episode is kept
		Assert.Equal(2500, UserPrefs.totalCoins);
		Assert.True(UserPrefs.episodeUnlockArray[1]);
	}

	[Fact]
	public void VehicleMenuBuysTrucksUpgradesAndPlays()
	{
		// 3500 coins against the first truck's 3000: No leaves the balance alone, Yes leaves 500
		// and owns index 1.
		ToVehicleMenu(3500);
		Assert.Equal("3000", Label("truckPriceLabel"));
		Tap<VehicleMenuManager>("OnClickBuyVehicle");
		Assert.Equal(GameState.VEHICLEUNLOCK, State);
		Assert.Equal("Buy this truck for 3000 coins?", Label("msgLabel"));
		Tap<VehicleUpgradeConfirmationListener>("NoClicked");
		Assert.Equal(GameState.VEHICLESELECTIONMENU, State);
		Assert.Equal(3500, UserPrefs.totalCoins);
		Tap<VehicleMenuManager>("OnClickBuyVehicle");
		Tap<VehicleUpgradeConfirmationListener>("YesClicked");
		Assert.Equal(GameState.VEHICLESELECTIONMENU, State);
		Assert.Equal(500, UserPrefs.totalCoins);
		Assert.True(UserPrefs.vehicleUnlockArray[1]);
		// The next truck costs 6000; with 500 coins the out-of-coins popup asks for 6000 - 500 =
		// 5500.
		Assert.Equal("6000", Label("truckPriceLabel"));
		Tap<VehicleMenuManager>("OnClickBuyVehicle");
		Assert.Equal(GameState.OUTOFCOINS, State);
		Assert.Equal("5500", Label("coinsLbl"));
		Tap<LevelOutOfCoins>("No");

		// The first engine level costs 500, which spends the last 500 coins and shows 1 of 5
		// levels.
		Tap<VehicleMenuManager>("OnClickEngineUpgrade");
		Assert.Equal("Upgrade engine to level 1 for 500 coins?", Label("msgLabel"));
		Tap<VehicleUpgradeConfirmationListener>("YesClicked");
		Assert.Equal(0, UserPrefs.totalCoins);
		Assert.Equal(1, UserPrefs.engineUpgradeLevel);
		Assert.Equal("1/5", Label("engineLevelLabel"));

		// At 0 coins brakes and steering open the buy-coins prompt; Yes goes to the store with the
		// vehicle menu kept underneath, and Back returns with no upgrade made.
		Tap<VehicleMenuManager>("OnClickBrakesUpgrade");
		Assert.Equal(GameState.OUTOFCOINSBRAKESUPGRADE, State);
		Tap<LevelBuyCoinListener>("NoBtnOnBuyCoin");
		Assert.Equal(GameState.VEHICLESELECTIONMENU, State);
		Assert.Null(Open<LevelBuyCoinListener>());
		Tap<VehicleMenuManager>("OnClickSteeringUpgrade");
		Tap<LevelBuyCoinListener>("YesBtnOnBuyCoinClicked");
		Assert.Equal(GameState.STORE, State);
		Assert.NotNull(Open<VehicleMenuManager>());
		Tap<StoreMenuEventListner>("BackBtn");
		Assert.Equal(GameState.VEHICLESELECTIONMENU, State);
		Assert.Equal(0, UserPrefs.steeringUpgradeLevel);

		// With index 3 already owned, two more buys spend 21000 of the 40000; afterwards the price
		// label is gone and a further buy neither changes state nor takes coins.
		UserPrefs.totalCoins = 40000; // the last two trucks, then nothing is left to buy
		UserPrefs.vehicleUnlockArray[3] = true;
		Tap<VehicleMenuManager>("OnClickBuyVehicle");
		Tap<VehicleUpgradeConfirmationListener>("YesClicked");
		Tap<VehicleMenuManager>("OnClickBuyVehicle");
		Tap<VehicleUpgradeConfirmationListener>("YesClicked");
		Assert.Equal(19000, UserPrefs.totalCoins);
		Assert.Null(Label("truckPriceLabel"));
		Tap<VehicleMenuManager>("OnClickBuyVehicle");
		Assert.Equal(GameState.VEHICLESELECTIONMENU, State);
		Assert.Equal(19000, UserPrefs.totalCoins);

		Tap<VehicleMenuManager>("Play");
		Assert.Equal(GameState.LOADING, State);
		Assert.NotNull(Open<LoadingMenuEventListner>());
		NoErrors();
	}

	[Fact]
	public void OutOfCoinsOffersPacksOpensTheStoreAndCloses()
	{
		// 1000 coins against the 3000 truck: the popup asks for 2000 and offers packs of 5000 and
		// 100000.
		ToVehicleMenu(1000);
		Tap<VehicleMenuManager>("OnClickBuyVehicle");
		Assert.Equal("2000", Label("coinsLbl"));
		Assert.Equal("5000", Label("opt1_coins"));
		Assert.Equal("100000", Label("opt2_coins"));
		// No paid purchase was prepared with InAppBilling's test hooks, so each pack fails, is
		// logged, and the popup closes to an error message while the state goes back to the
		// vehicle menu.
		Tap<LevelOutOfCoins>("Click_Opt1");
		Assert.Contains("Log: InAppBilling: purchase com.brilaro.monster.truck.derby.5000coins failed", log);
		Assert.True(Shows("Unable to buy 5000 coins."));
		Assert.Equal(GameState.VEHICLESELECTIONMENU, State);
		Assert.Null(Open<LevelOutOfCoins>());

		Tap<VehicleMenuManager>("OnClickBuyVehicle");
		Tap<LevelOutOfCoins>("Click_Opt2");
		Assert.True(Shows("Unable to buy 100000 coins."));
		Assert.Equal(GameState.VEHICLESELECTIONMENU, State);

		Tap<VehicleMenuManager>("OnClickBuyVehicle");
		// The store's Back returns to the vehicle menu, not to the out-of-coins popup, and the
		// balance stays 1000.
		Tap<LevelOutOfCoins>("StoreButton");
		Assert.Equal(GameState.STORE, State);
		Tap<StoreMenuEventListner>("BackBtn");
		Assert.Equal(GameState.VEHICLESELECTIONMENU, State);
		Assert.NotNull(Open<VehicleMenuManager>());
		Assert.Null(Open<LevelOutOfCoins>());
		Assert.Equal(1000, UserPrefs.totalCoins);

		// From the episode popup the store goes back to level selection, not to out-of-coins.
		Tap<VehicleMenuManager>("Back");
		// Turning left selects a locked episode, so tapping it offers the buy popup, which at 1000
		// coins leads to out-of-coins.
		Tap<CarouselEventListenerNew>("TurnLeft");
		Tap<CarouselEventListenerNew>("OnClickEpisode");
		Tap<GeneralPopup>("OnClickBuy");
		Tap<LevelOutOfCoins>("StoreButton");
		Assert.Equal(GameState.STORE, State);
		Tap<StoreMenuEventListner>("BackBtn");
		Assert.Equal(GameState.LEVELSELECTIONMENU, State);
		Assert.Null(Open<LevelOutOfCoins>());
		Assert.NotNull(Open<LevelSelectionMenuManager>());
		NoErrors();
	}
}
