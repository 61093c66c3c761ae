using UnityEngine;

namespace ElneRex.UI
{
	// This is to disable UI elements or objs that we dont want to see in the game on a specific device or platform
    public class cDisableOnDevice : MonoBehaviour {
        public bool m_DisableOnAndroid;
        public bool m_DisableOniOS;
        public bool m_DisableOnStoreBuild;

		public cDisableOnDevice()
		{
		}

        /// <summary>
        /// Runs once on wake; a disabled object does not come back on by itself when a flag is
        /// cleared later.
        /// </summary>
        void Awake() {
            if(m_DisableOnAndroid && Application.platform == RuntimePlatform.Android) this.gameObject.SetActive(false);
            if(m_DisableOniOS && Application.platform == RuntimePlatform.IPhonePlayer) this.gameObject.SetActive(false);
            if(m_DisableOnStoreBuild && !Debug.isDebugBuild) this.gameObject.SetActive(false);
        }
    }
}
