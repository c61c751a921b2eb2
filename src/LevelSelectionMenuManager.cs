/*
 * Shows the level-select panels, nine levels to a panel, and slides between them. RefreshStatus
 * opens on the panel holding the episode's last unlocked level, and hides the unlock-all button
 * once the first episode's unlock count is 24. LeftPanel and RightPanel slide one container out
 * and the next one in, wrapping at either end.
 */
using UnityEngine;

public class LevelSelectionMenuManager : MonoBehaviour
{

	public GameObject[] Containers;
	int currentPanel;
	public UIScrollView dragPanel;
	public GameObject nextBtn;
	public GameObject previousBtn;
	int levelsPerPanel = 9;
	public UILabel coinsLabel;
	public GameObject unlockAllBtn;

	// Use this for initialization
	void Start ()
	{
		if (UserPrefs.isSound)
		{
			GameManager.Instance.ChangeState(GameManager.SoundState.UNMUTESOUND);
			SoundManager.Instance.PlayAudio();
		}
		RefreshStatus ();
	}

	public void RefreshStatus()
	{
		if (UserPrefs.unlockLevelsArrays [0] == 24)
		{
			unlockAllBtn.SetActive(false);
		}

		// This assumes at least one level of the current episode is unlocked. For example, level 10
		// unlocked gives (10-1)/9, which is panel 1, and level 9 gives panel 0.
		currentPanel = (UserPrefs.unlockLevelsArrays [UserPrefs.currentEpisode - 1] -1) / levelsPerPanel;
		Containers [currentPanel].transform.localPosition = new Vector3(0, 10, 0);
	}

	// Update is called once per frame
	void Update ()
	{
		// Redrawn every frame, so any change to UserPrefs.totalCoins shows without a refresh call.
		coinsLabel.text = UserPrefs.totalCoins.ToString();
	}

	public void Back()
	{

		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
		MenuManager.Instance.SwitchPreviousMenu ();
	}
	
	public void Shop()
	{
		Resources.UnloadUnusedAssets ();
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
	}

	public void UnlockAllLevels()
	{
		GameManager.Instance.ChangeState (GameManager.GameState.UNLOCKALLLEVELS);
	}

	public void LeftPanel()
	{
		nextBtn.SetActive (true);
		previousBtn.SetActive (false);

		// The current panel slides out to x = 1400 over 1.3 s, and the next panel is activated and
		// slides in to 0 after a 0.2 s delay, so the two motions overlap.
		iTween.MoveTo(Containers[currentPanel], iTween.Hash("x", 1400, "time", 1.3f, "isLocal", true));
		// From panel 0 the index wraps to the last container.
		currentPanel = currentPanel == 0 ? Containers.Length - 1 : currentPanel - 1;
		if (!Containers[currentPanel].activeInHierarchy)
		{
			Containers[currentPanel].SetActive(true);
		}
		iTween.MoveTo(Containers[currentPanel], iTween.Hash("x", 0, "time", 1.3f, "delay", 0.2f, "isLocal", true));
	}

	public void RightPanel()
	{
		nextBtn.SetActive (false);
		previousBtn.SetActive (true);

		iTween.MoveTo(Containers[currentPanel], iTween.Hash("x", -1400, "time", 1.3f, "isLocal", true));
		// The index steps on, wrapping from the last container to 0.
		currentPanel = currentPanel == Containers.Length - 1 ? 0 : currentPanel + 1;
		if (!Containers[currentPanel].activeInHierarchy)
		{
			Containers[currentPanel].SetActive(true);
		}
		iTween.MoveTo(Containers[currentPanel], iTween.Hash("x", 0, "time", 1.3f, "delay", 0.2f, "isLocal", true));
	}
}
