/*
 * Turns on-screen HUD input into driving commands, and runs the in-level tutorials, the shield
 * timer and the rocket counter. Press handlers only set static flags. FixedUpdate reads those
 * flags each physics step and passes them to the VehicleParent given to SetTarget, while release
 * handlers clear the flag and zero that input on the vehicle at once.
 * UserPrefs.accelerometerFactor picks the steering mode (0 wheel, 1 tilt, 2 left/right buttons),
 * and changecontrols, ToggleHud and FixedUpdate all branch on it. Tutorial panels pause play by
 * setting Time.timeScale to 0 until one of their buttons sets it back to 1.
 */
using UnityEngine;
using System.Collections;

public class HUDMenuEventListner : MonoBehaviour {

	DeviceOrientation orientation;
	AudioSource soundManagerAudio;

	/// <summary>
	/// Static input flags outlive this instance, so Start clears them to stop a button held in an
	/// earlier level from carrying over.
	/// </summary>
	public static bool isBrakePressed = false;
	public static bool isReverse = false;
	public static bool isAccel = false;
	public static bool isLeft = false;
	public static bool isRight = false;
	/// <summary>
	/// Steering change added on each FixedUpdate step while a touch steering button is held.
	/// </summary>
	float factor = 0.03f;
	int cameraPosition = 1;
    GameObject car = null;
    VehicleParent vp;
	public static bool isBoost = false;

	[HideInInspector]
	public GamePlaySpawner spawner;

	public SteeringWheel steeringWheel;

	public UISprite HealthBar;
    public UISprite ShieldTimerSprite;
	public UILabel ShieldCounter;
	public UILabel RocketCounter;

	public GameObject tutorialPanel;
	public GameObject leftSteerBtn;
	public GameObject rightSteerBtn;
    public GameObject bottomRight;
    public GameObject topRight;
	public GameObject RocketBtn;
	public GameObject ShieldBtn;
	public GameObject HealthBtn;

	public GameObject TutorialContainer;
	public GameObject[] TutorialLabels;
	public GameObject startBtn;
    public GameObject tutorialBtns;
    
	public static bool isTutorialShown = false;
	/// <summary>
	/// True while the panel opened by ActivateTutorialPanel(true) is up; it blocks the
	/// tap-to-dismiss in FixedUpdate and cuts the shield timer short.
	/// </summary>
	bool isTutorialPanelActive=false;
	int curTutorialNo;
    float ShieldTimer;
    bool soundChanged = false;
	public static float accelPressedTime ;
	public static float brakePressedTime;
	public static float steerPressedTime = 0;
    bool isTargetAssigned = false;
    bool isShieldOn = false;
	bool isBoostTutorialShown = false;

	/// <summary>
	/// Both enabling and disabling reapply the steering mode, so the visible control follows the
	/// current UserPrefs.accelerometerFactor.
	/// </summary>
	void OnEnable() {
        if (spawner != null) {
            spawner.ToggleMapCamera(true);
        }
		changecontrols ();	
	}
	void OnDisable() {
		changecontrols ();	

        if (spawner != null) {
            spawner.ToggleMapCamera(false);
        }
    }

	public void SetTarget(GameObject obj)
	{
		car = obj;
		vp = obj.GetComponent<VehicleParent>();
		
		// FixedUpdate does nothing until this flag is set.
		isTargetAssigned = true;
	}
	
	/// <summary>
	/// Shows only the control for the current steering mode; any other value leaves the three
	/// controls as they were.
	/// </summary>
	public void changecontrols()
	{
		try {
            
	
					if (UserPrefs.accelerometerFactor == 0) {
						leftSteerBtn.SetActive (false);
						rightSteerBtn.SetActive (false);
						steeringWheel.gameObject.SetActive (true);
					} else if (UserPrefs.accelerometerFactor == 1) {
						leftSteerBtn.SetActive (false);
						rightSteerBtn.SetActive (false);
						steeringWheel.gameObject.SetActive (false);
					} else if (UserPrefs.accelerometerFactor == 2) {
						leftSteerBtn.SetActive (true);
						rightSteerBtn.SetActive (true);
						steeringWheel.gameObject.SetActive (false);
					}
        } catch (System.Exception ex) {
        }
		
	}

