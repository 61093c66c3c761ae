/*
 * Runs a timing bar for shooting. An arrow sweeps sinusoidally across the red bar, and stopping it
 * grades the shot by its distance from the centre: gold within the gold percentage, green within
 * the green percentage, red beyond. Bar widths and arrow speed come from the current shooting
 * difficulty each time Init runs, which is on enable and in Show. A gold stop outside the shooting
 * tutorial flies a token to the next key icon once the gold animation ends, then grants keys. In
 * tutorial mode the arrow stops itself at the centre after crossing it three times.
 */
using UnityEngine;
using UnityEngine.UI;

public class cShootingBar : MonoBehaviour
{
    public enum eBarStates
    {
        BAR_RED,
        BAR_GREEN,
        BAR_GOLD,
        BAR_NONE
    }


    public RectTransform m_RedBar;
    public RectTransform m_GreenBar;
    public RectTransform m_GoldBar;
    public RectTransform m_Arrow;
    public Transform m_Token;
    public cKeyDisplay m_KeyDisplay;

    /// <summary>
    /// The arrow ranges over plus or minus half of this width, and the other bars are sized as
    /// percentages of it.
    /// </summary>
    private float m_fTotalBarSize = 0.0f;
    private float m_fArrowTimer = 0.0f;

    /// How much of the total size does the greens left take up.
    private float m_fGreenBarPercentage = 30;
    /// <summary>
    /// StopArrow measures both percentages against the half width from the centre, while Init
    /// applies them as a share of the full width.
    /// </summary>
    private float m_fGoldBarPercentage = 10;
    /// <summary>
    /// Rate at which the sine phase advances. A full back-and-forth takes 2 divided by this in
    /// seconds, so 0.4 seconds at 5.
    /// </summary>
    private float m_fArrowSpeed = 5.0f;

    private bool m_bArrowIsMoving = true;
    private bool m_bAddToken = false;
    private bool m_bTutorialMode = false;
    /// <summary>
    /// Counts centre crossings in tutorial mode. The direction flag alternates so that each
    /// crossing is counted once.
    /// </summary>
    private int m_iTutorialPassedMiddleCount = 0;
    private float m_fTutorialPreviousArrowX = 0.0f;
    private bool m_bTutorialDirectionCheck = false;

    private Vector3             m_TokenDestination = Vector3.zero;
    private Vector3             m_TokenVelocity = Vector3.zero;
    /// <summary>
    /// Ensures the token's approach sound plays once per token.
    /// </summary>
    private bool                m_bTokenSound = false;

    public Animation m_Animation = null;
    public Animation m_GoldAnimation = null;

	void Awake ()
    {
        // Read once here, so Init always sizes the bars from the original red width.
        m_fTotalBarSize = m_RedBar.sizeDelta.x;
    }

    private void OnEnable()
    {
        Init();
    }

    private void Init()
    {
        cShootingDifficulty thisDifficulty = cMasterManager.GetInstance().m_DifficultyManager.GetShootingDifficulty();
        m_fGreenBarPercentage = thisDifficulty.m_GreenPercentage;
        m_fGoldBarPercentage = thisDifficulty.m_GoldPercentage;
        m_fArrowSpeed = thisDifficulty.m_ArrowSpeed;


        //Green bar is the middle.
        m_GreenBar.sizeDelta = new Vector2((m_fTotalBarSize / 100.0f) * m_fGreenBarPercentage, m_GreenBar.sizeDelta.y);
        m_GoldBar.sizeDelta = new Vector2((m_fTotalBarSize / 100.0f) * m_fGoldBarPercentage, m_GoldBar.sizeDelta.y);

        /// Reset arrow position.
        Vector3 arrowPosition = m_Arrow.localPosition;
        arrowPosition.x = -m_fTotalBarSize / 2.0f;
        m_Arrow.localPosition = arrowPosition;

        m_bArrowIsMoving = false;
        // A phase of -0.5 gives sin(-π/2) = -1, which is the left end and matches the reset
        // position.
        m_fArrowTimer = -0.5f;
    }

