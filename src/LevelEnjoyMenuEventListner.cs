/*
 * Hides the HUD for a rating prompt. Yes enters the rate-us state; no marks the prompt declined
 * and returns to the previous state.
 */
using UnityEngine;

public class LevelEnjoyMenuEventListner : MonoBehaviour
{
	private UIPanel hudPanel;

	private void Start()
	{
		SubMenusManager.Instance.DisableHud();
	}

	private void Update()
	{
	}

	public void onClickYes()
	{
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.RATEUS);
	}

	public void onClickNo()
	{
		UserPrefs.RateUsNeverClicked = true;
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.Instance.GetPreviousGameState());
	}
}