    /// <summary>
    /// Start runs again from the top, so HUD setup retries once a second until the game state is
    /// GAMEPLAY.
    /// </summary>
    IEnumerator WaitAndInitializeAgain(float wait)
    {
        yield return new WaitForSeconds(wait);
        Start();
    }

	// Use this for initialization
	void Start () {

        if (GameManager.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY) {
            StartCoroutine(WaitAndInitializeAgain(1));
            return;
        }

        SubMenusManager.Instance.SetHud(this.gameObject);

        orientation = Input.deviceOrientation;
		isBrakePressed = false;
		isReverse = false;
		isAccel = false;
		isLeft = false;
		isRight = false;

		//steer time presser since last pressed
		steerPressedTime = 0;
		accelPressedTime = 0;
		brakePressedTime = 0;

		ShieldCounter.text = UserPrefs.NoOfShieldsPerLevel.ToString();
        RocketCounter.text = UserPrefs.NoOfMissilesPerLevel.ToString();

        isShieldOn = false;
        ShieldTimerSprite.fillAmount = 1;


		soundManagerAudio = GameObject.Find ("SoundManager").GetComponent<AudioSource> ();
		// Music is halved for the level, and OnDestroy doubles it back, so these two must stay
		// paired.
		soundManagerAudio.volume /= 2;

		isTutorialShown = false;
        
        
        // The intro tutorial appears only on levels up to 4 while the saved flag is false; it
        // mutes sound, freezes time and shows the first label with the step buttons.
        if (!UserPrefs.isTutorialShown && UserPrefs.currentLevel <= 4)
        {
            if (UserPrefs.isSound)
            {
                GameManager.Instance.ChangeState(GameManager.SoundState.MUTESOUND);
            }
            curTutorialNo = 0;
            Time.timeScale = 0;
            TutorialContainer.SetActive(true);
            TutorialLabels[curTutorialNo].SetActive(true);
            tutorialBtns.SetActive(true);
            isTutorialShown = true;
            startBtn.SetActive(false);
        }
        else
        {
            isTutorialShown = false;
            TutorialContainer.SetActive(false);
        }
    }


    #region Tutorial Functions

	/// <summary>
	/// Skip resumes time but stores the seen flag as false, so Start shows the tutorial again on
	/// the next level up to 4.
	/// </summary>
	public void OnClickSkip()
	{
		if (UserPrefs.isSound)
		{
			GameManager.Instance.ChangeState(GameManager.SoundState.UNMUTESOUND);
			SoundManager.Instance.PlayAudio();
		}
		UserPrefs.isTutorialShown = false;
		TutorialLabels[curTutorialNo].SetActive(false);
		curTutorialNo = 0;
		isTutorialShown = false;
		Time.timeScale = 1;
		TutorialContainer.SetActive(false);
	}

	public void OnClickStart()
	{
		if (UserPrefs.isSound)
		{
			GameManager.Instance.ChangeState(GameManager.SoundState.UNMUTESOUND);
			SoundManager.Instance.PlayAudio();
		}
		// Only finishing through the start button saves the tutorial as seen.
		UserPrefs.isTutorialShown = true;
		Time.timeScale = 1;
		isTutorialShown = false;
		TutorialContainer.SetActive(false);


	}

