/*
 * Forwards a completion call to the linked free gift screen, and does nothing when none is
 * assigned.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class cGiftAnimationTrigger : MonoBehaviour
{
	public cFreeGiftScreen							m_FreeGiftScreen;


    public void AnimationComplete()
    {
		if ( m_FreeGiftScreen != null )
		{
			m_FreeGiftScreen.AnimationCompleted();
		}
    }
}
