using UnityEngine;

/// <summary>
/// Plays the sound effects by SFXType and the background music by scene index or AudioBGType, at the
/// volumes saved in PlayerProfile.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public	AudioSource		audioMusic;
	public	AudioSource		audioSFX;

	/// <summary>
	/// Indexed by SFXType.
	/// </summary>
	public	AudioClip[]		sfxClips;

	/// <summary>
	/// Indexed by scene index; AudioBGType values start at 100 and index endingMusics from 0.
	/// </summary>
	public	AudioClip[]		sceneMusics;
	public	AudioClip[]		endingMusics;


	#region Singleton
	private static SoundManager s_Instance = null;

	public static SoundManager instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof (SoundManager)) as SoundManager;
				if (s_Instance == null)
					Debug.Log("Could not locate an SoundManager object. \n You have to have exactly one SoundManager in the scene.");
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	#endregion

	void Start()
	{
		// The scene's own music, if its source has one.
		audioMusic.volume = PlayerProfile.VolumeMusic;
		audioMusic.loop = true;
		audioMusic.Play();
	}

	void OnEnable()
	{
		Messenger<float>.AddListener("OnMusicVolumeChanged", OnMusicVolumeChanged);
		Messenger<bool>.AddListener("OnMusicStopped", OnMusicStopped);
	}

	void OnDisable()
	{
		Messenger<float>.RemoveListener("OnMusicVolumeChanged", OnMusicVolumeChanged);
		Messenger<bool>.RemoveListener("OnMusicStopped", OnMusicStopped);
	}

	void OnMusicVolumeChanged(float val)
	{
		audioMusic.volume = val;
	}

	void OnMusicStopped(bool val)
	{
		StopMusic();
	}

	public void PlaySFX(SFXType type, Vector3 pos, float volume = 1f)
	{
		PlayAudioClip(GetClip(sfxClips, (int)type), pos, volume);
	}

	/// <summary>
	/// Sounds are played flat on one source, so pos does not change them.
	/// </summary>
	public void PlayAudioClip(AudioClip clip, Vector3 pos, float volume)
	{
		if (clip != null)
			audioSFX.PlayOneShot(clip, volume * PlayerProfile.VolumeSFX);
	}

	/// <summary>
	/// A scene without a clip of its own, or with the clip already playing, keeps the music going.
	/// </summary>
	public void ChangeBackgroundMusic(int index)
	{
		AudioClip clip;
		if (index >= (int)AudioBGType.BG_HappyEnding)
			clip = GetClip(endingMusics, index - (int)AudioBGType.BG_HappyEnding);
		else
			clip = GetClip(sceneMusics, index);

		if (clip == null || (clip == audioMusic.clip && audioMusic.isPlaying))
			return;

		if (GlobalVariables.bShowDebug)
			Debug.Log("Changing background music to " + index);

		audioMusic.clip = clip;
		audioMusic.volume = PlayerProfile.VolumeMusic;
		audioMusic.Play();
	}

	public void StopMusic()
	{
		audioMusic.Stop();
	}

	AudioClip GetClip(AudioClip[] clips, int index)
	{
		return (clips != null && index < clips.Length) ? clips[index] : null;
	}
}
