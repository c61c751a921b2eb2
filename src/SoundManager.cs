using UnityEngine;

/// <summary>
/// Lives on the object named "SoundManager" in MenusScene, whose AudioSource plays the music, and
/// is kept across scenes; a copy that comes with a later load of the scene removes itself.
/// </summary>
public class SoundManager : SingeltonBase<SoundManager>
{
	public AudioSource gamePlayEffectsSource;
	public AudioSource vehicleEngineSoundSource;
	public AudioClip buttonClickSound;
	public AudioClip menuBgSound;
	public AudioClip vehicleEngineSound;
	// One clip per GameManager.SoundState, indexed by its value.
	public AudioClip[] stateClips;

	AudioSource music;

	void Awake()
	{
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
		music = GetComponent<AudioSource>();
		music.clip = menuBgSound;
		music.loop = true;
		vehicleEngineSoundSource.clip = vehicleEngineSound;
		vehicleEngineSoundSource.loop = true;
	}

	public void PlayAudio()
	{
		if (UserPrefs.isSound && !music.isPlaying)
		{
			music.Play();
		}
	}

	public void StopAudio()
	{
		if (UserPrefs.isSound)
		{
			music.Stop();
		}
	}

	// Starts the menu music again from the top.
	public void PlayMenuBgSound()
	{
		music.Play();
	}

	/// <summary>
	/// Acts on GameManager's sound state: MUTESOUND and UNMUTESOUND mute and unmute every source,
	/// any other state plays its clip while sound is on.
	/// </summary>
	public void PlaySound()
	{
		GameManager.SoundState state = GameManager.Instance.GetSoundState();
		if (state == GameManager.SoundState.MUTESOUND || state == GameManager.SoundState.UNMUTESOUND)
		{
			bool mute = state == GameManager.SoundState.MUTESOUND;
			music.mute = mute;
			gamePlayEffectsSource.mute = mute;
			vehicleEngineSoundSource.mute = mute;
		}
		else if (UserPrefs.isSound)
		{
			gamePlayEffectsSource.PlayOneShot(stateClips[(int)state]);
		}
	}

	public void StopLevelCompleteSound()
	{
		gamePlayEffectsSource.Stop();
	}

	// Full volume only in a race: the 0 that leaving a race sets stays in the menus.
	public void PlayVehicleSound()
	{
		if (GameManager.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY)
		{
			vehicleEngineSoundSource.volume = 1f;
		}
		if (!vehicleEngineSoundSource.isPlaying)
		{
			vehicleEngineSoundSource.Play();
		}
	}

	public void ExplosionSound()
	{
		gamePlayEffectsSource.PlayOneShot(stateClips[(int)GameManager.SoundState.EXPLODE]);
	}
}