	/// <summary>
	/// Hiding tutorialBtns on the last label is what keeps curTutorialNo inside TutorialLabels.
	/// With four labels, three clicks reach index 3, which is Length - 1, and the start button
	/// replaces the step buttons.
	/// </summary>
	public void OnClickNext()
	{
		TutorialLabels[curTutorialNo].SetActive(false);
		curTutorialNo++;
		TutorialLabels[curTutorialNo].SetActive(true);
		
		if (curTutorialNo == TutorialLabels.Length - 1)
		{
			tutorialBtns.SetActive(false);
			startBtn.SetActive(true);
		}
	}
    #endregion
	void OnDestroy()
	{
        if (soundManagerAudio)
        {
            soundManagerAudio.volume *= 2;
        }
	}

	void FixedUpdate()
	{
		// Only on these levels does a tap anywhere dismiss the boost tutorial panel; the panel
		// opened by ActivateTutorialPanel stays until its own buttons.
		if (UserPrefs.currentLevel == 1 || UserPrefs.currentLevel == 4 || UserPrefs.currentLevel == 9) {
			if (isBoostTutorialShown && !isTutorialPanelActive) {
				if (Input.GetMouseButton (0)) {
					isTutorialShown=false;
					tutorialPanel.SetActive (false);
				}
			}
				}
        
        // If the vehicle is lost after SetTarget, it is looked up again by the "Player" tag.
        if (!isTargetAssigned)
            return;

        try
        {
            if (vp == null)
            {
                vp = GameObject.FindWithTag("Player").GetComponent<VehicleParent>();
                if (vp == null)
                    return;
            }
        }
        catch (System.Exception ex)
        {
            return;
        }

        HealthBar.fillAmount = vp.engine.HealthLeft; 

				// Only one pedal is applied per step: accelerate wins over reverse, and reverse
				// wins over brake.
				if (isAccel) {
					vp.SetAccel (1f);
				}else if (isReverse) {
					vp.SetBrake (1f);
				} else if (isBrakePressed) {
			vp.SetEbrake(1f);
				}

        if (GameManager.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY && !isTutorialShown)
        {
           
		}
		
		
		if (UserPrefs.accelerometerFactor == 2 ){
			if(isLeft){
                // Each step moves steerInput by factor toward the held side; from 0, holding left
                // for 33 steps gives -0.99.
                vp.SetSteer(vp.steerInput > -1? vp.steerInput - factor: -1);
			}else if(isRight){
                vp.SetSteer(vp.steerInput < 1? vp.steerInput + factor : 1);
			}
		}
		else if (UserPrefs.accelerometerFactor == 0) {
            vp.SetSteer(steeringWheel.GetInput());
		} 
		else if (UserPrefs.accelerometerFactor == 1) {
			// Dead zone: doubled x must leave the -0.2..0.2 band, so |x| must exceed 0.1. For
			// example, x = 0.15 doubles to 0.3 and steers by the raw 0.15, while x = 0.08 doubles
			// to 0.16 and sets steer to 0.
			if (Input.acceleration.x*2 < -0.2f || Input.acceleration.x * 2 > 0.2f) {
				if (orientation == Input.deviceOrientation) {
                    vp.SetSteer(Input.acceleration.x);
				} else {
                    vp.SetSteer(Input.acceleration.x);
				}
			} else {
                vp.SetSteer(0f);
				}
		}

	}

