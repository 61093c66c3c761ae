/*
 * Registers itself with the master manager on Awake, then in Start keeps the "remote_data" set
 * only if it is a cRemoteAssetData. RefreshABStatus returns false until the command center is
 * ready and that set was found; otherwise it passes the "ab_remote_data" value on as the asset
 * variant suffix.
 */
using UnityEngine;
using GameAnalyticsSDK;

namespace ElneRex.RemoteData
{
    public class cGameAnalyticsHelper : MonoBehaviour
    {
        private cRemoteAssetData m_RemoteAssetData;

        private void Awake()
        {
            cMasterManager.GetInstance().m_GameAnalyticsHelper = this;
        }

        // Use this for initialization
        void Start()
        {
            cRemoteData remoteData = cMasterManager.GetInstance().m_RemoteDataManager.GetRemoteDataSetWithName("remote_data");
            if (remoteData != null)
            {
                if (remoteData is cRemoteAssetData)
                {
                    m_RemoteAssetData = (cRemoteAssetData)remoteData;
                }
            }
        }

        /**
            Uses GameAnalytics.
            Store as string value in GA
        */
        public bool RefreshABStatus()
        {
            if (GameAnalytics.IsCommandCenterReady() && m_RemoteAssetData != null)
            {
				// An empty default clears the suffix, so assets go back to their base entries.
				string strABSuffix = GameAnalytics.GetCommandCenterValueAsString("ab_remote_data", string.Empty);
				m_RemoteAssetData.SetVariantSuffix(strABSuffix);
                return true;
            }
            return false;
        }

    }
}
