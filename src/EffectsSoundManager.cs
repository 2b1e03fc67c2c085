/*
 * Plays one-shot effect sounds through a single AudioSource that is kept across scene loads. Awake
 * sets the volume from StaticVariables.SoundState.
 */
using UnityEngine;

/// <summary>
/// Button, level failed and level complete sounds. Kept across scenes.
/// </summary>
public class EffectsSoundManager : MonoBehaviour
{
	public static EffectsSoundManager Instance;

	public AudioSource _audioSource;
	public AudioClip clip_Button, clip_LevelFailed, clip_LevelComplete;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
		SetEffectsVolume(StaticVariables.SoundState);
	}

	public void PlayButtonSound()
	{
		_audioSource.PlayOneShot(clip_Button);
	}

	public void PlayLFSound()
	{
		_audioSource.PlayOneShot(clip_LevelFailed);
	}

	public void PlayLCSound()
	{
		_audioSource.PlayOneShot(clip_LevelComplete);
	}

	public void SetEffectsVolume(int state)
	{
		// The state is used directly as the volume, so 0 mutes and 1 plays at full volume.
		_audioSource.volume = state;
	}
}
