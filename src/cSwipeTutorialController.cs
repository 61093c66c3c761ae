/*
 * Runs a two-step swipe tutorial. Each enable shows the arrow and finger animation for the current
 * step, and each disable advances the step until DONE. Update fades the finger by evaluating the
 * alpha curve at the animation's normalized time. Awake registers the controller with the master
 * manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class cSwipeTutorialController : MonoBehaviour
{
    public enum eState
    {
        SWIPE_RIGHT,
        SWIPE_LEFT,
        DONE
    }

    public eState m_State;
    public Image m_ArrowLeft;
    public Image m_ArrowRight;
    public Image m_FingerImage;

    public Animation m_FingerAnimation;
    public AnimationCurve m_FingerAlphaCurve;

    private void Awake()
    {
        cMasterManager.GetInstance().m_SwipeTutorialController = this;
    }

    private void OnEnable()
    {
        // In DONE neither branch runs, so the arrows keep their last state.
        if(m_State == eState.SWIPE_LEFT)
        {
            m_ArrowLeft.gameObject.SetActive(true);
            m_ArrowRight.gameObject.SetActive(false);
            m_FingerAnimation.Play("Tutorial_Swipe_Left");
        }
        else if(m_State == eState.SWIPE_RIGHT)
        {
            m_ArrowLeft.gameObject.SetActive(false);
            m_ArrowRight.gameObject.SetActive(true);
            m_FingerAnimation.Play("Tutorial_Swipe_Right");
        }
    }

    void OnDisable()
    {
        if(m_State != eState.DONE)
        {
            // The enum order is SWIPE_RIGHT, SWIPE_LEFT, DONE, so each disable moves one step
            // along it.
            ++m_State;
        }
    }

    private void Update()
    {
        Color col = m_FingerImage.color;
        if (m_State == eState.SWIPE_LEFT)
        {
            col.a = m_FingerAlphaCurve.Evaluate(m_FingerAnimation["Tutorial_Swipe_Left"].normalizedTime);
        }
        else if (m_State == eState.SWIPE_RIGHT)
        {
            col.a = m_FingerAlphaCurve.Evaluate(m_FingerAnimation["Tutorial_Swipe_Right"].normalizedTime);
        }
        // In DONE the alpha is untouched and the color is written back unchanged.
        m_FingerImage.color = col;
    }
}
