using UnityEngine;

/// <summary>
/// Plays the named clips from Resources: one looping background track and one sound effect at a time.
/// A mute applies to what is playing as well as to what plays next.
/// </summary>
public class SoundManager : MonoBehaviour {

	public static SoundManager instance;

	private AudioSource bgmSource;
	private AudioSource sfxSource;
	private string currentBgm = string.Empty;

	public bool bgmMute
	{
		get { return bgmSource.mute; }
		set { bgmSource.mute = value; }
	}

	public bool sfxMute
	{
		get { return sfxSource.mute; }
		set { sfxSource.mute = value; }
	}

	void Awake()
	{
		instance = this;
		bgmSource = gameObject.AddComponent<AudioSource>();
		bgmSource.loop = true;
		sfxSource = gameObject.AddComponent<AudioSource>();
	}

	/// <summary>
	/// The track already playing goes on; StopBgm first to restart it.
	/// </summary>
	public void PlayBgm(string name)
	{
		if (currentBgm == name && bgmSource.isPlaying)
			return;
		currentBgm = name;
		bgmSource.clip = Resources.Load(name, typeof(AudioClip)) as AudioClip;
		bgmSource.Play();
	}

	public void StopBgm()
	{
		bgmSource.Stop();
		currentBgm = string.Empty;
	}

	public void PlaySfx(string name)
	{
		sfxSource.clip = Resources.Load(name, typeof(AudioClip)) as AudioClip;
		sfxSource.Play();
	}
}
