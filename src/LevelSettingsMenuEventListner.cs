/*
 * Handles the settings screen: steering mode, sound on/off and graphics level. Each choice writes
 * a code into UserPrefs (accelerometerFactor 0 steer, 1 tilt, 2 touch; resolution 0 high, 1
 * medium, 2 low) and then redraws the buttons from that stored value. Start draws the sound and
 * control buttons from the saved values, and Update keeps the coin label current.
 */
using UnityEngine;

public class LevelSettingsMenuEventListner : MonoBehaviour {

	public UILabel coinsLabel;
	public GameObject soundBtn;

	public GameObject touchControl;
	public GameObject steerControl;
	public GameObject tiltControl;
	public GameObject TiltLabels;
	public GameObject TouchLabels;
	public GameObject SteerLabels;

	//graphics
	public GameObject high;
	public GameObject med;
	public GameObject low;

	// Use this for initialization
	void Start () {
		SetSoundButtonState ();
		InitializeControls ();
	}

	void OnDestroy()
	{
	}
	
	// Update is called once per frame
	void Update () {
		coinsLabel.text = UserPrefs.totalCoins.ToString();
	}

	public void ShowShopMenu()
	{
		GAManager.Instance.LogDesignEvent("MainMenu:Shop");
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
	}

	public void HideMenu()
	{
		Resources.UnloadUnusedAssets ();
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
	}

	/// <summary>
	/// The HUD reads this code to pick its control: 0 shows the wheel, 1 uses tilt and 2 shows
	/// left/right buttons.
	/// </summary>
	public void ChangeControlToSteer()
	{
		UserPrefs.accelerometerFactor = 0;
		GAManager.Instance.LogDesignEvent("SettingsMenu:Controls:Steer");
		InitializeControls ();
	}

	public void ChangeControlToTilt()
	{
		UserPrefs.accelerometerFactor = 1;
		GAManager.Instance.LogDesignEvent("SettingsMenu:Controls:Tilt");
		InitializeControls ();
	}

	public void ChangeControlToTouch()
	{
		UserPrefs.accelerometerFactor = 2;
		GAManager.Instance.LogDesignEvent("SettingsMenu:Controls:Touch");
		InitializeControls ();
	}
	
	public void ToggleSound()
	{
		// Flips the saved sound flag, swaps the button sprite and saves at once so the choice
		// persists. The button's UIPlaySound is enabled only while sound is off.
		if (UserPrefs.isSound)
		{
			GameManager.Instance.ChangeState(GameManager.SoundState.MUTESOUND);
			soundBtn.GetComponent<UIPlaySound>().enabled = true;
			UserPrefs.isSound = false;
		soundBtn.GetComponentInChildren<UISprite>().spriteName = "off";
		} 
		else 
		{
			GameManager.Instance.ChangeState(GameManager.SoundState.UNMUTESOUND);
			UserPrefs.isSound = true;
			soundBtn.GetComponent<UIPlaySound>().enabled = false;
		soundBtn.GetComponentInChildren<UISprite>().spriteName = "on";
		}

		UserPrefs.Save ();
	}

	private void SetSoundButtonState()
	{
		if (UserPrefs.isSound) {
			soundBtn.GetComponentInChildren<UISprite>().spriteName = "on";
		} else {
			soundBtn.GetComponentInChildren<UISprite>().spriteName = "off";
		}
	}

