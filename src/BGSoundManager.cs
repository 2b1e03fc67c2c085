using UnityEngine;

/// <summary>
/// Background music: track 0 for the menus, 1 to 5 for the themes. Kept across scenes.
/// </summary>
public class BGSoundManager : MonoBehaviour
{
	public static BGSoundManager Instance;

	public AudioSource _audioSource;
	public AudioClip[] arr_Tracks;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
		SetBGVolume(StaticVariables.MusicState);
	}

	public void PlayBGSound(int track)
	{
		_audioSource.clip = arr_Tracks[track];
		_audioSource.loop = true;
		_audioSource.Play();
	}

	public void SetBGVolume(int state)
	{
		_audioSource.volume = state;
	}

	/// <summary>
	/// Moves the volume there in a short tween, never above the music setting.
	/// </summary>
	public void SetBGVolumeTween(float volume)
	{
		iTween.ValueTo(gameObject, iTween.Hash("from", _audioSource.volume, "to", Mathf.Min(volume, StaticVariables.MusicState),
			"time", 0.5f, "onupdate", "OnVolumeChange", "onupdatetarget", gameObject));
	}

	public void OnVolumeChange(float volume)
	{
		_audioSource.volume = volume;
	}
}
