/*
 * Runs a pause popup. On start it hides the HUD, silences the audio listener, picks the locked
 * truck to offer with its coin price, and paints the sound and control-mode buttons from
 * UserPrefs. The isSoundChanged flag pairs the mute done in Start or OnEnable with one unmute in
 * OnDisable or OnDestroy. The restart, resume, exit and buy handlers set the time scale back to 1,
 * save or reset audio flags in UserPrefs, and move GameManager to a new state.
 */
using UnityEngine;
using DG.Tweening;

public class PauseMenuEventListner : MonoBehaviour {

	public GameObject soundBtn;
	public GameObject touchControl;
	public GameObject steerControl;
	public GameObject tiltControl;
	public GameObject[] trucks;
	public UILabel coins;
	public GameObject truckcontrol;
	/// <summary>
	/// True while this popup has set the listener volume to 0 and not yet restored it, so a later
	/// OnEnable cannot mute twice and OnDisable and OnDestroy restore the volume only once.
	/// </summary>
	private bool isSoundChanged;

	/// <summary>
	/// Returns false at the first locked vehicle; an empty array counts as all unlocked.
	/// </summary>
	private bool allunlock()
	{
		for(int i = 0 ; i <  UserPrefs.vehicleUnlockArray.Length ; i++)
		{
			if(!UserPrefs.vehicleUnlockArray[i])
			{
				return false;
			}
		}
		// Side effect: caches the all-unlocked result in UserPrefs for other code to read.
		UserPrefs.isAllVehiclesUnlock=true;
		return true;
	}

	void Start () {
		SubMenusManager.Instance.DisableHud ();
		if (!isSoundChanged) {
			AudioListener.volume = 0f;
			isSoundChanged = true;
		}
		if(!allunlock())
		{
			truckcontrol.SetActive(true);
			foreach(GameObject truck in trucks)
			{
				truck.SetActive(false);
			}
			// Walks from the last index down, so the last write is the lowest locked index; for
			// unlocks {true,false,true,false,false} it writes 4, then 3, then 1, leaving
			// nextVehicle at 1.
			for(int i =  UserPrefs.vehicleUnlockArray.Length - 1 ; i >=0; i--)
			{
				if(!UserPrefs.vehicleUnlockArray[i])
				{
					UserPrefs.nextVehicle=i;
				}
			}
		}
		else{
			truckcontrol.SetActive(false);
		}
		// When every vehicle is unlocked the trucks are not hidden and nextVehicle keeps its
		// stored value, so it must still index trucks and coinsperVehicle.
		trucks [UserPrefs.nextVehicle].SetActive (true);
		coins.text=Constants.coinsperVehicle[UserPrefs.nextVehicle]+"";
		SetSoundButtonState ();
		InitializeControls ();
	}

	void OnEnable() {
		if (!isSoundChanged) {
			AudioListener.volume = 0f;
			isSoundChanged = true;
		}
	}

	void OnDisable() {
		if (isSoundChanged) {
			AudioListener.volume = 1f;
			isSoundChanged = false;
		}
	}

	void OnDestroy() {
		if (isSoundChanged) {
			AudioListener.volume = 1f;
			isSoundChanged = false;
		}

		// Restores the vehicle sound only when the saved preference wants sound on.
		if (UserPrefs.isSound) {
			SoundManager.Instance.PlayVehicleSound();
			GameManager.Instance.ChangeState(GameManager.SoundState.UNMUTESOUND);
		}

		SubMenusManager.Instance.EnableHud ();
	}

	public void ChangeControlToSteer()
	{
		UserPrefs.accelerometerFactor=0;
		InitializeControls();
	}

	public void ChangeControlToTilt()
	{
		UserPrefs.accelerometerFactor=1;
		InitializeControls();
	}

	public void ChangeControlToTouch()
	{
		UserPrefs.accelerometerFactor=2;
		InitializeControls();
	}

	public void ToggleSound(){
		if (UserPrefs.isSound) {
			GameManager.Instance.ChangeState (GameManager.SoundState.MUTESOUND);
			// The button's UIPlaySound is switched on while muted and off while unmuted.
			soundBtn.GetComponent<UIPlaySound> ().enabled = true;
			UserPrefs.isSound = false;
			soundBtn.GetComponentInChildren<UISprite>().spriteName="off";
		} else {
			GameManager.Instance.ChangeState (GameManager.SoundState.UNMUTESOUND);
			UserPrefs.isSound = true;
			soundBtn.GetComponent<UIPlaySound>().enabled=false;
			soundBtn.GetComponentInChildren<UISprite>().spriteName="on";
		}
		UserPrefs.Save ();
	}

