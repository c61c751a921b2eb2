/*
 * Handles the upgrade or purchase confirmation popup. Yes applies the action matching the current
 * GameManager state through the scene's VehicleMenuManager; both answers end in vehicle selection.
 */
using UnityEngine;

public class VehicleUpgradeConfirmationListener : MonoBehaviour {
	public UILabel msgLabel; 
	public VehicleUpgradeConfirmationListener() {
	}
	// Use this for initialization
	void Start () {
		msgLabel.text = Constants.POPUP_MESSAGE;
	}

	public void NoClicked() {
		// The earlier state is read before the change and written back after it, so the previous
		// state stays the one from before the popup.
		GameManager.GameState gameState = GameManager.Instance.GetPreviousGameState ();
		GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.VEHICLESELECTIONMENU);
		GameManager.Instance.SetPreviousGameState (gameState);
	}

	public void YesClicked() {
		SoundManager.Instance.PlayAudio();
		// The out-of-coins case applies nothing; unmatched states also skip straight to vehicle
		// selection.
		if (GameManager.Instance.GetCurrentGameState () == GameManager.GameState.OUTOFCOINSHANDLINGUPGRADE) {

		} else if (GameManager.Instance.GetCurrentGameState () == GameManager.GameState.CONFIRMENGINEUPGRADE) {
			FindObjectOfType<VehicleMenuManager>().ApplyEngineUpgrade();
		}else if (GameManager.Instance.GetCurrentGameState () == GameManager.GameState.CONFIRMSTEERINGUPGRADE) {
			FindObjectOfType<VehicleMenuManager>().ApplySteerUpgrade();
		} else if (GameManager.Instance.GetCurrentGameState () == GameManager.GameState.CONFIRMBRAKESUPGRADE) {
			FindObjectOfType<VehicleMenuManager>().ApplyBrakesUpgarde();
		} else if (GameManager.Instance.GetCurrentGameState () == GameManager.GameState.VEHICLEUNLOCK) {
			FindObjectOfType<VehicleMenuManager>().VehiclePurchaseSuccessfull();
		}
		GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.VEHICLESELECTIONMENU);
	}
}
