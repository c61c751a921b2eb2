using System;
using UnityEngine;

public class LevelOutOfCoins : MonoBehaviour
{
	public UILabel coinsLbl;

	private int coinsreq;

	public UILabel opt1_coins;

	public UILabel opt2_coins;

	public UILabel opt1_money;

	public UILabel opt2_money;

	private int package;

	private void Start()
	{
		// Abs keeps the shortfall positive if CoinsReq is stored as a negative balance.
		this.coinsreq = Mathf.Abs(UserPrefs.CoinsReq);
		this.coinsLbl.text = this.coinsreq.ToString();
		this.opt2_coins.text = 100000.ToString();
		this.opt2_money.text = "100,000";
		// Option 1 is the smallest package strictly larger than the shortfall; e.g. a shortfall of
		// 4,999 offers 5,000 (package 4), and 5,000 offers 15,000. Anything of 40,000 or more
		// falls through to 100,000.
		if (2000 > this.coinsreq)
		{
			this.opt1_coins.text = 2000.ToString();
			this.opt1_money.text = "2,000";
			// Package numbers 1 to 5 run from the largest pack to the smallest, matching the order
			// of the id array in LevelBuyCoinListener.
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
		SingeltonBase<SoundManager>.Instance.PlayAudio();
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
		Application.LoadLevel("MenusScene");
	}

	public void No()
	{
		SingeltonBase<SoundManager>.Instance.PlayAudio();
		UnityEngine.Object.Destroy(base.gameObject);
		Resources.UnloadUnusedAssets();
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, SingeltonBase<GameManager>.Instance.GetPreviousGameState());
	}

	public void Click_Opt1()
	{
		SingeltonBase<SoundManager>.Instance.PlayAudio();
		// The previous state is restored before the purchase call, so the purchase result lands on
		// the screen the player came from.
		SingeltonBase<GameManager>.Instance.ChangeState(SingeltonBase<GameManager>.Instance.GetPreviousGameState());
		// If package is still 0 (Start did not run), no purchase is made, but the popup is still
		// closed.
		switch (this.package)
		{
		case 1:
			SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.monster.truck.derby.100000coins");
			break;
		case 2:
			SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.monster.truck.derby.40000coins");
			break;
		case 3:
			SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.monster.truck.derby.15000coins");
			break;
		case 4:
			SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.monster.truck.derby.5000coins");
			break;
		case 5:
			SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.monster.truck.derby.2000coins");
			break;
		}
		UnityEngine.Object.Destroy(base.gameObject);
	}

	public void Click_Opt2()
	{
		// Sets the state without running a transition, unlike Click_Opt1, then buys the largest
		// pack.
		SingeltonBase<GameManager>.Instance.SetCurrentGameState(SingeltonBase<GameManager>.Instance.GetPreviousGameState());
		SingeltonBase<SoundManager>.Instance.PlayAudio();
		SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.monster.truck.derby.100000coins");
		UnityEngine.Object.Destroy(base.gameObject);
	}

	public void StoreButton()
	{
		SingeltonBase<SoundManager>.Instance.PlayAudio();
		SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:Shop");
		if (SingeltonBase<GameManager>.Instance.GetPreviousGameState() == GameManager.GameState.CRASHED)
		{
			UnityEngine.Object.Destroy(base.gameObject);
			Resources.UnloadUnusedAssets();
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.CRASHED);
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
		}
		else if (SingeltonBase<GameManager>.Instance.GetPreviousGameState() == GameManager.GameState.LEVELOUTOFTIME)
		{
			UnityEngine.Object.Destroy(base.gameObject);
			Resources.UnloadUnusedAssets();
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELOUTOFTIME);
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
		}
		else if (SingeltonBase<GameManager>.Instance.GetPreviousGameState() == GameManager.GameState.VEHICLESELECTIONMENU || SingeltonBase<GameManager>.Instance.GetPreviousGameState() == GameManager.GameState.LEVELSELECTIONMENU)
		{
			// The vehicle menu (or level selection) stays open here; only the current state is set
			// before switching to the store, so the store's back returns to that screen.
			SingeltonBase<GameManager>.Instance.SetCurrentGameState(SingeltonBase<GameManager>.Instance.GetPreviousGameState());
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
		}
		else if (SingeltonBase<GameManager>.Instance.GetPreviousGameState() == GameManager.GameState.EPISODEMENU)
		{
			UnityEngine.Object.Destroy(GameObject.FindGameObjectWithTag("EpisodeMenu"));
			Resources.UnloadUnusedAssets();
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.EPISODEMENU);
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
		}
		else if (SingeltonBase<GameManager>.Instance.GetPreviousGameState() == GameManager.GameState.MODESELECTIONMENU)
		{
			UnityEngine.Object.Destroy(GameObject.FindGameObjectWithTag("ModeSelectionMenu"));
			Resources.UnloadUnusedAssets();
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MODESELECTIONMENU);
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
		}
		else
		{
			UnityEngine.Object.Destroy(base.gameObject);
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
		}
	}
}
