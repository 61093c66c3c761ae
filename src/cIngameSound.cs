/*
 * Plays sounds for this object through the AudioSource on the same GameObject, following the audio
 * manager's global enabled and paused settings. Start registers with the manager and caches the
 * source; before that, OnEnable, SetSoundPaused and SetSoundEnabled do nothing. PlaySound chooses
 * a clip by enum value and can randomise the pitch.
 */
using UnityEngine;

public class cIngameSound : MonoBehaviour
{
    public enum eSound
    {
        FOOTSTEP_RIGHT,
        FOOTSTEP_LEFT,

        COUNT
    }

    AudioSource m_AudioSource;

    cAudioManager m_AudioManager;

    public bool m_bAutoPlay = true;


    /// <summary>
    /// Sized by COUNT so that every eSound value is a valid index; new sounds must be added before
    /// COUNT.
    /// </summary>
    public AudioClip[] m_AvailableSounds = new AudioClip[(int)eSound.COUNT];


    // Use this for initialization
    void Start()
    {
        m_AudioManager = cAudioManager.GetInstance();
        m_AudioManager.RegisterInGameSound(this);

        m_AudioSource = gameObject.GetComponent<AudioSource>();

    }

    void OnEnable()
    {
        if(m_AudioSource)
        {
            // On re-enable, an autoplay sound restarts only when audio is on and it is not already
            // playing.
            if (m_AudioManager.IsAudioEnabled())
            {
                if (!m_AudioSource.isPlaying && m_bAutoPlay)
                {
                    m_AudioSource.Play();
                }
            }
            else
            {
                m_AudioSource.Stop();
            }
        }
    }

    public void SetSoundPaused(bool bPaused)
    {
        if(m_AudioSource)
        {
            if (bPaused)
            {
                m_AudioSource.Pause();
            }
            else
            {
                m_AudioSource.UnPause();
            }
        }
    }

    public void SetSoundEnabled(bool bEnabled)
    {
        if (m_AudioSource)
        {
            if (bEnabled)
            {
                if (m_bAutoPlay)
                {
                    m_AudioSource.Play();
                }
            }
            else
            {
                m_AudioSource.Stop();
            }
        }
    }

    public void PlaySound(eSound sound, float fMinPitch = 0.0f, float fMaxPitch = 0.0f)
    {
        if (m_AudioManager.IsAudioEnabled() && m_AudioSource.enabled)
        {
            m_AudioSource.clip = m_AvailableSounds[(int)sound];

            // With a range of 0.1 to 0.3, pitch lands between 0.7 and 0.9; the default of 0 keeps
            // the previous pitch.
            if (fMaxPitch > 0.0f)
            {
                m_AudioSource.pitch = 1.0f - Random.Range(fMinPitch, fMaxPitch);
            }

            m_AudioSource.Play();
        }
    }

}