    public void Show()
    {
        Init();
        Vector3 arrowPosition = m_Arrow.localPosition;
        float arrowOffset = Mathf.Sin(m_fArrowTimer * Mathf.PI);
        arrowPosition.x = (m_fTotalBarSize / 2.0f) * arrowOffset;
        m_Arrow.localPosition = arrowPosition;

        m_Animation.Play("ShootingBarIntro");

        // Clears any pending token so a new round starts without one flying.
        m_bAddToken = false;
        m_bTokenSound = false;
    }

    public void Hide()
    {
        m_Animation.Play("ShootingBarOutro");
    }

    private void Update()
    {
        if(m_bTutorialMode)
        {
            Vector3 arrowPosition = m_Arrow.localPosition;
            // Crossings are counted only until there are three, after which the arrow is pinned to
            // the centre.
            if (m_iTutorialPassedMiddleCount < 3)
            {

                if (m_bTutorialDirectionCheck)
                {
                    // A left-to-right crossing: the arrow is now right of centre and was
                    // previously at or left of it.
                    if (arrowPosition.x > 0.0f && m_fTutorialPreviousArrowX <= 0.0f)
                    {
                        m_bTutorialDirectionCheck = false;
                        ++m_iTutorialPassedMiddleCount;
                    }
                }
                else
                {
                    if (arrowPosition.x <= 0.0f && m_fTutorialPreviousArrowX > 0.0f)
                    {
                        m_bTutorialDirectionCheck = true;
                        ++m_iTutorialPassedMiddleCount;
                    }
                }

                m_fTutorialPreviousArrowX = arrowPosition.x;
            }
            
            if(m_iTutorialPassedMiddleCount >= 3)
            {
                // Pinning to 0 makes StopArrow grade gold, and clearing m_bAddToken afterwards
                // drops any pending token.
                arrowPosition.x = 0.0f;

                m_Arrow.localPosition = arrowPosition;


                StopArrow();

                cMasterManager.GetInstance().m_TutorialManager.SetShootingState(cTutorialManager.eShootingState.SHOWING);

                m_bTutorialMode = false;
                m_bAddToken = false;
            }
        }

        if(m_bArrowIsMoving)
        {
            Vector3 arrowPosition = m_Arrow.localPosition;
            // Half the bar times sin(phase·π). For example, a phase of 0 puts the arrow at the
            // centre and a phase of 0.5 puts it at the right end.
            float arrowOffset = Mathf.Sin(m_fArrowTimer * Mathf.PI);
            arrowPosition.x = (m_fTotalBarSize / 2.0f) * arrowOffset;
            m_Arrow.localPosition = arrowPosition;

            m_fArrowTimer += Time.deltaTime * m_fArrowSpeed;
        }
        else if(m_bAddToken && !m_GoldAnimation.isPlaying)
        {
            // The per-axis snaps below, within 0.1, make the exact comparison reachable.
            if (m_Token.position != m_TokenDestination)
            {
                Vector3 newPosition = Vector3.SmoothDamp(m_Token.position, m_TokenDestination, ref m_TokenVelocity, 0.15f);
                if (m_bTokenSound == false &&
                     Mathf.Abs(newPosition.y - m_TokenDestination.y) < 0.2f)
                {
                    cAudioManager.GetInstance().TryPlaySound(cAudioManager.eSound.KEYS_TICK_UP);
                    m_bTokenSound = true;
                }

                if (Mathf.Abs(newPosition.x - m_TokenDestination.x) < 0.1f)
                {
                    newPosition.x = m_TokenDestination.x;
                }

                if (Mathf.Abs(newPosition.y - m_TokenDestination.y) < 0.1f)
                {
                    newPosition.y = m_TokenDestination.y;
                }

                if (Mathf.Abs(newPosition.z - m_TokenDestination.z) < 0.1f)
                {
                    newPosition.z = m_TokenDestination.z;
                }

                m_Token.position = newPosition;
            }
            else
            {
                m_bAddToken = false;

                int amountTokens = cMasterManager.GetInstance().m_TweakablesManager.m_TokenRewardGoldBand;
                int amountHad = cMasterManager.GetInstance().m_StoreManager.GetItemBalance("currency_keys");
                // The reward is capped so the balance reaches 3 but no more, with a minimum of 1.
                // For example, a reward of 2 with 2 held gives 1, and with 3 or more held it still
                // gives 1.
                if (amountHad + amountTokens > 3)
                {
                    amountTokens = 3 - amountHad;
                    if (amountTokens <= 0)
                    {
                        amountTokens = 1;
                    }
                }

                m_Token.gameObject.SetActive(false);

                // The capped amount, not the tweakable, is what gets recorded, granted and added
                // to the run stats.
                cMasterManager.GetInstance().m_ShootingManager.m_LastTokenReward = amountTokens;
                cMasterManager.GetInstance().m_StoreManager.GiveItemForFree("currency_keys", amountTokens, "Gold Bar Reward");

                cMasterManager.GetInstance().m_PlayerSave.IncreaseRunStat(cSaveDataComponent_Player.eStats.KEYS_COLLECTED, amountTokens);
            }
        }
    }

