using UnityEngine;

/// <summary>
/// One level button. Its GameObject name must be the level number, because int.Parse is applied to
/// it.
/// </summary>
public class LevelSelectionMenuListnerNew: MonoBehaviour
{

	public static int CurrentLevelClicked;
	public GameObject lockedSprite;
	public GameObject[] Stars = new GameObject[3];
	public GameObject SelectedSprite;

	// Use this for initialization
	void Start ()
	{
		// -1 means no level has been clicked yet in this scene.
		CurrentLevelClicked = -1;
		//Refresh the status when the scene is loaded
		RefreshStatus ();

		if (UserPrefs.currentLevel == int.Parse (gameObject.name)) {
			SelectedSprite.SetActive(true);
				}
		else{
			SelectedSprite.SetActive(false);
		
		}
	
	}

	//This method is used to refresh the selection level status in the scene
	public void RefreshStatus ()
	{

				//Check whether the current level is unlocked and then hide the lock sprite
				if (UserPrefs.unlockLevelsArrays [UserPrefs.currentEpisode - 1] >= int.Parse (gameObject.name) && lockedSprite != null)
						lockedSprite.SetActive (false);

	}

	void Update ()
	{
	
	}
	//This method will be called when user Clicked on this
	void OnClick ()
	{
		if (gameObject.CompareTag ("btnLevel")) {
			CurrentLevelClicked = int.Parse (gameObject.name);
			// unlockLevelsArrays holds, for each episode, the highest unlocked level. Episodes are
			// 1-based.
			if (UserPrefs.unlockLevelsArrays [UserPrefs.currentEpisode - 1] >= int.Parse (gameObject.name)) {
				UserPrefs.currentLevel = int.Parse (gameObject.name);
				GAManager.Instance.LogDesignEvent ("LevelSelectionMenu:Level" + UserPrefs.currentLevel + ":Selected");
				GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND);
				MenuManager.Instance.SwitchNextMenu ();
			} else {
				//If the level is not unlocked and if it is the next level, then offer to unlock it
				if (CurrentLevelClicked - 1 == UserPrefs.unlockLevelsArrays [UserPrefs.currentEpisode - 1]) {
					GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOCKEDLEVELUNLOCK);
				}
				else {
					//If the level is not unlocked and if it is not the next level, then show the level locked message to the user
					GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELNOTUNLOCKED);
				}
			}
		}
	}
}
