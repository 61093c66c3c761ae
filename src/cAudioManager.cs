using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays the game's sound effects and music through AudioSources, silent while the player's
/// settings turn sound or music off, and passes enable, pause and footsteps on to the registered
/// in-game sounds. It survives scene loads: the loading scene starts the music.
/// </summary>
public class cAudioManager : MonoBehaviour
{
	/// <summary>
	/// Indexes m_SoundClips; animation events and cTriggerSFX lists store these values.
	/// </summary>
	public enum eSound
	{
		BUTTON_PRESS,
		BALL_BOUNCE,
		CHARACTER_SELECT_LEFT_RIGHT,
		CROWD_CHEER,
		CROWD_GROAN,
		DUNK_1,
		DUNK_2,
		DUNK_3,
		DUNK_4,
		FAILED_HOOPS_SCREEN,
		FOOTSTEP_LEFT,
		FOOTSTEP_RIGHT,
		FOOTSTEP_SQUEAK_1,
		FOOTSTEP_SQUEAK_2,
		GIFT_BOX_OPEN,
		GOLD_1,
		GOLD_2,
		GOLD_3,
		HOOPS_SHUFFLE,
		HOOP_CLOSING,
		HOOP_SELECT,
		JUMP_1,
		JUMP_2,
		JUMP_3,
		JUMP_4,
		KEYS_TICK_UP,
		PLAYER_PASS,
		PRIZE_SELECT,
		SUCCESSFUL_HOOPS_STING,
		COUNT
	}

	/// <summary>
	/// MAIN_MUSIC loops; any other track is a sting: the music pauses while it plays once.
	/// </summary>
	public enum eMusic
	{
		MAIN_MUSIC,
		RESULTS_STING,
		COUNT
	}

	private static cAudioManager	m_Instance;

	[Header("Clips, one per eSound / eMusic value")]
	public AudioClip[]				m_SoundClips = new AudioClip[(int)eSound.COUNT];
	public AudioClip[]				m_MusicClips = new AudioClip[(int)eMusic.COUNT];

	[Header("Random pitch: 1 less a value between these")]
	public float					m_fMinPitchVariation = 0.0f;
	public float					m_fMaxPitchVariation = 0.15f;

	private AudioSource[]			m_SoundSources = new AudioSource[(int)eSound.COUNT];
	private AudioSource				m_MusicSource;
	private AudioSource				m_StingSource;
	private bool					m_bMusicPausedForSting = false;

	private List<cIngameSound>		m_InGameSounds = new List<cIngameSound>();

	// What was last applied, so a change of the player's settings is noticed.
	private bool					m_bSoundEnabled = true;
	private bool					m_bMusicEnabled = true;

	#region Event Methods
	void Awake()
	{
		m_Instance = this;

		for (int i = 0; i < m_SoundSources.Length && i < m_SoundClips.Length; i++)
		{
			if (m_SoundClips[i] != null)
			{
				m_SoundSources[i] = gameObject.AddComponent<AudioSource>();
				m_SoundSources[i].clip = m_SoundClips[i];
			}
		}

		m_MusicSource = gameObject.AddComponent<AudioSource>();
		m_MusicSource.loop = true;
		m_StingSource = gameObject.AddComponent<AudioSource>();
	}

	void Update()
	{
		ApplySettings();

		if (m_bMusicPausedForSting && !m_StingSource.isPlaying)
		{
			m_bMusicPausedForSting = false;
			m_MusicSource.UnPause();
		}
	}

	void OnApplicationPause(bool bPaused)
	{
		for (int i = 0; i < m_InGameSounds.Count; i++)
		{
			if (m_InGameSounds[i] != null)
			{
				m_InGameSounds[i].SetSoundPaused(bPaused);
			}
		}
	}
	#endregion

	public static cAudioManager GetInstance()
	{
		return m_Instance;
	}

	#region Settings
	private bool IsSettingSet(cSaveDataComponent_Player.ePlayerSettings setting)
	{
		// Before the save exists (the loading scene) nothing is disabled.
		cSaveDataComponent_Player playerSave = cSaveDataComponent_Player.GetInstance();
		return playerSave != null && playerSave.GetSaveData().GetPlayerSetting(setting);
	}

	public bool IsAudioEnabled()
	{
		return !IsSettingSet(cSaveDataComponent_Player.ePlayerSettings.PLAYER_HAS_DISABLED_SFX);
	}