    /// <summary>
    /// Restarts the arrow at the left end. The direction flag starts true because the first
    /// crossing goes left to right.
    /// </summary>
    public void StartArrow(bool tutorial)
    {
        m_fArrowTimer = -0.5f;
        m_bArrowIsMoving = true;
        m_bTutorialMode = tutorial;
        m_iTutorialPassedMiddleCount = 0;
        m_bTutorialDirectionCheck = true;
    }

    public eBarStates StopArrow()
    {
        m_bArrowIsMoving = false;
        Vector3 arrowPosition = m_Arrow.localPosition;
        // Distance from the centre as a percentage of half the bar. On a 400-wide bar, x = 30
        // gives 15%, which is gold if the gold percentage is above 15.
        float calcPercentage = (Mathf.Abs(arrowPosition.x) / (m_fTotalBarSize / 2));
        calcPercentage *= 100.0f;



        if(calcPercentage < m_fGoldBarPercentage)
        {
            // While the shooting tutorial is active, no token is spawned, but the result is still
            // gold.
            if (!cMasterManager.GetInstance().m_TutorialManager.IsTutorialActive(cTutorialManager.eTutorialIndex.SHOOTING))
            {
                SpawnAToken();
            }
            return eBarStates.BAR_GOLD;
        }
        else if (calcPercentage < m_fGreenBarPercentage)
        {
            return eBarStates.BAR_GREEN;
        }

        return eBarStates.BAR_RED;
    }

    public void SpawnAToken()
    {
        
        m_GoldAnimation.Play("Gold_TokenAnim");
        m_bAddToken = true;
        // The token targets the first free key icon, clamped to the last icon when all are active.
        int currentVisableTokens = m_KeyDisplay.KeyIconActiveCount();

        if (currentVisableTokens >= m_KeyDisplay.m_KeyIcons.Length)
        {
            currentVisableTokens = m_KeyDisplay.m_KeyIcons.Length - 1;
        }

        m_TokenDestination = m_KeyDisplay.m_KeyIcons[currentVisableTokens].transform.position;
        // The token starts at its local origin.
        m_Token.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
    }

    /// <summary>
    /// Grades a miss by how far past the green zone the arrow stopped, splitting the rest of the
    /// range into thirds. With green at 30, a reading of 50% is 20 past, which is under 70 × 0.33 =
    /// 23.1, so SMALL.
    /// </summary>
    public cMissedShotPositions.eMissAmount GetMissedAmount()
    {
        Vector3 arrowPosition = m_Arrow.localPosition;
        float calcPercentage = (Mathf.Abs(arrowPosition.x) / (m_fTotalBarSize / 2));
        calcPercentage *= 100.0f;

        calcPercentage -= m_fGreenBarPercentage;
        float adjustAmount = (100.0f - m_fGreenBarPercentage);

        if(calcPercentage < adjustAmount * 0.33f)
        {
            return cMissedShotPositions.eMissAmount.SMALL;
        }
        else if(calcPercentage < adjustAmount * 0.66f)
        {
            return cMissedShotPositions.eMissAmount.MEDIUM;
        }

        return cMissedShotPositions.eMissAmount.LARGE;
    }
}
