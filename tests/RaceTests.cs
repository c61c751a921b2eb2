/*
 * Plays races in the level scenes: loading, HUD controls reaching the truck, shields and rockets,
 * the tutorial, pause, completion, crash, out-of-time and skip popups, then the truck, map-camera
 * and menu-backdrop scripts. StartRace goes from the main menu to a running race and waits 4 s;
 * Finish sends the truck the same message a level's finish, crash or clock sends. Time moves only
 * through Host.Run and Host.Frame, and Input's fields are set directly for touches, mouse presses
 * and tilt. Money is followed through each popup, e.g. 400 coins less 150 for extra time leaves
 * 250.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using GS = GameManager.GameState;

/// <summary>Loading, the race HUD, its popups, the truck and scene scripts.</summary>
public class RaceTests : GameTest
{
	// Main menu, level button, the vehicle menu's Play, then the load and the 2 s start.
	static void StartRace(string level = "1", bool tutorialSeen = true)
	{
		// False makes the race open the tutorial paused; true lets it start at once.
		UserPrefs.isTutorialShown = tutorialSeen;
		Tap<MainMenuEventListner>("NormalModeClicked");
		Click(level);
		Tap<VehicleMenuManager>("Play");
		// Four seconds cover the scene load and the two-second countdown to GAMEPLAY.
		Host.Run(4f);
	}

	/// <summary>
	/// Looked up by tag on each use, so it follows the truck after a reload or restart.
	/// </summary>
	static GameObject Truck { get { return GameObject.FindWithTag("Player"); } }
	/// <summary>
	/// Null while a popup or pause hides the HUD, as several tests check.
	/// </summary>
	static HUDMenuEventListner Hud { get { return Open<HUDMenuEventListner>(); } }
	static void H(string method, object arg = null) { Tap<HUDMenuEventListner>(method, arg); }
	static void P(string method) { Tap<PauseMenuEventListner>(method); }
	static void LC(string method) { Tap<LevelCompleteMenuLocalize>(method); }
	static void Crash(string method) { Tap<LevelCrashMenuLocalize>(method); }
	static void Skip(string method) { Tap<SkipLevelMenuListenerNew>(method); }
	static void OutOfTime(string method) { Tap<OutOfTimeEventListner>(method); }
	static void Tweet(string method) { Tap<Prime31.TweetDialogEventListner>(method); }
	// What the level's own finish, crash or clock calls on the truck.
	static void Finish(string call) { Truck.SendMessage(call, 0f); Host.Run(0.2f); }
	/// <summary>
	/// The point where both respawn and revive put the truck back.
	/// </summary>
	static readonly Vector3 spawn = new Vector3(0f, 1f, -40f);

	[Fact] // 13
	public void PlayLoadsTheEpisodeSceneAndStartsTheRaceTwoSecondsLater()
	{
		Tap<MainMenuEventListner>("NormalModeClicked");
		Click("1");
		Tap<VehicleMenuManager>("Play");
		Assert.Equal(GS.LOADING, State);
		// Episode 1's scene loads on Play; the state is still LOADING at 1.5 s and GAMEPLAY by 2.5
		// s.
		Assert.Equal("Windmill", Application.loadedLevelName);
		Host.Run(1.5f);
		Assert.Equal(GS.LOADING, State);
		Host.Run(1f);
		Assert.Equal(GS.GAMEPLAY, State);
		Assert.Null(Open<LoadingMenuEventListner>());
		Assert.True(Truck && GameObject.FindWithTag("Hud"));
		NoErrors();
	}

	[Fact] // 13 tap, episode 2's scene; 22 RemoveBanner
	public void ATapStartsAtOnceAndAdMessagesHideWhenAdsAreRemoved()
	{
		// Ads removed and episode 2 current: its scene loads and both ad messages hide.
		UserPrefs.isIgnoreAds = true;
		UserPrefs.currentEpisode = 2;
		UserPrefs.episodeUnlockArray[1] = true;
		Tap<MainMenuEventListner>("NormalModeClicked");
		Click("1");
		Tap<VehicleMenuManager>("Play");
		Assert.Equal("Whirlpool", Application.loadedLevelName);
		Assert.False(Open<LoadingMenuEventListner>().addMessage.activeSelf);
		Assert.False(Open<RemoveBanner>().addMessage.activeSelf);
		// A touch starts the race at once instead of waiting out the countdown.
		Tap<LoadingMenuEventListner>("OnTouchToStartPress");
		Assert.Equal(GS.GAMEPLAY, State);
		Assert.Null(Open<LoadingMenuEventListner>());
	}

	[Fact] // 14 (steering: wheel, tilt, buttons)
	public void HudPedalsWheelBoostRespawnHealthAndPauseReachTheTruck()
	{
		StartRace();
		VehicleParent vp = Truck.GetComponent<VehicleParent>();
		// Each pedal's input is read through a lambda: pressing sets it to 1 and releasing to 0.
		foreach (var (pedal, input) in new (string, System.Func<float>)[] {
			("AccelerateForward", () => vp.accelInput), ("AccelerateBack", () => vp.brakeInput), ("Brake", () => vp.ebrakeInput) })
		{
			H("onPress" + pedal, true);
			Assert.Equal(1f, input());
			H("onRelease" + pedal);
			Assert.Equal(0f, input());
		}
		// A wheel angle of -100 gives -0.5 steering, and the health bar copies the engine's 0.4.
		Open<SteeringWheel>().angle = -100f;
		vp.engine.HealthLeft = 0.4f;
		Host.Run(0.1f);
		Assert.Equal(-0.5f, vp.steerInput);
		Assert.Equal(0.4f, Hud.HealthBar.fillAmount);
		H("ShowBoostTutorial");
		H("onPressBoost", true);
		Assert.True(HUDMenuEventListner.isBoost);
		H("ActivateTutorialPanel", true); // the level's revive prompt: a touch leaves it
		Input.mouseButtons[0] = true;
		Host.Run(0.1f);
		Input.mouseButtons[0] = false;
		Assert.True(Hud.tutorialPanel.activeSelf);
		H("ActivateTutorialPanel", false);
		H("onReleaseBoost");
		// Releasing boost clears the HUD flag, the vehicle's boost button and the camera's motion
		// blur.
		Assert.False(HUDMenuEventListner.isBoost || vp.boostButton || Camera.main.GetComponent<MotionBlur>().enabled);

		// Respawn moves the truck to the spawn point and holds the handbrake at 1, released by 1.2
		// s with every renderer back on.
		Truck.transform.position = new Vector3(7f, 0f, 3f);
		H("onPressRespawn", true);
		Assert.Equal(spawn, Truck.transform.position);
		Assert.Equal(1f, vp.ebrakeInput);
		Host.Run(1.2f);
		Assert.Equal(0f, vp.ebrakeInput);
		Assert.All(Truck.GetComponentsInChildren<MeshRenderer>(), r => Assert.True(r.enabled));

		UserPrefs.accelerometerFactor = 1; // tilt, with its dead zone
		// Tilt of 0.09 falls inside the dead zone and gives 0; -0.3 passes through unchanged.
		Input.acceleration = new Vector3(0.09f, 0f, 0f);
		Host.Run(0.1f);
		Assert.Equal(0f, vp.steerInput);
		Input.acceleration = new Vector3(-0.3f, 0f, 0f);
		Host.Run(0.1f);
		Assert.Equal(-0.3f, vp.steerInput);
		UserPrefs.accelerometerFactor = 2; // buttons ease the steering to full lock
		// Just after the press steering is still slightly left, between -0.15 and -0.05; after 2 s
		// it reaches full right, 1.
		H("onPressTurnRight", true);
		Assert.InRange(vp.steerInput, -0.15f, -0.05f);
		Host.Run(2f);
		Assert.Equal(1f, vp.steerInput);

		// Pausing stops time with a time scale of 0 and hides the HUD.
		H("onClickPauseButton");
		Assert.Equal(GS.PAUSED, State);
		Assert.Equal(0f, Time.timeScale);
		Assert.Null(Hud);
		NoErrors();
	}

	[Fact] // 14: one shield at a time, each limited per level
	public void ShieldsAndRocketsRunOutPerLevel()
	{
		StartRace();
		GameObject shield = Truck.transform.FindChild("shield").gameObject;
		// A second tap while a shield is up uses no extra one: the count stays 1.
		H("onClickShieldBtn", true);
		Assert.True(shield.activeSelf);
		H("onClickShieldBtn", true);
		Assert.Equal(1, Open<GamePlaySpawner>().noOfShieldsUsed);
		Host.Run(10f);
		Assert.False(shield.activeSelf);
		Assert.Equal("1", Label("ShieldCounter"));
		// This tap raises the second shield and disables the button while it lasts; after it
		// expires a further tap has none left, so the counter shows 0.
		H("onClickShieldBtn", true);
		Assert.False(Hud.ShieldBtn.GetComponent<BoxCollider>().enabled);
		Host.Run(10.1f);
		H("onClickShieldBtn", true);
		Assert.False(shield.activeSelf);
		Assert.Equal("0", Label("ShieldCounter"));

		// Three taps fire only the two rockets available; the counter reaches 0 and the button
		// locks.
		for (int i = 0; i < 3; i++) H("onClickRocketBtn", true);
		Assert.Equal(2, Object.FindObjectsOfType<AutoDestruct>().Length);
		Assert.Equal("0", Label("RocketCounter"));
		Assert.False(Hud.RocketBtn.GetComponent<BoxCollider>().enabled);
	}

	[Fact] // 14 tutorial, 15 restart
	public void TutorialSkipOffersItAgainStartMarksItSeen()
	{
		// An unseen tutorial holds the race at time scale 0.
		StartRace(tutorialSeen: false);
		Assert.Equal(0f, Time.timeScale);
		Assert.NotNull(GameObject.Find("TutorialLabel1"));
		// Skipping resumes and removes the tutorial without marking it seen, so the restart shows
		// it again.
		H("OnClickSkip");
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(GameObject.Find("TutorialContainer"));
		H("onClickPauseButton");
		P("onClickRestart");
		Host.Run(4f);
		Assert.Equal(GS.GAMEPLAY, State);
		H("OnClickNext");
		H("OnClickNext");
		// Two Next taps reach the third page, where the start button replaces the paging buttons;
		// Start marks the tutorial seen.
		Assert.True(GameObject.Find("TutorialLabel3") && GameObject.Find("startBtn") && !GameObject.Find("tutorialBtns"));
		H("OnClickStart");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(UserPrefs.isTutorialShown);
		NoErrors();
	}

	[Fact] // 15
	public void PauseSwitchesSoundAndControlsThenResumes()
	{
		StartRace();
		H("onClickPauseButton");
		Assert.Equal("3000", Label("coins"));
		P("ToggleSound");
		Assert.False(UserPrefs.isSound);
		Assert.Equal("off", Open<PauseMenuEventListner>().soundBtn.GetComponentInChildren<UISprite>().spriteName);
		// Touch chosen in pause shows the left steer button on resume and hides the wheel.
		P("ChangeControlToTouch");
		Assert.Equal("arrowsp-p", Open<PauseMenuEventListner>().touchControl.GetComponentInChildren<UISprite>().spriteName);
		P("onClickResume");
		Assert.Equal(GS.GAMEPLAY, State);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Hud.leftSteerBtn.activeSelf && !Hud.steeringWheel.gameObject.activeSelf);
	}

	[Fact] // 15 exit and buy; 21 interstitial unless ads are removed
	public void PauseExitAndBuyLeaveTheRaceWithAnInterstitial()
	{
		StartRace();
		H("onClickPauseButton");
		P("onClickExit");
		Assert.Equal(GS.MAINMENU, State);
		Assert.Equal(0f, SoundManager.Instance.vehicleEngineSoundSource.volume);
		Assert.Equal("MenusScene", Application.loadedLevelName);
		Assert.NotNull(Open<MainMenuEventListner>());
		// Exit sets engine volume to 0 and shows one interstitial; with ads removed, Buy adds no
		// second one, while resume puts engine volume back to 1.
		Assert.Single(log, l => l.EndsWith("showing an interstitial ad"));
		UserPrefs.isIgnoreAds = true;
		StartRace();
		H("onClickPauseButton");
		P("onClickResume");
		Assert.Equal(1f, SoundManager.Instance.vehicleEngineSoundSource.volume);
		H("onClickPauseButton");
		P("onClickBuy");
		Assert.Equal(GS.VEHICLESELECTIONMENU, State);
		Assert.NotNull(Open<VehicleMenuManager>());
		Assert.Single(log, l => l.EndsWith("showing an interstitial ad"));
		NoErrors();
	}

	[Fact] // 16
	public void LevelCompleteUnlocksPaysAndGoesOnToTheNextLevel()
	{
		StartRace();
		// Level 1 completed: level 2 unlocks and 275 coins are paid, 100 of them time bonus;
		// Continue loads level 2 without paying again.
		Finish("levelCompleted");
		Assert.Equal(GS.LEVELCOMPLETE, State);
		Assert.Equal(2, UserPrefs.unlockLevelsArrays[0]);
		Assert.Equal("275", Label("totalCash"));
		Assert.Equal("100", Label("timeBonusCash"));
		Assert.Equal(275, UserPrefs.totalCoins);
		LC("bttnContinueClicked");
		Host.Run(4f);
		Assert.Equal(GS.GAMEPLAY, State);
		Assert.Equal(2, UserPrefs.currentLevel);
		Assert.Equal(275, UserPrefs.totalCoins);
		NoErrors();
	}

	[Fact] // 20, and 16's "paid once" across the tweet dialog
	public void TweetDialogIsPrefilledAndGoesBackWithoutPayingAgain()
	{
		StartRace();
		Finish("levelCompleted");
		LC("bttnTweetPressed");
		// The dialog opens prefilled; closing or OK returns to level complete and the total stays
		// 275.
		Assert.StartsWith("Loving this #mobile #game", Open<Prime31.TweetDialogEventListner>().tweetTxt.value);
		Tweet("OnClickClose");
		Assert.Equal(GS.LEVELCOMPLETE, State);
		LC("bttnTweetPressed");
		Tweet("OnClickOK");
		Assert.Equal(GS.LEVELCOMPLETE, State);
		Assert.Equal(275, UserPrefs.totalCoins);
	}

	[Fact] // 16: truck at level 4, every third completion asks, level 18 moves to episode 2
	public void TruckRewardEnjoyPromptAndEpisodeEnd()
	{
		// Both counters at 3, so completing level 3 gives the truck reward and then the enjoy
		// prompt; four stars fill four sprites and, after 0.5 s, open the store page.
		UserPrefs.currentLevelForRateUs = 3;
		UserPrefs.unlockLevelsArrays[0] = 3;
		StartRace("3");
		Finish("levelCompleted");
		Assert.Equal(GS.NEWVEHICLEUNLOCKED, State);
		Assert.True(UserPrefs.vehicleUnlockArray[1]);
		Tap<NewVehicleUnlockedListner>("OnClickCross");
		Assert.Equal(GS.LEVELENJOY, State);
		Tap<LevelEnjoyMenuEventListner>("onClickYes");
		Tap<RateUsLocalize>("onClickStar4");
		Assert.Equal(4, Open<RateUsLocalize>().stars.Count(s => s.GetComponentInChildren<UISprite>().spriteName == "star1-fill-rate"));
		Host.Run(0.5f);
		Assert.Contains("Log: OpenURL: market://details?id=com.brilaro.monster.truck.derby", log);
		Assert.Equal(GS.LEVELCOMPLETE, State);

		LC("bttnHomeClicked");
		// Level 18 ends episode 1: completing it unlocks episode 2, flags it as new and hides
		// Next; Home moves to episode 2, level 1.
		UserPrefs.unlockLevelsArrays[0] = 18;
		StartRace("18");
		Finish("levelCompleted");
		Assert.True(UserPrefs.episodeUnlockArray[1] && UserPrefs.isNewEpisodeUnlocked);
		Assert.False(Open<LevelCompleteMenuLocalize>().nextBtn.activeSelf);
		LC("bttnHomeClicked");
		Assert.Equal(2, UserPrefs.currentEpisode);
		Assert.Equal(1, UserPrefs.currentLevel);
		NoErrors();
	}

	[Fact] // 17, 22 revive: skip, a video revives at the spawn point (a second within TIME_TO_SHOW_AD is refused), retry, continue
	public void CrashOffersSkipReviveRetryAndContinue()
	{
		StartRace();
		// Moved off the spawn point so the revive's reset can be seen.
		Truck.transform.position = new Vector3(3f, 0f, 3f);
		Finish("levelFailed");
		Assert.Equal(GS.CRASHED, State);
		Assert.Null(Hud);
		Assert.True(Open<LevelCrashMenuLocalize>().GrpOriginal.activeSelf);
		Crash("btnSkipClicked");
		// The skip popup shows the 500 price; No goes back to the crash screen with the HUD still
		// hidden.
		Assert.Equal("500", Label("coinslbl"));
		Skip("onClickNo");
		Assert.Null(Hud);
		Crash("btnRevive");
		Assert.Equal(GS.GAMEPLAY, State);
		Assert.NotNull(Hud);
		Assert.Equal(spawn, Truck.transform.position);
		Open<GamePlaySpawner>().LevelFail();
		Host.Run(0.2f);
		Crash("btnRevive");
		// The second revive is refused with a message popup, leaving the crash screen up.
		Assert.Equal(GS.CRASHED, State);
		Assert.NotNull(Open<PurchaseSuccessfullEventListner>());
		Assert.Null(Hud);
		// Retry reloads and races again; Continue after a crash goes to the vehicle menu.
		Crash("bttnRetry");
		Host.Run(4f);
		Assert.Equal(GS.GAMEPLAY, State);
		Finish("levelFailed");
		Crash("bttnContinue");
		Assert.Equal(GS.VEHICLESELECTIONMENU, State);
		Assert.NotNull(Open<VehicleMenuManager>());
	}

	[Fact] // 18
	public void OutOfTimeBuysTimeOrOffersCoins()
	{
		StartRace();
		// 400 coins; the clock runs out within 180 s.
		UserPrefs.totalCoins = 400;
		Host.Run(180f);
		Assert.Equal(GS.LEVELOUTOFTIME, State);
		Assert.Null(Hud);
		OutOfTime("btnFuel25Clicked");
		Assert.Equal(GS.GAMEPLAY, State);
		// The 25 option costs 150, 400 becoming 250, and adds time: still racing after 19 s more,
		// out again by 20.5 s.
		Assert.Equal(250, UserPrefs.totalCoins);
		Assert.NotNull(Hud);
		Host.Run(19f);
		Assert.Equal(GS.GAMEPLAY, State);
		Host.Run(1.5f);
		Assert.Equal(GS.LEVELOUTOFTIME, State);
		OutOfTime("btnFuel50Clicked");
		// With 250 coins the 50 option turns to a 2000-coin purchase, which fails unpaid.
		Assert.Equal("Unable to buy 2000 coins.", Open<IAPResultHandler>().msg.text);
		OutOfTime("btnRestartClicked");
		Assert.Equal(GS.GAMEPLAY, State);
		Assert.NotNull(Hud);
		NoErrors();
	}

	[Fact] // 19
	public void SkipLevelCostsFiveHundredCoins()
	{
		StartRace();
		Finish("levelFailed");
		// 320 coins against the 500 skip: CoinsReq holds the 180 short.
		UserPrefs.totalCoins = 320;
		Crash("btnSkipClicked");
		Skip("onClickSkip");
		Assert.Equal(GS.OUTOFCOINS, State);
		Assert.Equal(180, UserPrefs.CoinsReq);
		Tap<LevelOutOfCoins>("No");
		UserPrefs.totalCoins = 600;
		Skip("onClickSkip");
		Assert.Equal(GS.LEVELSELECTIONMENU, State);
		// 600 covers it, leaving 100, and level 2 unlocks and becomes current.
		Assert.Equal(100, UserPrefs.totalCoins);
		Assert.Equal(2, UserPrefs.unlockLevelsArrays[0]);
		Assert.Equal(2, UserPrefs.currentLevel);

		UserPrefs.unlockLevelsArrays[0] = 18; // a replayed level's skip unlocks nothing more
		UserPrefs.totalCoins = 500;
		Click("17");
		Tap<VehicleMenuManager>("Play");
		// 184 s: the 4 s start plus the 180 s clock.
		Host.Run(184f);
		OutOfTime("btnSkipClicked");
		Skip("onClickSkip");
		Assert.Equal(18, UserPrefs.unlockLevelsArrays[0]);
		Assert.False(UserPrefs.episodeUnlockArray[1]);
		Assert.Equal(GS.LEVELSELECTIONMENU, State);
	}

	[Fact] // 22
	public void TruckAndMapCameraScripts()
	{
		StartRace();
		GameObject light = Truck.GetComponent<IndicatorLights>().indicatorLight;
		int flips = 0;
		// Counts light changes over 120 frames; 3 or 4 are expected.
		for (int i = 0; i < 120; i++) { bool was = light.activeSelf; Host.Frame(); if (was != light.activeSelf) flips++; }
		Assert.InRange(flips, 3, 4);

		// Rolled 90° about z, the truck rights itself partly, to between 50° and 60° within 3 s.
		Truck.transform.rotation = Quaternion.Euler(0f, 0f, 90f);
		Host.Run(3f);
		Assert.InRange(Truck.transform.eulerAngles.z, 50f, 60f);

		Camera map = Open<TouchCamera>().GetComponent<Camera>();
		// One finger from 100 to 110, then none, then two spreading from 200 to 400 apart; after
		// the 10-pixel drag the camera x is checked against -10 × 60 / 720 × 2, about -1.667, and
		// the pinch ends at size 30.
		foreach (var touches in new[] { new[] { 100f }, new[] { 110f }, new float[0], new[] { 540f, 740f }, new[] { 540f, 940f } })
		{
			Input.touches.Clear();
			Input.touches.AddRange(touches.Select(x => new Vector2(x, 360f)));
			Host.Frame();
			if (touches.Length == 0) Assert.Equal(-10f * 60f / 720f * 2f, map.transform.position.x, 3);
		}
		Assert.Equal(30f, map.orthographicSize, 3);
		Input.touches.Clear();

		// A fired rocket removes itself within 2 s.
		H("onClickRocketBtn", true);
		Assert.NotNull(Open<AutoDestruct>());
		Host.Run(2f);
		Assert.Null(Open<AutoDestruct>());

		// blastCar leaves 4 parts, fire and flames, a mass of 6000 and the vehicle script off; the
		// parts are gone by 9 s.
		Truck.SendMessage("blastCar", false);
		Host.Frame();
		GameObject parts = GameObject.FindWithTag("DestroyedParts");
		Assert.Equal(4, parts.transform.childCount);
		Assert.True(Truck.transform.FindChild("fire").gameObject.activeSelf && Truck.transform.FindChild("flames").gameObject.activeSelf);
		Assert.Equal(6000f, Truck.GetComponent<Rigidbody>().mass);
		Assert.False(Truck.GetComponent<VehicleParent>().enabled);
		Host.Run(9f);
		Assert.Equal(0, parts.transform.childCount);
		NoErrors();
	}

	[Fact] // 22: the menu backdrop shows one camera point at a time
	public void MenuBackdropTurnsTheStandAndCyclesTheCameraPoints()
	{
		Transform stand = GameObject.Find("CarStand").transform;
		GameObject[] points = Open<CameraSwitch>().cameraPoints;
		float y = stand.eulerAngles.y;
		for (int i = 0; i < 5; i++)
		{
			// One point at a time is active, changing each second; the fifth check wraps to point
			// 0, and the stand turns about 50° over the 5 s.
			Assert.True(points[i % 4].activeSelf);
			Assert.Single(points, p => p.activeSelf);
			Host.Run(1f);
		}
		Assert.InRange(stand.eulerAngles.y - y, 49f, 51f);
	}
}
