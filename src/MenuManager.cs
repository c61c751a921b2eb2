using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Root of MenusScene. Steps through the menus in order: main menu, level selection (the episode
/// menu counts as level selection), vehicle menu, then the race.
/// </summary>
public class MenuManager : SingeltonBase<MenuManager>
{
	static readonly GameManager.GameState[] menus =
	{
		GameManager.GameState.MAINMENU,
		GameManager.GameState.LEVELSELECTIONMENU,
		GameManager.GameState.VEHICLESELECTIONMENU
	};

	public bool isVehicleMenuPresent = true;

	/// <summary>
	/// On first launch the game is still in INTRO and goes to the main menu; otherwise the menu
	/// of the state set before this scene loaded is shown.
	/// </summary>
	void Start()
	{
		if (GameManager.Instance.GetCurrentGameState() == GameManager.GameState.INTRO)
		{
			GameManager.Instance.ChangeState(GameManager.GameState.MAINMENU);
		}
		else
		{
			SubMenusManager.Instance.SwitchMenu(GameManager.Instance.GetCurrentGameState());
		}
	}

	public void SwitchNextMenu()
	{
		int index = CurrentMenuIndex();
		if (index + 1 < menus.Length)
		{
			GameManager.Instance.ChangeState(menus[index + 1]);
		}
		else
		{
			GameManager.Instance.ChangeState(GameManager.GameState.LOADING);
			StartCoroutine(LoadScene(0f));
		}
	}

	public void SwitchPreviousMenu()
	{
		int index = CurrentMenuIndex();
		if (index > 0)
		{
			GameManager.Instance.ChangeState(menus[index - 1]);
		}
	}

	int CurrentMenuIndex()
	{
		GameManager.GameState menu = SubMenusManager.Instance.CurrentMenu;
		if (menu == GameManager.GameState.EPISODEMENU)
		{
			menu = GameManager.GameState.LEVELSELECTIONMENU;
		}
		return Array.IndexOf(menus, menu);
	}

	/// <summary>
	/// Shows the loading screen after the delay; the loading screen loads the episode's scene.
	/// </summary>
	public IEnumerator LoadScene(float delay)
	{
		yield return new WaitForSeconds(delay);
		Instantiate(Resources.Load("MenusNew/Loading"));
	}
}