	/// <summary>
	/// Marks the chosen mode's button with its "-select" sprite and resets the other two. Setting
	/// normalSprite as well keeps that look when the button returns to its normal state, and a
	/// value outside 0 to 2 changes nothing.
	/// </summary>
	public void InitializeControls()
	{
		if(UserPrefs.accelerometerFactor == 0) {
			steerControl.GetComponentInChildren<UISprite>().spriteName = "steering-select";
			steerControl.GetComponentInChildren<UIButton>().normalSprite = "steering-select";
			
			tiltControl.GetComponentInChildren<UISprite>().spriteName = "tilt";
			tiltControl.GetComponentInChildren<UIButton>().normalSprite = "tilt";
			
			touchControl.GetComponentInChildren<UISprite>().spriteName = "touch";
			touchControl.GetComponentInChildren<UIButton>().normalSprite = "touch";
		}
		else if (UserPrefs.accelerometerFactor == 1) {
			tiltControl.GetComponentInChildren<UISprite>().spriteName = "tilt-select";
			tiltControl.GetComponentInChildren<UIButton>().normalSprite = "tilt-select";
			
			touchControl.GetComponentInChildren<UISprite>().spriteName = "touch";
			touchControl.GetComponentInChildren<UIButton>().normalSprite = "touch";

			steerControl.GetComponentInChildren<UISprite>().spriteName = "steering";
			steerControl.GetComponentInChildren<UIButton>().normalSprite = "steering";
		}
		else if (UserPrefs.accelerometerFactor == 2) {
			touchControl.GetComponentInChildren<UISprite>().spriteName = "touch-select";
			touchControl.GetComponentInChildren<UIButton>().normalSprite = "touch-select";

			steerControl.GetComponentInChildren<UISprite>().spriteName = "steering";
			steerControl.GetComponentInChildren<UIButton>().normalSprite = "steering";

			tiltControl.GetComponentInChildren<UISprite>().spriteName = "tilt";
			tiltControl.GetComponentInChildren<UIButton>().normalSprite = "tilt";
		}

		ToggleLabels ();
	}


	/// <summary>
	/// The selected mode's label is drawn black and the other two white.
	/// </summary>
	public void ToggleLabels(){
		if(UserPrefs.accelerometerFactor == 0) {
			//change label steer
			SteerLabels.GetComponent<UILabel>().color = Color.black;
			TiltLabels.GetComponent<UILabel>().color = Color.white;
			TouchLabels.GetComponent<UILabel>().color = Color.white;
		}
		else if (UserPrefs.accelerometerFactor == 1) {
			SteerLabels.GetComponent<UILabel>().color = Color.white;
			TiltLabels.GetComponent<UILabel>().color = Color.black;
			TouchLabels.GetComponent<UILabel>().color = Color.white;
		}
		else if (UserPrefs.accelerometerFactor == 2) {
			SteerLabels.GetComponent<UILabel>().color = Color.white;
			TiltLabels.GetComponent<UILabel>().color = Color.white;
			TouchLabels.GetComponent<UILabel>().color = Color.black;
		}
	}

	/// <summary>
	/// These three store the resolution code, and ChangeRes then updates only the three button
	/// sprites from it.
	/// </summary>
	public void ChangeRestoHigh(){
		UserPrefs.resolution = 0;
		GAManager.Instance.LogDesignEvent("SettingsMenu:Graphics:High");
		ChangeRes ();
	}
	public void ChangeRestoMed(){
		UserPrefs.resolution = 1;
		GAManager.Instance.LogDesignEvent("SettingsMenu:Graphics:Med");
		ChangeRes ();
	}
	public void ChangeRestoLow(){
		UserPrefs.resolution = 2;
		GAManager.Instance.LogDesignEvent("SettingsMenu:Graphics:Low");
		ChangeRes ();
	}

	/// <summary>
	/// Lights the "on" sprite for the stored level and the "off" sprite for the others.
	/// </summary>
	public void ChangeRes()
	{
		if (UserPrefs.resolution == 0) {
			high.GetComponentInChildren<UISprite>().spriteName = "hign-on";
			med.GetComponentInChildren<UISprite>().spriteName = "medium-off";
			low.GetComponentInChildren<UISprite>().spriteName = "low-off";
		}
		else if (UserPrefs.resolution == 1) {
			high.GetComponentInChildren<UISprite>().spriteName = "high-off";
			med.GetComponentInChildren<UISprite>().spriteName = "medium-on";
			low.GetComponentInChildren<UISprite>().spriteName = "low-off";
		}
		else if (UserPrefs.resolution == 2) {
			high.GetComponentInChildren<UISprite>().spriteName = "high-off";
			med.GetComponentInChildren<UISprite>().spriteName = "medium-off";
			low.GetComponentInChildren<UISprite>().spriteName = "low-on";
		}
	}





}
