/*
 * Holds editor-set animation names for one shooting spot and picks the camera animation for a
 * given shooting direction.
 */
using UnityEngine;

[System.Serializable]
public class cShootingPosition : MonoBehaviour
{
    public enum eAvailableFrom
    {
        LEFT,
        RIGHT
    }

    public bool m_IsEnemy;
    public eAvailableFrom m_AvailableFrom;

    public string m_Anim;
    public string m_AltAnim;

    public string m_HoopAnim;
    public string m_HoopAltAnim;

    public string m_AnimLeftCam;
    public string m_AnimRightCam;

    public string m_AltAnimLeftCam;
    public string m_AltAnimRightCam;

    /// <summary>
    /// alt selects the alternate left and right names, and a direction other than LEFT or RIGHT
    /// returns an empty string.
    /// </summary>
    public string GetCamAnim(cShootingManager.eShootingDirection direction, bool alt)
    {
        switch (direction)
        {
            case cShootingManager.eShootingDirection.LEFT:
                return (alt ? m_AltAnimLeftCam : m_AnimLeftCam);
            case cShootingManager.eShootingDirection.RIGHT:
                return (alt ? m_AltAnimRightCam : m_AnimRightCam);
            default:
                return string.Empty;
        }
    }
}
