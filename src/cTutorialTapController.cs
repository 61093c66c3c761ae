using UnityEngine;

public class cTutorialTapController : MonoBehaviour {

    public Transform m_LeftPos;
    public Transform m_RightPos;
    public Transform m_Background;
    public Transform m_Finger;

    void OnEnable()
    {
        WorkOutDirection();
    }

    public void WorkOutDirection()
    {
        cPathManager.ePathDirection dir = cMasterManager.GetInstance().m_PathManager.GetStepDirection();

        // Position the background image
        m_Background.localPosition = dir == cPathManager.ePathDirection.LEFT ? m_RightPos.localPosition : m_LeftPos.localPosition;

        // Move the finger to the correct side
        Vector3 tempPos = m_Finger.localPosition;
        // The finger goes right only when the direction is RIGHT, otherwise left; only its x is
        // changed so its height and depth stay.
        tempPos.x = dir == cPathManager.ePathDirection.RIGHT ? m_RightPos.localPosition.x : m_LeftPos.localPosition.x;
        m_Finger.localPosition = tempPos;
    }
}
