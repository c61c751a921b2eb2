/*
 * Shows an episode-unlocked notice. When confirmed, it unlocks an episode on the carousel found by
 * the EpisodeMenu tag and refreshes that carousel's overlay.
 */
using UnityEngine;

public class NewEpisodeUnlocked : MonoBehaviour
{
	public UILabel lblEpisodeName;

	private void Start()
	{
		if (UserPrefs.unlockedEpisodeNumber == 2)
		{
			this.lblEpisodeName.text = string.Empty;
		}
		else if (UserPrefs.unlockedEpisodeNumber == 3)
		{
			this.lblEpisodeName.text = string.Empty;
		}
	}

	private void Update()
	{
	}

	public void LevelUnlockedOk()
	{
		// currentFontEpisode 1 unlocks episode 3 and 2 unlocks episode 2; 0 or any other value
		// does nothing.
		if (UserPrefs.currentFontEpisode == 0)
		{
		}
		else if (UserPrefs.currentFontEpisode == 1)
		{
			GameObject.FindGameObjectWithTag("EpisodeMenu").GetComponent<CarouselEventListenerNew>().UnlockEpisdoe(3);
			GameObject.FindGameObjectWithTag("EpisodeMenu").GetComponent<CarouselEventListenerNew>().updateOverlay();
		}
		else if (UserPrefs.currentFontEpisode == 2)
		{
			GameObject.FindGameObjectWithTag("EpisodeMenu").GetComponent<CarouselEventListenerNew>().UnlockEpisdoe(2);
			GameObject.FindGameObjectWithTag("EpisodeMenu").GetComponent<CarouselEventListenerNew>().updateOverlay();
		}
	}
}
