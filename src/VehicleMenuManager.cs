using System;
using UnityEngine;

/// <summary>
/// The vehicle menu: buys the next locked truck and upgrades engine, steering and brakes. Each
/// purchase is confirmed in a popup, whose Yes calls back the matching Apply method.
/// </summary>
public class VehicleMenuManager : MonoBehaviour
{
	const int MAX_UPGRADE_LEVEL = 5;

	public UILabel coinsLabel;
	// One per truck slot; the next one to buy is shown.
	public GameObject[] trucks;
	// Buy button and price, hidden once every truck is owned.
	public GameObject buyTruckPanel;
	public UILabel truckPriceLabel;
	public UILabel engineLevelLabel;
	public UILabel enginePriceLabel;
	public UILabel steeringLevelLabel;
	public UILabel steeringPriceLabel;
	public UILabel brakesLevelLabel;
	public UILabel brakesPriceLabel;

	void Start()
	{
		RefreshStatus();
	}

	void Update()
	{
		coinsLabel.text = UserPrefs.totalCoins.ToString();
	}

	static int UpgradePrice(int level)
	{
		return 500 * (level + 1);
	}

	void RefreshStatus()
	{
		int next = Array.IndexOf(UserPrefs.vehicleUnlockArray, false);
		buyTruckPanel.SetActive(next >= 0);
		if (next >= 0)
		{
			UserPrefs.nextVehicle = next;
			truckPriceLabel.text = Constants.coinsperVehicle[next].ToString();
		}
		for (int i = 0; i < trucks.Length; i++)
		{
			trucks[i].SetActive(i == UserPrefs.nextVehicle);
		}
		ShowUpgrade(UserPrefs.engineUpgradeLevel, engineLevelLabel, enginePriceLabel);
		ShowUpgrade(UserPrefs.steeringUpgradeLevel, steeringLevelLabel, steeringPriceLabel);
		ShowUpgrade(UserPrefs.brakesUpgradeLevel, brakesLevelLabel, brakesPriceLabel);
	}

	static void ShowUpgrade(int level, UILabel levelLabel, UILabel priceLabel)
	{
		levelLabel.text = level + "/" + MAX_UPGRADE_LEVEL;
		priceLabel.text = level < MAX_UPGRADE_LEVEL ? UpgradePrice(level).ToString() : "MAX";
	}

	/// <summary>
	/// With enough coins asks to confirm; short of coins records the shortfall and opens the
	/// out-of-coins screen.
	/// </summary>
	static void Offer(int price, string message, GameManager.GameState confirmState, GameManager.GameState outOfCoinsState)
	{
		if (UserPrefs.totalCoins >= price)
		{
			Constants.POPUP_MESSAGE = message;
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, confirmState);
		}
		else
		{
			UserPrefs.CoinsReq = price - UserPrefs.totalCoins;
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, outOfCoinsState);
		}
	}

	static void OfferUpgrade(int level, string part, GameManager.GameState confirmState, GameManager.GameState outOfCoinsState)
	{
		if (level < MAX_UPGRADE_LEVEL)
		{
			int price = UpgradePrice(level);
			Offer(price, "Upgrade " + part + " to level " + (level + 1) + " for " + price + " coins?", confirmState, outOfCoinsState);
		}
	}

	public void OnClickBuyVehicle()
	{
		// The buy button is on the panel, hidden once every truck is owned.
		if (!buyTruckPanel.activeSelf)
		{
			return;
		}
		int price = Constants.coinsperVehicle[UserPrefs.nextVehicle];
		Offer(price, "Buy this truck for " + price + " coins?", GameManager.GameState.VEHICLEUNLOCK, GameManager.GameState.OUTOFCOINS);
	}

	public void OnClickEngineUpgrade()
	{
		OfferUpgrade(UserPrefs.engineUpgradeLevel, "engine", GameManager.GameState.CONFIRMENGINEUPGRADE, GameManager.GameState.OUTOFCOINSENGINEUPGRADE);
	}

	public void OnClickSteeringUpgrade()
	{
		OfferUpgrade(UserPrefs.steeringUpgradeLevel, "steering", GameManager.GameState.CONFIRMSTEERINGUPGRADE, GameManager.GameState.OUTOFCOINSSTEERINGUPGRADE);
	}

	public void OnClickBrakesUpgrade()
	{
		OfferUpgrade(UserPrefs.brakesUpgradeLevel, "brakes", GameManager.GameState.CONFIRMBRAKESUPGRADE, GameManager.GameState.OUTOFCOINSBRAKESUPGRADE);
	}

	void ApplyUpgrade(ref int level)
	{
		GameManager.Instance.SubtractCoins(UpgradePrice(level));
		level++;
		UserPrefs.Save();
		RefreshStatus();
	}

	public void ApplyEngineUpgrade()
	{
		ApplyUpgrade(ref UserPrefs.engineUpgradeLevel);
	}

	public void ApplySteerUpgrade()
	{
		ApplyUpgrade(ref UserPrefs.steeringUpgradeLevel);
	}

	public void ApplyBrakesUpgarde()
	{
		ApplyUpgrade(ref UserPrefs.brakesUpgradeLevel);
	}

	public void VehiclePurchaseSuccessfull()
	{
		GameManager.Instance.SubtractCoins(Constants.coinsperVehicle[UserPrefs.nextVehicle]);
		UserPrefs.vehicleUnlockArray[UserPrefs.nextVehicle] = true;
		UserPrefs.Save();
		RefreshStatus();
	}

	public void Play()
	{
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
		MenuManager.Instance.SwitchNextMenu();
	}

	public void Back()
	{
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
		MenuManager.Instance.SwitchPreviousMenu();
	}
}
