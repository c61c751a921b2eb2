using System;
using UnityEngine;

/// <summary>
/// The episodes carousel on the level selection screen. UserPrefs.currentFontEpisode is the
/// front position; positions 0, 1 and 2 hold episodes 1, 3 and 2.
/// </summary>
public class CarouselEventListenerNew : MonoBehaviour
{
	static readonly int[] episodeAtFront = { 1, 3, 2 };

	// Covers the front episode while it is locked.
	public GameObject overlay;
	// Lock marks of episodes 1, 2 and 3.
	public GameObject[] lockMarks;

	/// <summary>
	/// Turns to the episode being played, so progress that moved on to another episode shows here.
	/// </summary>
	void Start()
	{
		TurnTo(Array.IndexOf(episodeAtFront, UserPrefs.currentEpisode));
		CheckUnlockEpisodes();
		if (UserPrefs.isNewEpisodeUnlocked)
		{
			UserPrefs.isNewEpisodeUnlocked = false;
			UserPrefs.Save();
			GameManager.Instance.ChangeState(GameManager.GameState.NEWEPISODEUNLOCKED);
		}
	}

	public void TurnLeft()
	{
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
		TurnTo((UserPrefs.currentFontEpisode + episodeAtFront.Length - 1) % episodeAtFront.Length);
	}

	public void TurnRight()
	{
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
		TurnTo((UserPrefs.currentFontEpisode + 1) % episodeAtFront.Length);
	}

	/// <summary>
	/// Tapping a locked front episode offers to buy it.
	/// </summary>
	public void OnClickEpisode()
	{
		if (!UserPrefs.episodeUnlockArray[UserPrefs.currentEpisode - 1])
		{
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.EPISODELOCKED);
		}
	}

	/// <summary>
	/// Unlocks the episode, turns to it and goes back to level selection, closing the popup that
	/// asked.
	/// </summary>
	public void UnlockEpisdoe(int episode)
	{
		UserPrefs.episodeUnlockArray[episode - 1] = true;
		TurnTo(Array.IndexOf(episodeAtFront, episode));
		CheckUnlockEpisodes();
		GameManager.Instance.ChangeState(GameManager.GameState.LEVELSELECTIONMENU);
	}

	public void updateOverlay()
	{
		overlay.SetActive(!UserPrefs.episodeUnlockArray[episodeAtFront[UserPrefs.currentFontEpisode] - 1]);
	}

	public void CheckUnlockEpisodes()
	{
		for (int i = 0; i < lockMarks.Length; i++)
		{
			lockMarks[i].SetActive(!UserPrefs.episodeUnlockArray[i]);
		}
		updateOverlay();
	}

	/// <summary>
	/// Makes the front episode the current one and shows its levels: every lock goes back on, then
	/// each button hides its own if that level is unlocked in this episode.
	/// </summary>
	void TurnTo(int front)
	{
		UserPrefs.currentFontEpisode = front;
		UserPrefs.currentEpisode = episodeAtFront[front];
		UserPrefs.Save();
		foreach (LevelSelectionMenuListnerNew level in GetComponentsInChildren<LevelSelectionMenuListnerNew>(true))
		{
			level.lockedSprite.SetActive(true);
			level.RefreshStatus();
		}
		updateOverlay();
	}
}
