/*
 * Hides its GameObject in Awake according to which native social agent, if any, is set. With an
 * agent set, each enabled per-service flag hides the object unless the agent is that service's
 * manager type, and m_DisableWithoutAny has no effect.
 */
using UnityEngine;

using ElneRex.FFSocial;

namespace ElneRex.UI
{
	// This is to allow us to display certain UI elements without a native social manager active
	public class cDisableWithoutNativeSocial : MonoBehaviour 
	{
		public bool m_DisableWithoutAny;
		public bool m_DisableWithoutGameCenter;
		public bool m_DisableWithoutGooglePlay;
		public bool m_DisableWithoutAmazonGames;

		public cDisableWithoutNativeSocial()
		{
		}

		void Awake()
		{
			if ( cNativeSocial.AgentSet == true )
			{
				NativeSocialAgent agent = cNativeSocial.Agent;

				if ( m_DisableWithoutGameCenter == true )
				{
					if ( agent is cGameCenterManager == false )
						gameObject.SetActive( false );
				}

				if ( m_DisableWithoutGooglePlay == true )
				{
					if ( agent is cGoogleServicesManager == false )
						gameObject.SetActive( false );
				}

				if ( m_DisableWithoutAmazonGames == true )
				{
					if ( agent is cGameCircleManager == false )
						gameObject.SetActive( false );
				}
			}
			else
			{
				// Without an agent every flag counts, so any one of them hides the object.
				if ( m_DisableWithoutAny == true || m_DisableWithoutGameCenter == true || m_DisableWithoutGooglePlay == true || m_DisableWithoutAmazonGames == true )
					gameObject.SetActive( false );
			}
		}
	}
}
