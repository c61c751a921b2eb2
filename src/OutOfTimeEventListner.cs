using UnityEngine;

public class OutOfTimeEventListner : MonoBehaviour
{
	private void OnDestroy()
	{
		SingeltonBase<SubMenusManager>.Instance.EnableHud();
	}

	private void Start()
	{
		SingeltonBase<SubMenusManager>.Instance.DisableHud();
		// On the last level the popup is hidden right away, but the HUD is still disabled and the
		// background still enabled.
		if (UserPrefs.currentLevel + 1 > 18)
		{
			NGUITools.SetActive(base.gameObject, false);
		}
		SingeltonBase<SubMenusManager>.Instance.EnableBackground();
		// isAudioDisabled marks that this screen muted the sound, so each exit button restores it
		// only in that case.
		if (UserPrefs.isSound)
		{
			UserPrefs.isSound = false;
			UserPrefs.isAudioDisabled = true;
		}
	}

	public void btnFuel25Clicked()
	{
		// Spends 150 coins for 20 extra units of time; 300 buys 50 and 500 buys 90.
		this.purchaseFuel(150, 20);
		if (UserPrefs.isAudioDisabled)
		{
			UserPrefs.isSound = true;
			UserPrefs.isAudioDisabled = false;
		}
	}

	public void btnFuel50Clicked()
	{
		this.purchaseFuel(300, 50);
		if (UserPrefs.isAudioDisabled)
		{
			UserPrefs.isSound = true;
			UserPrefs.isAudioDisabled = false;
		}
	}

	public void btnFuel75Clicked()
	{
		this.purchaseFuel(500, 90);
		if (UserPrefs.isAudioDisabled)
		{
			UserPrefs.isSound = true;
			UserPrefs.isAudioDisabled = false;
		}
	}

	public void btnHomeClicked()
	{
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.SHOWAD);
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.GAMEPLAYEXIT);
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.VEHICLESELECTIONMENU);
		if (UserPrefs.isAudioDisabled)
		{
			UserPrefs.isSound = true;
			UserPrefs.isAudioDisabled = false;
		}
	}

	public void btnRestartClicked()
	{
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.SHOWAD);
		Time.timeScale = 1f;
		SingeltonBase<SubMenusManager>.Instance.DestroyHud();
		Resources.UnloadUnusedAssets();
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
		if (UserPrefs.isAudioDisabled)
		{
			UserPrefs.isSound = true;
			UserPrefs.isAudioDisabled = false;
		}
		// Reloads the active scene by index to restart the level from scratch.
		Application.LoadLevel(Application.loadedLevel);
	}

	public void btnSkipClicked()
	{
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELSKIP);
	}

	public void purchaseFuel(int price, int fuel)
	{
		// Strict comparison: a balance exactly equal to the price is not enough and opens the
		// 2,000-coin purchase instead.
		if (UserPrefs.totalCoins > price)
		{
			SingeltonBase<GAManager>.Instance.LogDesignEvent("CoinCons:LevelTimeUp:Boost:tb" + price + ":Lvl#" + UserPrefs.currentLevel);
			SingeltonBase<GameManager>.Instance.SubtractCoins(price);
			SingeltonBase<GameManager>.Instance.AddTime(fuel);
			UserPrefs.Save();
			Resources.UnloadUnusedAssets();
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
		}
		else
		{
			SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.monster.truck.derby.2000coins");
		}
	}
}
