using UnityEngine;

/// <summary>
/// Set numbers onto the back of the player character
/// </summary>
public class cCharacterNumbers : MonoBehaviour {

    //------------------------------------------------------------------------

    public Transform m_BackNumberMarker;                    //!< Marker positioned near the players neck. Where the number needs to go.
    public GameObject m_PlayerNumberTemplate;               //!< Template number (based off existing and correct player number

    private Renderer m_PlayerBackNumberInstance;            //!< My reusable instance of a player number

    private cObstacleNumbersManager m_ObstacleNumberManager;    //!< Mouthful! Easier just to keep a copy of the number manager every to save finding it


    //------------------------------------------------------------------------

    public void SetupMainCharacter(bool bCharacterSelect=false)
    {
    }

    //------------------------------------------------------------------------

    /// <summary>
    /// Like a lucky dip, choose a random card to use for the player (only use numbers that are the same colour as the obstacle)
    /// </summary>
    /// <param name="NumberColour">Number colour we need</param>
    public void ChooseRandomNumber(Color NumberColour)
    {
        //A little housekeeping first
        GiveNumberBack();

        //Get a new number from the number manager and then attach to the player
        m_PlayerBackNumberInstance = GetObstacleNumbersManager().GetRandomNumber(NumberColour);
        m_PlayerBackNumberInstance.transform.SetParent( m_BackNumberMarker );
        // Zero offset puts the number exactly on the marker near the neck.
        m_PlayerBackNumberInstance.transform.localPosition = new Vector3();
        // Turns the number to face outward from the player's back; the angles are chosen for the
        // marker's orientation.
        m_PlayerBackNumberInstance.transform.localEulerAngles = new Vector3(270, 180, 180);
        // Resets scale to the marker's, since the pooled number may have kept another scale.
        m_PlayerBackNumberInstance.transform.localScale = new Vector3(1, 1, 1);
    }

    //------------------------------------------------------------------------

    private cObstacleNumbersManager GetObstacleNumbersManager()
    {
        // The manager is looked up once from the master manager and cached for later calls.
        if (m_ObstacleNumberManager == null)
        {
            m_ObstacleNumberManager = cMasterManager.GetInstance().m_ObstacleNumbersManager;
        }

        return m_ObstacleNumberManager;
    }

    //------------------------------------------------------------------------

    public void GiveNumberBack()
    {
        //If there is a current back number then return it to the pool
        if(m_PlayerBackNumberInstance)
        {
            // The number is only handed back if a manager exists, but the reference is always
            // dropped so a number is never returned twice.
            cObstacleNumbersManager tNumberManager = GetObstacleNumbersManager();
            if (tNumberManager)
            {
                GetObstacleNumbersManager().GiveNumberBack(m_PlayerBackNumberInstance);
            }
            m_PlayerBackNumberInstance = null;
        }
    }

    //------------------------------------------------------------------------

    //------------------------------------------------------------------------
}