	private bool IsMusicEnabled()
	{
		return !IsSettingSet(cSaveDataComponent_Player.ePlayerSettings.PLAYER_HAS_DISBLED_MUSIC);
	}

	/// <summary>
	/// The settings page's sound button: turns music and sound off together, or back on.
	/// </summary>
	public void ToggleAudio()
	{
		bool bDisable = IsAudioEnabled() && IsMusicEnabled();
		cSaveDataComponent_Player.cSaveDataPlayer saveData = cSaveDataComponent_Player.GetInstance().GetSaveData();
		saveData.SetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_HAS_DISBLED_MUSIC, bDisable);
		saveData.SetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_HAS_DISABLED_SFX, bDisable);
		ApplySettings();
	}

	/// <summary>
	/// Stops or restarts the music and the in-game sounds when the settings have changed, e.g.
	/// once the save has loaded.
	/// </summary>
	private void ApplySettings()
	{
		bool bSound = IsAudioEnabled();
		if (bSound != m_bSoundEnabled)
		{
			m_bSoundEnabled = bSound;

			if (!bSound)
			{
				for (int i = 0; i < m_SoundSources.Length; i++)
				{
					if (m_SoundSources[i] != null)
					{
						m_SoundSources[i].Stop();
					}
				}
			}

			for (int i = 0; i < m_InGameSounds.Count; i++)
			{
				if (m_InGameSounds[i] != null)
				{
					m_InGameSounds[i].SetSoundEnabled(bSound);
				}
			}
		}

		bool bMusic = IsMusicEnabled();
		if (bMusic != m_bMusicEnabled)
		{
			m_bMusicEnabled = bMusic;
			m_bMusicPausedForSting = false;
			m_StingSource.Stop();

			if (bMusic && m_MusicSource.clip != null)
			{
				m_MusicSource.Play();
			}
			else
			{
				m_MusicSource.Stop();
			}
		}
	}
	#endregion

	#region Playing
	/// <summary>
	/// Plays the sound after the delay (none when null); the flag varies its pitch a little.
	/// Nothing plays while sound is off.
	/// </summary>
	public void TryPlaySound(eSound sound, float? delay = null, bool bRandomPitch = false)
	{
		if (!IsAudioEnabled())
		{
			return;
		}

		// Footsteps belong to the in-game sounds when there are any.
		if ((sound == eSound.FOOTSTEP_LEFT || sound == eSound.FOOTSTEP_RIGHT) && m_InGameSounds.Count > 0)
		{
			cIngameSound.eSound footstep = sound == eSound.FOOTSTEP_LEFT ? cIngameSound.eSound.FOOTSTEP_LEFT : cIngameSound.eSound.FOOTSTEP_RIGHT;
			for (int i = 0; i < m_InGameSounds.Count; i++)
			{
				if (m_InGameSounds[i] != null && m_InGameSounds[i].isActiveAndEnabled)
				{
					m_InGameSounds[i].PlaySound(footstep, m_fMinPitchVariation, m_fMaxPitchVariation);
				}
			}
			return;
		}

		AudioSource source = m_SoundSources[(int)sound];
		if (source == null)
		{
			return;
		}

		source.pitch = bRandomPitch ? 1.0f - Random.Range(m_fMinPitchVariation, m_fMaxPitchVariation) : 1.0f;
		source.PlayDelayed(delay.HasValue ? delay.Value : 0.0f);
	}

	public void StopSound(eSound sound)
	{
		if (m_SoundSources[(int)sound] != null)
		{
			m_SoundSources[(int)sound].Stop();
		}
	}

	public void PlayMusic(eMusic music)
	{
		AudioClip clip = (int)music < m_MusicClips.Length ? m_MusicClips[(int)music] : null;

		if (music == eMusic.MAIN_MUSIC)
		{
			m_MusicSource.clip = clip;
			m_StingSource.Stop();
			m_bMusicPausedForSting = false;

			if (IsMusicEnabled() && clip != null)
			{
				m_MusicSource.Play();
			}
			return;
		}

		m_StingSource.clip = clip;
		if (IsMusicEnabled() && clip != null)
		{
			m_MusicSource.Pause();
			m_bMusicPausedForSting = true;
			m_StingSource.Play();
		}
	}

	public void RegisterInGameSound(cIngameSound sound)
	{
		if (!m_InGameSounds.Contains(sound))
		{
			m_InGameSounds.Add(sound);
		}
	}
	#endregion
}
