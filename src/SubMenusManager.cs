using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameState = GameManager.GameState;

/// <summary>
/// Shows the screen of each state: one base screen (main menu, level selection, vehicle menu) and
/// at most one popup over it. Also keeps the race HUD that registers itself.
/// </summary>
public class SubMenusManager : SingeltonBase<SubMenusManager>
{
	static readonly Dictionary<GameState, string> baseScreens = new Dictionary<GameState, string>
	{
		{ GameState.MAINMENU, "MenusNew/MainMenu" },
		{ GameState.LEVELSELECTIONMENU, "MenusNew/LevelSelectionMenu" },
		{ GameState.EPISODEMENU, "MenusNew/LevelSelectionMenu" },
		{ GameState.VEHICLESELECTIONMENU, "MenusNew/VehicleSelectionMenu" },
	};

	static readonly Dictionary<GameState, string> popups = new Dictionary<GameState, string>
	{
		{ GameState.STORE, "Store" },
		{ GameState.LEVELSETTINGS, "Settings" },
		{ GameState.DAILYREWARD, "DailyReward" },
		{ GameState.UNLOCKMODES, "UnlockModes" },
		{ GameState.UNLOCKALL, "UnlockAll" },
		{ GameState.UNLOCKALLLEVELS, "UnlockAllLevels" },
		{ GameState.LOCKEDLEVELUNLOCK, "UnlockLevel" },
		{ GameState.LEVELNOTUNLOCKED, "LevelLocked" },
		{ GameState.EPISODELOCKED, "EpisodeLocked" },
		{ GameState.NEWEPISODEUNLOCKED, "NewEpisodeUnlocked" },
		{ GameState.NEWVEHICLEUNLOCKED, "NewVehicleUnlocked" },
		{ GameState.OUTOFCOINS, "OutOfCoins" },
		{ GameState.OUTOFCOINSENGINEUPGRADE, "BuyCoins" },
		{ GameState.OUTOFCOINSSTEERINGUPGRADE, "BuyCoins" },
		{ GameState.OUTOFCOINSBRAKESUPGRADE, "BuyCoins" },
		{ GameState.VEHICLEUNLOCK, "UpgradeConfirmation" },
		{ GameState.CONFIRMENGINEUPGRADE, "UpgradeConfirmation" },
		{ GameState.CONFIRMSTEERINGUPGRADE, "UpgradeConfirmation" },
		{ GameState.CONFIRMBRAKESUPGRADE, "UpgradeConfirmation" },
		{ GameState.PAUSED, "Pause" },
		{ GameState.CRASHED, "LevelCrash" },
		{ GameState.LEVELCOMPLETE, "LevelComplete" },
		{ GameState.LEVELOUTOFTIME, "OutOfTime" },
		{ GameState.LEVELSKIP, "SkipLevel" },
		{ GameState.LEVELENJOY, "LevelEnjoy" },
		{ GameState.RATEUS, "RateUs" },
		{ GameState.TWEETDAILOG, "TweetDialog" },
	};

	GameObject baseScreen;
	string baseScreenPath;
	// Open popups, the top one last: a popup opened over another hides it until the state comes
	// back to it, so the one below is not built (and does not pay out) a second time.
	readonly List<KeyValuePair<GameState, GameObject>> openPopups = new List<KeyValuePair<GameState, GameObject>>();
	GameObject hud;

	// State of the base screen shown last (MenuManager steps on from it).
	public GameState CurrentMenu { get; private set; }

	/// <summary>
	/// A base screen replaces the other one and closes the popups; a popup goes over the popup and
	/// leaves the base screen; GAMEPLAY closes the popups. A screen already shown stays, and any
	/// other state changes nothing.
	/// </summary>
	public void SwitchMenu(GameState state)
	{
		string path;
		if (baseScreens.TryGetValue(state, out path))
		{
			ClosePopup();
			CurrentMenu = state;
			if (baseScreen == null || baseScreenPath != path)
			{
				if (baseScreen)
				{
					Destroy(baseScreen);
				}
				baseScreen = Instantiate(Resources.Load(path)) as GameObject;
				baseScreenPath = path;
			}
			else
			{
				StartCoroutine(RebuildIfDestroyed(path));
			}
		}
		else if (popups.TryGetValue(state, out path))
		{
			openPopups.RemoveAll(p => p.Value == null);
			int shown = openPopups.FindLastIndex(p => p.Key == state);
			if (shown >= 0)
			{
				ClosePopup(shown + 1);
				openPopups[shown].Value.SetActive(true);
			}
			else
			{
				if (openPopups.Count > 0)
				{
					openPopups[openPopups.Count - 1].Value.SetActive(false);
				}
				openPopups.Add(new KeyValuePair<GameState, GameObject>(state, Instantiate(Resources.Load("MenusNew/SubMenusNew/" + path)) as GameObject));
			}
		}
		else if (state == GameState.GAMEPLAY)
		{
			ClosePopup();
		}
	}

	// A listener may destroy the shown screen before entering its state again, to have it built
	// anew under the popup it opens next; the screen is gone only at the end of the frame.
	IEnumerator RebuildIfDestroyed(string path)
	{
		yield return null;
		if (baseScreen == null && baseScreenPath == path)
		{
			baseScreen = Instantiate(Resources.Load(path)) as GameObject;
		}
	}

	// Closes the popups from the given place up.
	void ClosePopup(int from = 0)
	{
		for (int i = openPopups.Count - 1; i >= from; i--)
		{
			Destroy(openPopups[i].Value);
			openPopups.RemoveAt(i);
		}
	}

	/// <summary>
	/// Shows the current popup's child named "Background", when it has one.
	/// </summary>
	public void EnableBackground()
	{
		Transform background = openPopups[openPopups.Count - 1].Value.transform.FindChild("Background");
		if (background)
		{
			background.gameObject.SetActive(true);
		}
	}

	public void SetHud(GameObject hudObject)
	{
		hud = hudObject;
	}

	public void DisableHud()
	{
		if (hud)
		{
			hud.SetActive(false);
		}
	}

	// The HUD stays hidden while a popup is still shown over it (a popup closed over another).
	public void EnableHud()
	{
		if (hud && !openPopups.Exists(p => p.Value && p.Value.activeSelf))
		{
			hud.SetActive(true);
		}
	}

	public void DestroyHud()
	{
		if (hud)
		{
			Destroy(hud);
		}
	}
}
