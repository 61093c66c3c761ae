/*
 * Forwards the end of the locker shuffle animation to the locker manager, if one is assigned.
 */
using UnityEngine;

public class cShuffleEndedAnimTrigger : MonoBehaviour {
    public cLockerManager m_LockerManager;

    public void LockerShuffleAnimEnded() {
        if (m_LockerManager != null) {
            m_LockerManager.ShuffleAnimEnded();
        }
    }
}
