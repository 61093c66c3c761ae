/*
 * Starts a purchase restore from a button and blocks further starts until the store manager raises
 * its end-of-restore event.
 */
using UnityEngine;

namespace ElneRex.Store
{
	public class cRestorePurchases: MonoBehaviour {

		public bool m_IsRestoring = false;
	
		void Awake() {
			// Subscribed from Awake to OnDestroy, so the flag is cleared even if the object is
			// inactive when the restore ends.
			cFatStoreManager.OnEndMarketRestore += FinishedRestoring;
		}

		void OnDestroy() {
			cFatStoreManager.OnEndMarketRestore -= FinishedRestoring;
		}
	
		public void StartResorePurchases() {
			if (cFatStoreManager.GetInstance () != null && m_IsRestoring == false) {
				cAudioManager.GetInstance().TryPlaySound(cAudioManager.eSound.BUTTON_PRESS);
				cMasterManager.GetInstance().m_InputManager.ResetInput();
				m_IsRestoring = true;
				cFatStoreManager.GetInstance ().RestorePurchases ();
			}
		}
	
		public void FinishedRestoring() {
			m_IsRestoring = false;
		}

	}
}
