/*
 * Handles the yes and no buttons of a prompt that offers to buy coins. Yes checks which screen the
 * game came from, destroys that screen's tagged object, re-enters that state and then switches to
 * the store. No simply returns to the previous state. The two arrays pair coin amounts with store
 * product identifiers by index.
 */
using System;
using UnityEngine;

public class LevelBuyCoinListener : MonoBehaviour
{
	public UILabel msgLabel;

	/// <summary>
	/// Coin amounts that run parallel to productIdentifiers: index 0 holds 100000 and matches the
	/// first identifier, down to 2000 at index 4.
	/// </summary>
	private int[] productIdentifiersAmount = new int[]
	{
		100000,
		40000,
		15000,
		5000,
		2000
	};

	private string[] productIdentifiers = new string[]
	{
		"com.brilaro.monster.truck.derby.100000coins",
		"com.brilaro.monster.truck.derby.40000coins",
		"com.brilaro.monster.truck.derby.15000coins",
		"com.brilaro.monster.truck.derby.5000coins",
		"com.brilaro.monster.truck.derby.2000coins"
	};

	private void Start()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// Each branch reads the previous state again and destroys the matching screen by tag first.
	/// Re-entering the previous state before STORE makes it the state the store is opened from, as
	/// the comment in LevelOutOfCoins.StoreButton describes.
	/// </summary>
	public void YesBtnOnBuyCoinClicked()
	{
		if (GameManager.Instance.GetPreviousGameState() == GameManager.GameState.CRASHED)
		{
			Destroy(GameObject.FindGameObjectWithTag("LevelBuyCoin"));
			Resources.UnloadUnusedAssets();
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.CRASHED);
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
		}
		else if (GameManager.Instance.GetPreviousGameState() == GameManager.GameState.LEVELOUTOFTIME)
		{
			Destroy(GameObject.FindGameObjectWithTag("LevelBuyCoin"));
			Resources.UnloadUnusedAssets();
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELOUTOFTIME);
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
		}
		else if (GameManager.Instance.GetPreviousGameState() == GameManager.GameState.VEHICLESELECTIONMENU)
		{
			Destroy(GameObject.FindGameObjectWithTag("VehicleSelectionMenu"));
			Resources.UnloadUnusedAssets();
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.VEHICLESELECTIONMENU);
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
		}
		else if (GameManager.Instance.GetPreviousGameState() == GameManager.GameState.EPISODEMENU)
		{
			Destroy(GameObject.FindGameObjectWithTag("EpisodeMenu"));
			Resources.UnloadUnusedAssets();
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.EPISODEMENU);
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
		}
		else if (GameManager.Instance.GetPreviousGameState() == GameManager.GameState.MODESELECTIONMENU)
		{
			Destroy(GameObject.FindGameObjectWithTag("ModeSelectionMenu"));
			Resources.UnloadUnusedAssets();
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MODESELECTIONMENU);
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
		}
		else
		{
			// Any previous state other than the five listed destroys the prompt and opens the
			// store. It does not re-enter an earlier state or unload assets.
			Destroy(GameObject.FindGameObjectWithTag("LevelBuyCoin"));
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
		}
	}

	public void NoBtnOnBuyCoin()
	{
		// This only changes state; this listener destroys nothing here.
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.Instance.GetPreviousGameState());
	}
}
