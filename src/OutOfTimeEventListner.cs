/*
 * Runs the out-of-time popup: it hides the HUD, shows the background and mutes sound. It records
 * the mute in UserPrefs.isAudioDisabled so each exit button can switch sound back on. The fuel
 * buttons spend coins for extra time, or start a coin-pack purchase when coins run short.
 */
using UnityEngine;

public class OutOfTimeEventListner : MonoBehaviour
{
	private void OnDestroy()
	{
		SubMenusManager.Instance.EnableHud();
	}

	private void Start()
	{
		SubMenusManager.Instance.DisableHud();
		// From level 18 up, the popup object is deactivated at once.
		if (UserPrefs.currentLevel + 1 > 18)
		{
			NGUITools.SetActive(gameObject, false);
		}
		SubMenusManager.Instance.EnableBackground();
		if (UserPrefs.isSound)
		{
			UserPrefs.isSound = false;
			UserPrefs.isAudioDisabled = true;
		}
	}

	public void btnFuel25Clicked()
	{
		// Sound is restored after this call whether or not the purchase went through.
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
		GameManager.Instance.ChangeState(GameManager.GameState.SHOWAD);
		GameManager.Instance.ChangeState(GameManager.GameState.GAMEPLAYEXIT);
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.VEHICLESELECTIONMENU);
		if (UserPrefs.isAudioDisabled)
		{
			UserPrefs.isSound = true;
			UserPrefs.isAudioDisabled = false;
		}
	}

	public void btnRestartClicked()
	{
		GameManager.Instance.ChangeState(GameManager.GameState.SHOWAD);
		Time.timeScale = 1f;
		SubMenusManager.Instance.DestroyHud();
		Resources.UnloadUnusedAssets();
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
		if (UserPrefs.isAudioDisabled)
		{
			UserPrefs.isSound = true;
			UserPrefs.isAudioDisabled = false;
		}
		// Reloads the scene that is currently open, after resetting time speed and the HUD.
		Application.LoadLevel(Application.loadedLevel);
	}

	public void btnSkipClicked()
	{
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELSKIP);
	}

	public void purchaseFuel(int price, int fuel)
	{
		// Buying needs strictly more coins than the price, so 150 coins cannot buy the 150 option.
		// In that case the code starts the 2000-coin pack purchase instead.
		if (UserPrefs.totalCoins > price)
		{
			GAManager.Instance.LogDesignEvent("CoinCons:LevelTimeUp:Boost:tb" + price + ":Lvl#" + UserPrefs.currentLevel);
			GameManager.Instance.SubtractCoins(price);
			// The fuel amount is added as time; for example, 300 coins give 50.
			GameManager.Instance.AddTime(fuel);
			UserPrefs.Save();
			Resources.UnloadUnusedAssets();
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
		}
		else
		{
			GameManager.Instance.PurchasePackage("com.brilaro.monster.truck.derby.2000coins");
		}
	}
}
