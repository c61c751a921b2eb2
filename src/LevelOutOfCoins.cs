/*
 * Shows how many coins the player lacks and offers two coin packs: the smallest pack larger than
 * the shortfall, and always the 100000 pack. Start picks the first offer and stores its number in
 * package, which Click_Opt1 later turns back into a product identifier. The other buttons close
 * the popup, go home, or open the store from whichever screen came before.
 */
using System;
using UnityEngine;

public class LevelOutOfCoins : MonoBehaviour
{
	public UILabel coinsLbl;

	/// <summary>
	/// The shortfall shown to the player. It is never negative, because Start takes the absolute
	/// value of UserPrefs.CoinsReq.
	/// </summary>
	private int coinsreq;

	public UILabel opt1_coins;

	public UILabel opt2_coins;

	public UILabel opt1_money;

	public UILabel opt2_money;

	/// <summary>
	/// Pack number for the first offer, from 1 for 100000 down to 5 for 2000. It stays 0 if Start
	/// has not run, and then Click_Opt1 buys nothing.
	/// </summary>
	private int package;

	private void Start()
	{
		this.coinsreq = Mathf.Abs(UserPrefs.CoinsReq);
		this.coinsLbl.text = this.coinsreq.ToString();
		this.opt2_coins.text = 100000.ToString();
		this.opt2_money.text = "100,000";
		// The comparisons are strict, so a shortfall of 3000 offers 5000 (package 4), and exactly
		// 2000 also moves up to 5000. A shortfall of 40000 or more falls through to 100000.
		if (2000 > this.coinsreq)
		{
			this.opt1_coins.text = 2000.ToString();
			this.opt1_money.text = "2,000";
			this.package = 5;
		}
		else if (5000 > this.coinsreq)
		{
			this.opt1_coins.text = 5000.ToString();
			this.opt1_money.text = "5,000";
			this.package = 4;
		}
		else if (15000 > this.coinsreq)
		{
			this.opt1_coins.text = 15000.ToString();
			this.opt1_money.text = "15,000";
			this.package = 3;
		}
		else if (40000 > this.coinsreq)
		{
			this.opt1_coins.text = 40000.ToString();
			this.opt1_money.text = "40,000";
			this.package = 2;
		}
		else
		{
			this.opt1_coins.text = 100000.ToString();
			this.opt1_money.text = "100,000";
			this.package = 1;
		}
	}

	private void Update()
	{
	}

	public void HomeButton()
	{
		SoundManager.Instance.PlayAudio();
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
		// Loads the menu scene directly after setting the state.
		Application.LoadLevel("MenusScene");
	}

	public void No()
	{
		SoundManager.Instance.PlayAudio();
		Destroy(gameObject);
		Resources.UnloadUnusedAssets();
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.Instance.GetPreviousGameState());
	}

	public void Click_Opt1()
	{
		SoundManager.Instance.PlayAudio();
		// Returns to the earlier state through a full state change before the purchase starts and
		// the popup is destroyed.
		GameManager.Instance.ChangeState(GameManager.Instance.GetPreviousGameState());
		switch (this.package)
		{
		case 1:
			GameManager.Instance.PurchasePackage("com.brilaro.monster.truck.derby.100000coins");
			break;
		case 2:
			GameManager.Instance.PurchasePackage("com.brilaro.monster.truck.derby.40000coins");
			break;
		case 3:
			GameManager.Instance.PurchasePackage("com.brilaro.monster.truck.derby.15000coins");
			break;
		case 4:
			GameManager.Instance.PurchasePackage("com.brilaro.monster.truck.derby.5000coins");
			break;
		case 5:
			GameManager.Instance.PurchasePackage("com.brilaro.monster.truck.derby.2000coins");
			break;
		}
		Destroy(gameObject);
	}

	public void Click_Opt2()
	{
		// Unlike Click_Opt1, this only sets the current state, with no state change, before
		// buying.
		GameManager.Instance.SetCurrentGameState(GameManager.Instance.GetPreviousGameState());
		SoundManager.Instance.PlayAudio();
		GameManager.Instance.PurchasePackage("com.brilaro.monster.truck.derby.100000coins");
		Destroy(gameObject);
	}

	public void StoreButton()
	{
		SoundManager.Instance.PlayAudio();
		GAManager.Instance.LogDesignEvent("MainMenu:Shop");
		// In the crash and out-of-time cases the popup destroys itself and then re-enters that
		// state, so the store opens from it. The episode and mode branches destroy the menu found
		// by its tag instead.
		if (GameManager.Instance.GetPreviousGameState() == GameManager.GameState.CRASHED)
		{
			Destroy(gameObject);
			Resources.UnloadUnusedAssets();
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.CRASHED);
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
		}
		else if (GameManager.Instance.GetPreviousGameState() == GameManager.GameState.LEVELOUTOFTIME)
		{
			Destroy(gameObject);
			Resources.UnloadUnusedAssets();
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELOUTOFTIME);
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
		}
		else if (GameManager.Instance.GetPreviousGameState() == GameManager.GameState.VEHICLESELECTIONMENU || GameManager.Instance.GetPreviousGameState() == GameManager.GameState.LEVELSELECTIONMENU)
		{
			// The vehicle menu (or level selection) stays open here; only the current state is set
			// before switching to the store, so the store's back returns to that screen.
			GameManager.Instance.SetCurrentGameState(GameManager.Instance.GetPreviousGameState());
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
			// For any other previous state, the popup closes and the store opens directly.
			Destroy(gameObject);
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
		}
	}
}
