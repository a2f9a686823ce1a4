/*
 * Keeps a single AudioController on the persistent object, created on first use of Instance, with
 * looping music and ambient sources and a pool of effect sources that grows on demand. Effect
 * clips load from Resources by sound id and are cached per id. Volume setters clamp to 0–1 and
 * push to the two looping sources; effects take the SFX volume when started.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's music, ambient sound and effects through AudioSources on the persistent object.
/// The enable flag and the two volumes are read from PlayerPrefs at start and written by Save.
/// </summary>
public class AudioController : MonoBehaviour
{
	private const string kEnableAudioKey = "Audio_Enabled";
	private const string kMusicVolumeKey = "Audio_MusicVolume";
	private const string kSFxVolumeKey = "Audio_SFxVolume";

	private const string kSoundPath = "Audio/";
	private const string kMusicClip = "Audio/Music";

	private static AudioController _instance;

	public static AudioController Instance
	{
		get
		{
			// Awake also sets _instance, and OnDestroy clears it, so the next access after
			// destruction adds a fresh component.
			if (_instance == null)
				_instance = PersistentGameObject.Instance.gameObject.AddMissingComponent<AudioController>();
			return _instance;
		}
	}

	private AudioSource _musicSource;
	private AudioSource _ambientSource;
	private readonly List<AudioSource> _effectSources = new List<AudioSource>();
	private readonly Dictionary<SoundHookID, AudioClip> _clips = new Dictionary<SoundHookID, AudioClip>();

	private bool _enableAudio = true;
	private float _musicVolume = 1f;
	private float _sfxVolume = 1f;

	/// <summary>
	/// While off, nothing new is played and the music and ambient sources are silent.
	/// </summary>
	public bool EnableAudio
	{
		get { return _enableAudio; }
		set
		{
			_enableAudio = value;
			ApplyVolumes();
		}
	}

	public float MusicVolume
	{
		get { return _musicVolume; }
		set
		{
			// Setting 1.4 stores 1 and setting -0.2 stores 0.
			_musicVolume = Mathf.Clamp01(value);
			ApplyVolumes();
		}
	}

	public float SFxVolume
	{
		get { return _sfxVolume; }
		set
		{
			_sfxVolume = Mathf.Clamp01(value);
			ApplyVolumes();
		}
	}

	private void Awake()
	{
		if (_instance != null && _instance != this)
		{
			// A second copy removes only itself, not its GameObject.
			Destroy(this);
			return;
		}
		_instance = this;

		_musicSource = gameObject.AddComponent<AudioSource>();
		_musicSource.loop = true;
		_ambientSource = gameObject.AddComponent<AudioSource>();
		_ambientSource.loop = true;

		// The flag is stored as 1 or 0; with no saved key it defaults to 1, so audio starts on.
		_enableAudio = PlayerPrefs.GetInt(kEnableAudioKey, 1) == 1;
		_musicVolume = PlayerPrefs.GetFloat(kMusicVolumeKey, 1f);
		_sfxVolume = PlayerPrefs.GetFloat(kSFxVolumeKey, 1f);
		ApplyVolumes();
	}

	private void OnDestroy()
	{
		if (_instance == this)
			_instance = null;
	}

	public static void Save()
	{
		AudioController audio = Instance;
		PlayerPrefs.SetInt(kEnableAudioKey, audio._enableAudio ? 1 : 0);
		PlayerPrefs.SetFloat(kMusicVolumeKey, audio._musicVolume);
		PlayerPrefs.SetFloat(kSFxVolumeKey, audio._sfxVolume);
		PlayerPrefs.Save();
	}

	public static void Play(SoundHookID soundId)
	{
		AudioController audio = Instance;
		if (!audio._enableAudio || soundId == SoundHookID.None)
			return;

		AudioSource source = audio.GetFreeEffectSource();
		source.clip = audio.GetClip(soundId);
		source.volume = audio._sfxVolume;
		source.Play();
	}

	public static void PlayMusic()
	{
		AudioController audio = Instance;
		// A call while music is already playing does nothing, so it never restarts the track.
		if (audio._musicSource.isPlaying)
			return;

		audio._musicSource.clip = Resources.Load<AudioClip>(kMusicClip);
		audio._musicSource.Play();
	}

	public static void StopMusic()
	{
		Instance._musicSource.Stop();
	}

	public static void StopAmbient()
	{
		Instance._ambientSource.Stop();
	}

	public static void PreloadAudioClip(SoundHookID soundId)
	{
		Instance.GetClip(soundId);
	}

	private AudioClip GetClip(SoundHookID soundId)
	{
		AudioClip clip;
		// A cached null, left by a clip missing from Resources, is loaded again on each request;
		// the path is Audio/ followed by the sound id's enum name.
		if (!_clips.TryGetValue(soundId, out clip) || clip == null)
		{
			clip = Resources.Load<AudioClip>(kSoundPath + soundId);
			_clips[soundId] = clip;
		}
		return clip;
	}

	private AudioSource GetFreeEffectSource()
	{
		// Reuses the first idle source; when all are busy a new one is added, so the pool grows to
		// the most effects ever overlapping and never shrinks.
		foreach (AudioSource source in _effectSources)
		{
			if (!source.isPlaying)
				return source;
		}

		AudioSource newSource = gameObject.AddComponent<AudioSource>();
		_effectSources.Add(newSource);
		return newSource;
	}

	private void ApplyVolumes()
	{
		// Sources are null until Awake creates them, so earlier setter calls only store the value;
		// ambient follows the SFX volume, and effects already playing keep the volume they started
		// with.
		if (_musicSource != null)
			_musicSource.volume = _enableAudio ? _musicVolume : 0f;
		if (_ambientSource != null)
			_ambientSource.volume = _enableAudio ? _sfxVolume : 0f;
	}
}