	private void SetSoundButtonState(){
		if (UserPrefs.isSound) {
			soundBtn.GetComponentInChildren<UISprite>().spriteName="on";
		}
		else {
			soundBtn.GetComponentInChildren<UISprite>().spriteName="off";
		}
	}

	/// <summary>
	/// Mode 0 is steer, 1 is tilt and 2 is touch; the chosen mode's sprite and normal sprite get
	/// the "-p" suffixed name, the others the plain one, and any other value leaves the buttons
	/// unchanged.
	/// </summary>
	public void InitializeControls()
	{
		if (UserPrefs.accelerometerFactor == 0) {
			steerControl.GetComponentInChildren<UISprite>().spriteName="steeringp-p";
			steerControl.GetComponentInChildren<UIButton>().normalSprite="steeringp-p";
			tiltControl.GetComponentInChildren<UISprite>().spriteName="tiltp";
			tiltControl.GetComponentInChildren<UIButton>().normalSprite="tiltp";
			touchControl.GetComponentInChildren<UISprite>().spriteName="arrowsp";
			touchControl.GetComponentInChildren<UIButton>().normalSprite="arrowsp";
		} else if(UserPrefs.accelerometerFactor==1) {
			tiltControl.GetComponentInChildren<UISprite>().spriteName="tiltp-p"; 
			tiltControl.GetComponentInChildren<UIButton>().normalSprite="tiltp-p";
			touchControl.GetComponentInChildren<UISprite>().spriteName="arrowsp";
			touchControl.GetComponentInChildren<UIButton>().normalSprite="arrowsp";
			steerControl.GetComponentInChildren<UISprite>().spriteName="steeringp"; 
			steerControl.GetComponentInChildren<UIButton>().normalSprite="steeringp";
		}
		else if(UserPrefs.accelerometerFactor==2)
		{
			touchControl.GetComponentInChildren<UISprite>().spriteName="arrowsp-p";
			touchControl.GetComponentInChildren<UIButton>().normalSprite="arrowsp-p";
			steerControl.GetComponentInChildren<UISprite>().spriteName="steeringp";
			steerControl.GetComponentInChildren<UIButton>().normalSprite="steeringp";
			tiltControl.GetComponentInChildren<UISprite>().spriteName="tiltp";
			tiltControl.GetComponentInChildren<UIButton>().normalSprite="tiltp";
		}
	}

	public void onClickRestart()
	{
		GameManager.Instance.ChangeState(GameManager.GameState.SHOWAD);
		UserPrefs.Save ();
		// Time scale must be 1 again before leaving, or the next state would start frozen.
		Time.timeScale = 1.0f;
		Resources.UnloadUnusedAssets ();
		// The HUD is destroyed between two unloads so its assets can be freed by the second call.
		SubMenusManager.Instance.DestroyHud();
		Resources.UnloadUnusedAssets ();
		GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOADING);
		// If audio was only switched off temporarily, sound is turned back on in the preferences
		// as the popup closes.
		if (UserPrefs.isAudioDisabled) {
			UserPrefs.isSound = true;
			UserPrefs.isAudioDisabled = false;
		}
		// Spawns the loading screen prefab from Resources/MenusNew after GameManager has entered
		// the LOADING state.
		Instantiate (Resources.Load ("MenusNew/Loading"));

	}
	
	public void onClickResume() {
		UserPrefs.Save ();
		Time.timeScale = 1.0f;
		GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.Instance.GetPreviousGameState ());
		if (UserPrefs.isAudioDisabled) {
			UserPrefs.isSound = true;
			UserPrefs.isAudioDisabled = false;
		}
	}
	
	public void onClickExit()
	{
		GameManager.Instance.ChangeState(GameManager.GameState.SHOWAD);
		Time.timeScale = 1.0f;
		// Silences the engine source directly so it is not heard while the menus take over.
		SoundManager.Instance.vehicleEngineSoundSource.volume = 0;
		Resources.UnloadUnusedAssets ();
		GameManager.Instance.ChangeState (GameManager.GameState.GAMEPLAYEXIT);
		GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
		if (UserPrefs.isAudioDisabled) {
			UserPrefs.isSound = true;
			UserPrefs.isAudioDisabled = false;
		}
	}

	public void onClickBuy()
	{
		GameManager.Instance.ChangeState(GameManager.GameState.SHOWAD);
		Time.timeScale = 1.0f;
		SoundManager.Instance.vehicleEngineSoundSource.volume = 0;
		Resources.UnloadUnusedAssets ();
		GameManager.Instance.ChangeState (GameManager.GameState.GAMEPLAYEXIT);
		// Same path as exit, but ends in the vehicle selection menu instead of the main menu.
		GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.VEHICLESELECTIONMENU);
		if (UserPrefs.isAudioDisabled) {
			UserPrefs.isSound = true;
			UserPrefs.isAudioDisabled = false;
		}

	}
}
