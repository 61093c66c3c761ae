/*
 * Steps the round-up results screen through a timed reveal of score, time, token and then the
 * tap-to-continue prompt. Each state waits a short delay before SetState moves to the next one and
 * plays its animation. The token step is skipped unless the last time bonus was gold. CanSkip
 * reports true only once idle, which comes about 0.9 seconds after enable (0.2 + 0.3 + 0.3 + 0.1),
 * or 0.6 seconds with no token. Disabling forces the idle state.
 */
using UnityEngine;

public class cResultsRoundUpScreen : MonoBehaviour
{
    /// <summary>
    /// States advance in declared order, each one's Update handing off to the next.
    /// </summary>
    private enum eState
    {
        STATE_SHOW_SCORE,
        STATE_SHOW_TIME,
        STATE_SHOW_TOKEN,
        STATE_SHOW_TAP_TO_CONTINUE,
        STATE_IDLE
    }

    private eState m_CurrentState = eState.STATE_SHOW_SCORE;
    /// <summary>
    /// Seconds left in the current state. Update only counts it down while it is positive.
    /// </summary>
    private float m_fDelayTimer = 0.0f;
    
    
    public Animation m_Anims = null;
    public GameObject m_TapToContinueHolder = null;
    public GameObject m_TokenHolder = null;
    public GameObject m_TimeHolder = null;

    private void OnEnable()
    {
        SetState(eState.STATE_SHOW_SCORE);

        /// Make sure the holder's aren't active before our animation starts.
        m_TapToContinueHolder.SetActive(false);
        m_TimeHolder.SetActive(false);
        m_TokenHolder.SetActive(false);
    }

    private void OnDisable()
    {
        SetState(eState.STATE_IDLE);
    }

    /// <summary>
    /// Records the state and runs its entry actions: it sets that state's delay and, for time and
    /// token, plays the named animation.
    /// </summary>
    void SetState(eState state)
    {
        m_CurrentState = state;

        switch(state)
        {
            case eState.STATE_SHOW_SCORE:
                {
                    m_fDelayTimer = 0.2f;
                    break;
                }
            case eState.STATE_SHOW_TIME:
                {
                    m_fDelayTimer = 0.3f;
                    m_Anims.Play("Results_Show_Time");
                    break;
                }
            case eState.STATE_SHOW_TOKEN:
                {
                    // Without a gold bonus, the token step is skipped by recursing into the
                    // tap-to-continue entry, so the state ends as that one within this call.
                    if(cMasterManager.GetInstance().m_ShootingManager.m_LastTimeBonus == cTimeManager.eTimeType.TIME_GOLD)
                    {
                        m_fDelayTimer = 0.3f;
                        m_Anims.Play("Results_Show_Token");
                    }
                    else
                    {
                        SetState(eState.STATE_SHOW_TAP_TO_CONTINUE);
                    }
                    break;
                }
            case eState.STATE_SHOW_TAP_TO_CONTINUE:
                {
                    m_fDelayTimer = 0.1f;
                    // The prompt appears 0.1 seconds before idle, so it shows slightly before
                    // CanSkip turns true.
                    m_TapToContinueHolder.SetActive(true);
                    break;
                }
            case eState.STATE_IDLE:
                {
                    break;
                }
        }
    }

    /// <summary>
    /// True only once the sequence has finished or the component has been disabled.
    /// </summary>
    public bool CanSkip()
    {
        return (m_CurrentState == eState.STATE_IDLE);
    }

    private void Update()
    {
        switch (m_CurrentState)
        {
            case eState.STATE_SHOW_SCORE:
                {
                    if(m_fDelayTimer > 0.0f)
                    {
                        m_fDelayTimer -= Time.deltaTime;
                        // The timer is zeroed before SetState, which then sets the next state's
                        // own delay.
                        if(m_fDelayTimer <= 0.0f)
                        {
                            m_fDelayTimer = 0.0f;
                            SetState(eState.STATE_SHOW_TIME);
                        }
                    }
                    break;
                }
            case eState.STATE_SHOW_TIME:
                {
                    if (m_fDelayTimer > 0.0f)
                    {
                        m_fDelayTimer -= Time.deltaTime;
                        if (m_fDelayTimer <= 0.0f)
                        {
                            m_fDelayTimer = 0.0f;
                            SetState(eState.STATE_SHOW_TOKEN);
                        }
                    }
                    break;
                }
            case eState.STATE_SHOW_TOKEN:
                {
                    if (m_fDelayTimer > 0.0f)
                    {
                        m_fDelayTimer -= Time.deltaTime;
                        if (m_fDelayTimer <= 0.0f)
                        {
                            m_fDelayTimer = 0.0f;
                            SetState(eState.STATE_SHOW_TAP_TO_CONTINUE);
                        }
                    }
                    break;
                }
            case eState.STATE_SHOW_TAP_TO_CONTINUE:
                {
                    if (m_fDelayTimer > 0.0f)
                    {
                        m_fDelayTimer -= Time.deltaTime;
                        if (m_fDelayTimer <= 0.0f)
                        {
                            m_fDelayTimer = 0.0f;
                            SetState(eState.STATE_IDLE);
                        }
                    }
                    break;
                }
            case eState.STATE_IDLE: break;
        }

    }
}
