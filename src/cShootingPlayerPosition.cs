/*
 * Maps a shooting direction to one of two editor-set transforms and returns its world position.
 * Awake sets the random transforms to the fixed ones, so both values of randomPlacement give the
 * same transforms.
 */
using UnityEngine;

public class cShootingPlayerPosition : MonoBehaviour {

    public Transform m_LeftPos;
    public Transform m_RightPos;

    private Transform m_LeftRandomPos;
    private Transform m_RightRandomPos;

	// Use this for initialization
	private void Awake () {
        // Until Awake runs these fields are null, so a random-placement lookup before then has no
        // transform.
        m_LeftRandomPos = m_LeftPos;
        m_RightRandomPos = m_RightPos;
	}
    
    public Vector3 GetPosition(cShootingManager.eShootingDirection direction, bool randomPlacement = false)
    {
        switch (direction)
        {
            case cShootingManager.eShootingDirection.LEFT:
                return GetLeftPos(randomPlacement).position;
            case cShootingManager.eShootingDirection.RIGHT:
                return GetRightPos(randomPlacement).position;
            default:
                // Any direction other than LEFT or RIGHT gives the world origin.
                return Vector3.zero;
        }
    }

    public Transform GetLeftPos(bool randomPlacement)
    {
        if(randomPlacement)
        {
            return m_LeftRandomPos;
        }
        return m_LeftPos;
    }

    public Transform GetRightPos(bool randomPlacement)
    {
        if (randomPlacement)
        {
            return m_RightRandomPos;
        }
        return m_RightPos;
    }
}
