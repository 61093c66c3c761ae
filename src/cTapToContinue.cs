/*
 * Turns the game manager component back on each time this object is enabled.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class cTapToContinue : MonoBehaviour
{
    private void OnEnable()
    {
        /// Re-enable Game Input.
        cMasterManager.GetInstance().m_GameManager.enabled = true;
    }
}
