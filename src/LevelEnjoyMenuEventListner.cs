using UnityEngine;

public class LevelEnjoyMenuEventListner : MonoBehaviour
{
	private UIPanel hudPanel;

	private void Start()
	{
		SingeltonBase<SubMenusManager>.Instance.DisableHud();
	}

	private void Update()
	{
	}

	public void onClickYes()
	{
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.RATEUS);
	}

	public void onClickNo()
	{
		// Declining sets the never-ask flag, then returns to the screen that showed the prompt.
		UserPrefs.RateUsNeverClicked = true;
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, SingeltonBase<GameManager>.Instance.GetPreviousGameState());
	}
}
