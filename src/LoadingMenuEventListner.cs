/*
 * Loading screen that survives the scene change it starts. It mutes sound, loads the scene for
 * episode 1, 2 or 3 asynchronously, and waits two seconds after loading finishes. It then unmutes
 * if sound is on, switches to GAMEPLAY and destroys itself, and OnDestroy resumes audio and clears
 * the loading flag.
 */
using UnityEngine;
using System.Collections;

public class LoadingMenuEventListner : MonoBehaviour
{
	AsyncOperation async;
	public GameObject spinner;
	public GameObject tapToStart;
	public GameObject addMessage;

	void Awake()
	{
		SoundManager.Instance.StopAudio();
		UserPrefs.isloading = true;
		// Music is switched off for the load, and isAudioDisabled records that it was on.
		if (UserPrefs.isMusic)
		{
			UserPrefs.isMusic = false;
			UserPrefs.isAudioDisabled = true;
		}
	}
	// Use this for initialization
	void Start ()
	{
		UserPrefs.isloading = true;
		GameManager.Instance.ChangeState(GameManager.SoundState.MUTESOUND);
		DontDestroyOnLoad (gameObject);
		StartCoroutine ("LoadingScene");
		if (UserPrefs.isIgnoreAds) {
			addMessage.SetActive(false);
						}
	
	}

	void OnDestroy()
	{
		SoundManager.Instance.PlayAudio();
		UserPrefs.isloading = false;
	}

	IEnumerator LoadingScene ()
	{

				switch (UserPrefs.currentEpisode) {
				case 1:
						async = Application.LoadLevelAsync ("Windmill");

						break;
				case 2:
						async = Application.LoadLevelAsync ("Whirlpool");
						break;
				case 3:
						async = Application.LoadLevelAsync ("Env");
						break;
				}

				yield return async;	
				StartCoroutine ("OnSceneLoaded");
	}

	IEnumerator OnSceneLoaded()
	{
		yield return new WaitForSeconds (2.0f);
		if(UserPrefs.isSound)
		{
			GameManager.Instance.ChangeState(GameManager.SoundState.UNMUTESOUND);
			SoundManager.Instance.PlayAudio();
		}
							GameManager.Instance.ChangeState(GameManager.GameState.GAMEPLAY);
		DebugNew.LogError("Scene Loaded, Change to Gameplay");
		Destroy (gameObject);
	}

	/// <summary>
	/// Tapping start skips the wait and does the same state change and cleanup.
	/// </summary>
	public void OnTouchToStartPress()
	{
		GameManager.Instance.ChangeState(GameManager.GameState.GAMEPLAY);
		
		//destroy
		Destroy(gameObject);
	}
}