	public void onClickPauseButton()
	{
		if (GameManager.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY) {
			return;
		}
		spawner.ToggleMapCamera (false);
        // Time is frozen here only when no tutorial is showing.
        if (!isTutorialShown){
            Time.timeScale = 0;
        }
						GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.PAUSED);
	}

	public void onClickCameraButton()
	{
		if (GameManager.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY) {
			return;
		}
		cameraPosition ++;
		if (cameraPosition > 9) {
			cameraPosition = 1;
				}
	}

	public void onPressRespawn(bool isDown)
	{
		if (GameManager.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY) {
			return;
		}

        if (!isTutorialShown) {
            FindObjectOfType<WheelControllerGenericNew>().Respawn();
        }
	}

	public void onPressAccelerateBack(bool isDown)
	{
		if (GameManager.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY) {
			return;
		}
		isReverse = true;
	}

	public void onReleaseAccelerateBack()
	{
		isReverse = false;
		vp.SetBrake(0);
	}

	public void onPressAccelerateForward(bool isDown)
	{
		if (GameManager.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY) {
			return;
		}
		isAccel = true;
	}

	public void onReleaseAccelerateForward()
	{
		isAccel = false;
		vp.SetAccel(0);
	}

	public void onPressBrake(bool isDown)
	{
		if (GameManager.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY) {
			return;
		}
		isBrakePressed = true;
	}

	public void onReleaseBrake()
	{
				isBrakePressed = false;
		vp.SetEbrake (0);
	}

	public void onPressBoost(bool isDown)
	{
		if (GameManager.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY) {
			return;
		}
		isBoost = true;
		if (isBoostTutorialShown) {
			isTutorialShown=false;
			tutorialPanel.SetActive (false);
			Time.timeScale=1;
		}
	}

	public void onReleaseBoost()
	{
		isBoost = false;
		// Releasing boost also turns off the main camera's MotionBlur and zeroes both accel and
		// boost on the vehicle.
		Camera.main.GetComponent<MotionBlur> ().enabled = false;
		vp.SetAccel (0);
		vp.SetBoost (false);
	}

	public void onPressTurnLeft(bool isDown)
	{
		if (GameManager.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY) {
			return;
		}
		isLeft=true;		
	}

	public void onReleaseTurnLeft()
	{						
		isLeft=false;
		vp.SetSteer(0);
	}

	public void onPressTurnRight(bool isDown)
	{
		if (GameManager.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY) {
			return;
		}
		isRight = true;
	}

	public void onReleaseTurnRight()
	{
		isRight = false;
		vp.SetSteer(0);
	}

	/// <summary>
	/// isShieldOn blocks a second activation until the timer ends. Only a positive count from the
	/// spawner starts the timer, and when that count equals the per-level allowance the button's
	/// collider is turned off.
	/// </summary>
	public void onClickShieldBtn(bool isDown)
	{
        if (spawner && !isShieldOn)
        {
            int counter = spawner.EnableShieldForPlayerVehicle();
            if (counter > 0)
            {
                ShieldTimer = UserPrefs.TimeForShield;
                isShieldOn = true;
                StartCoroutine(StartShieldTimer());
                if (counter == UserPrefs.NoOfShieldsPerLevel)
                {
                    ShieldBtn.GetComponent<BoxCollider>().enabled = false;
                }
            }
        }
	}

    /// <summary>
    /// i grows by deltaTime / ShieldTimer each frame, so the sprite drains over ShieldTimer
    /// seconds; with 8 seconds it turns red after 6. deltaTime is scaled, so the drain stops while
    /// time is frozen. Opening the tutorial panel resets and ends it early, and the check after the
    /// loop keeps that reset from running twice.
    /// </summary>
    IEnumerator StartShieldTimer()
    {
        var shielOriginalColor = ShieldTimerSprite.color;
        ShieldTimerSprite.color = Color.green;
        float i = 0;
        float rate = 1 / ShieldTimer;
        while (i < 1)
        {
            if (isTutorialPanelActive)
            {
                isShieldOn = false;
                ShieldTimerSprite.fillAmount = 1;
                ShieldCounter.text = (UserPrefs.NoOfShieldsPerLevel - spawner.noOfShieldsUsed).ToString();
                ShieldTimerSprite.color = shielOriginalColor;
                break;
            }
            i += rate * Time.deltaTime;
            ShieldTimerSprite.fillAmount = Mathf.Lerp(1, 0, i);

            if (i > 0.75f)
            {
                ShieldTimerSprite.color = Color.red;
            }

            yield return 0;
        }

        if (i >= 1)
        {
            isShieldOn = false;
            ShieldTimerSprite.fillAmount = 1;
            ShieldCounter.text = (UserPrefs.NoOfShieldsPerLevel - spawner.noOfShieldsUsed).ToString();
            ShieldTimerSprite.color = shielOriginalColor;
        }
    }


	/// <summary>
	/// counter is the number of rockets fired and the label shows what remains; with 3 per level
	/// and 1 fired it shows 2.
	/// </summary>
	public void onClickRocketBtn(bool isDown)
	{
        if (spawner)
        {
            int counter = spawner.FireRocketFromPlayerVehicle();
            if (counter > 0)
            {
                RocketCounter.text = (UserPrefs.NoOfMissilesPerLevel - counter).ToString();
                if (counter == UserPrefs.NoOfMissilesPerLevel)
                {
                    RocketBtn.GetComponent<BoxCollider>().enabled = false;
                }
            }
        }
	}

	public void onPressStuntButton()
	{

	}

	public void onReleaseStuntButton()
	{

	}

	public void ShowTutorial(string tutorialText)
	{
		tutorialPanel.SetActive(true);
		tutorialPanel.transform.FindChild("tutorialLabel").GetComponent<UILabel>().text = tutorialText;
	}
	
	/// <summary>
	/// Shown at most once per HUD instance; time stays frozen until boost is pressed or, on the
	/// levels FixedUpdate checks, the screen is tapped.
	/// </summary>
	public void ShowBoostTutorial()
	{
		if (!isBoostTutorialShown) {
				Time.timeScale=0;
				tutorialPanel.SetActive (true);
				tutorialPanel.transform.FindChild ("tutorialLabel").GetComponent<UILabel> ().text = "Press Boost Button to catch higher rings.";
				isBoostTutorialShown = true;
				isTutorialShown=true;
			}
		}

	/// <summary>
	/// true mutes sound (when enabled), shows the panel and hides the HUD; false clears the flag,
	/// unmutes, resumes the sound manager and brings the HUD back.
	/// </summary>
	public void ActivateTutorialPanel(bool status)
	{
		if (status)
		{
			if (UserPrefs.isSound)
			{
            GameManager.Instance.ChangeState(GameManager.SoundState.MUTESOUND);
			}
			tutorialPanel.SetActive(true);
			isTutorialPanelActive = true;
		}
		else
		{
			isTutorialPanelActive = false;
			if (UserPrefs.isSound)
			{
				GameManager.Instance.ChangeState(GameManager.SoundState.UNMUTESOUND);
			}
            SoundManager.Instance.PlayAudio();
			tutorialPanel.SetActive(false);
		}
		
		ToggleHud(!status);
	}

	/// <summary>
	/// Accepting revives the player and restores the HUD; declining fails the level.
	/// </summary>
	public void OnClickTutorialYes()
	{
		isTutorialPanelActive = false;
		if (UserPrefs.isSound)
		{
			GameManager.Instance.ChangeState(GameManager.SoundState.UNMUTESOUND);
		}
		tutorialPanel.SetActive(false);
		ToggleHud(true);
		spawner.RevivePlayer();
	}


	public void OnClickTutorialNo()
	{
		spawner.LevelFail();
	}


	/// <summary>
	/// Steering controls are toggled only for the current mode, so controls of other modes stay
	/// hidden when the HUD returns.
	/// </summary>
	public void ToggleHud(bool status)
	{
        spawner.ToggleMapCamera(status);


		ShieldBtn.SetActive(status);
		RocketBtn.SetActive(status);
		HealthBtn.SetActive(status);
		topRight.SetActive(status);
		bottomRight.SetActive(status);
		
		if (UserPrefs.accelerometerFactor == 2)
		{
			leftSteerBtn.SetActive(status);
			rightSteerBtn.SetActive(status);
		}

		if (UserPrefs.accelerometerFactor == 0)
		{
			steeringWheel.gameObject.SetActive(status);
		}
	}

}
