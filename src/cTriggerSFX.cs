/*
 * Plays one sound chosen by index from a configured list, ignoring indexes outside the list.
 */
using UnityEngine;

public class cTriggerSFX : MonoBehaviour {
    public cAudioManager.eSound[] m_SFXList;

    public void TriggerSoundFX(int index)
    {
        if (index >= 0 && index < m_SFXList.Length)
        {
            cAudioManager.GetInstance().TryPlaySound(m_SFXList[index]);
        }
    }
}
