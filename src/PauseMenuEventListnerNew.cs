/*
 * Runs a pause popup that hides the HUD and mutes the audio listener on start, shows either the
 * first locked vehicle or a random one, and marks the current sound and control settings. It keeps
 * no mute flag: volume returns to 1 only in the resume, restart and exit handlers, and only when
 * UserPrefs.isSound is on. Each button handler except ToggleSound also logs a design event through
 * GAManager.
 */
using System;
using UnityEngine;

public class PauseMenuEventListnerNew : MonoBehaviour {

	public UILabel coinsLabel;
	public GameObject soundBtn;
	public GameObject touchControl;
	public GameObject steerControl;
	public GameObject tiltControl;
	public UISprite vehicleSprite;
	public UILabel lockedLbl;
	public UILabel toUnlock;
	public UISprite coinsSprite;
	public UISprite lockSprite;
	/// <summary>
	/// Indexed by vehicle number, so entry i names the sprite for vehicle i.
	/// </summary>
	private string[] vehicleSpritesNames={"01","02","03","04","05"};

	void Start () {
		SubMenusManager.Instance.DisableHud ();
		// Muted unconditionally; OnDestroy only re-enables the HUD and does not restore the
		// volume.
		AudioListener.volume = 0f;
		SetSoundButtonState ();
		InitializeControls ();
		// firstLocked is the first locked vehicle index. If index 0 is locked, it stays 0 and is
		// treated the same as all unlocked.
		int firstLocked = 0;
		for (int i = 0; i < UserPrefs.vehicleUnlockArray.Length;i++) {
			if(UserPrefs.vehicleUnlockArray[i]==false)
			{
				firstLocked=i;
				break;
			}
		}
		if (firstLocked != 0) {
			// For unlocks {true,true,false,false,false} firstLocked is 2 and the sprite becomes
			// "03".
			vehicleSprite.spriteName=vehicleSpritesNames[firstLocked];
		} else {
			// Random.Range with ints excludes the upper bound, so this picks one of the sprite names.
			vehicleSprite.spriteName=vehicleSpritesNames[UnityEngine.Random.Range(0,vehicleSpritesNames.Length)];
			// With nothing to unlock, the lock text, coin cost and lock icon are hidden.
			lockedLbl.enabled=false;
			toUnlock.enabled=false;
			coinsLabel.enabled=false;
			coinsSprite.enabled=false;
			lockSprite.enabled=false;
		}
		SetSoundButtonState ();
	}

	void OnDestroy() {
		SubMenusManager.Instance.EnableHud ();
	}

	void Update () {
	}

	public void onClickRestart()
	{
		GameManager.Instance.ChangeState(GameManager.GameState.SHOWAD);
		UserPrefs.Save ();
		Time.timeScale = 1.0f;
		Resources.UnloadUnusedAssets ();
		// The HUD object is found by its "Hud" tag and destroyed before the scene reload.
		Destroy (GameObject.FindGameObjectWithTag ("Hud"));
		Resources.UnloadUnusedAssets ();
		GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
		if (UserPrefs.isSound) {
			AudioListener.volume = 1; 
		}
		GAManager.Instance.LogDesignEvent ("PauseMenu:Restart");
		// Reloads the scene that is already open, which restarts the level.
		Application.LoadLevel(Application.loadedLevel);
	}

	public void onClickResume() {
		UserPrefs.Save ();
		Time.timeScale = 1.0f;
		if (UserPrefs.isSound) {
			AudioListener.volume = 1; 
		}
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.Instance.GetPreviousGameState() );
		GAManager.Instance.LogDesignEvent ("PauseMenu:Resume");
	}

	public void onClickExit()
	{
		Time.timeScale = 1.0f;
		SoundManager.Instance.vehicleEngineSoundSource.volume = 0;
		Resources.UnloadUnusedAssets ();
		GameManager.Instance.ChangeState (GameManager.GameState.GAMEPLAYEXIT);
		GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.VEHICLESELECTIONMENU);
		if (UserPrefs.isSound) {
			AudioListener.volume = 1; 
		}
		GAManager.Instance.LogDesignEvent ("PauseMenu:Abort");
		// Leaves gameplay by loading the menus scene by name.
		Application.LoadLevel("MenusScene");
	}

	private void SetSoundButtonState(){
		if (UserPrefs.isSound) {
			soundBtn.GetComponentInChildren<UISprite>().spriteName="sound-on";
		}
		else {
			soundBtn.GetComponentInChildren<UISprite>().spriteName="sound-off";
		}
	}

	public void InitializeControls()
	{
		// Mode 0 is steer, 1 is tilt and 2 is touch; exactly one button gets its active sprite,
		// and other values change nothing.
		if (UserPrefs.accelerometerFactor == 0) {
			steerControl.GetComponentInChildren<UISprite>().spriteName="steering-active";
			tiltControl.GetComponentInChildren<UISprite>().spriteName="tilt-deactive"; 
			touchControl.GetComponentInChildren<UISprite>().spriteName="touch-deactive";
		} else if(UserPrefs.accelerometerFactor==1) {
			tiltControl.GetComponentInChildren<UISprite>().spriteName="tilt-active"; 
			touchControl.GetComponentInChildren<UISprite>().spriteName="touch-deactive";
			steerControl.GetComponentInChildren<UISprite>().spriteName="steering-deactivr"; 
		}
		else if(UserPrefs.accelerometerFactor==2)
		{
			touchControl.GetComponentInChildren<UISprite>().spriteName="touch-active";
			steerControl.GetComponentInChildren<UISprite>().spriteName="steering-deactivr";
			tiltControl.GetComponentInChildren<UISprite>().spriteName="tilt-deactive";
		}
	}

	public void ChangeControlToSteer()
	{
		UserPrefs.accelerometerFactor=0;
		GAManager.Instance.LogDesignEvent ("PauseMenu:Controls:Steer");
		InitializeControls();
	}
	
	public void ChangeControlToTilt()
	{
		UserPrefs.accelerometerFactor=1;
		GAManager.Instance.LogDesignEvent ("PauseMenu:Controls:Tilt");
		InitializeControls();
	}
	
	public void ChangeControlToTouch()
	{
		UserPrefs.accelerometerFactor=2;
		GAManager.Instance.LogDesignEvent ("PauseMenu:Controls:Touch");
		InitializeControls();
	}
	
	public void ToggleSound(){
		if (UserPrefs.isSound) {
			UserPrefs.isSound = false;
			// Sets the listener volume at once, besides persisting the choice and notifying
			// GameManager.
			AudioListener.volume = 0;
			soundBtn.GetComponentInChildren<UISprite>().spriteName="sound-off";
			GameManager.Instance.ChangeState (GameManager.SoundState.MUTESOUND);
		} else {
			UserPrefs.isSound = true;
			AudioListener.volume = 1;
			soundBtn.GetComponentInChildren<UISprite>().spriteName="sound-on";
			GameManager.Instance.ChangeState (GameManager.SoundState.UNMUTESOUND);
		}
		UserPrefs.Save ();
	}
}
