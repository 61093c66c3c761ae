/*
 * Shows sign-in or sign-out text on a button label to match whether the native social agent
 * reports a logged-in user, refreshing on enable and then every m_RefreshDelay seconds.
 */
using UnityEngine;
using TMPro;

using I2.Loc;

namespace ElneRex.UI
{
	public class cNativeServiceSigninButtonTextToggle : MonoBehaviour 
	{
		public string m_SignInText = "Sign In";
		public string m_SignOutText = "Sign Out";
		public float m_RefreshDelay = 1.0f;
		public TextMeshProUGUI m_Text;
		public bool m_UseTranslation;

		private float m_Timer = 0;

		void Awake() 
		{
			if ( m_Text == null ) 
				m_Text = GetComponent<TextMeshProUGUI>();
		}

		void OnEnable() 
		{
			Refresh();
		}

		void Update()
		{
			m_Timer += Time.deltaTime;
			// At a delay of 1 and 60 fps this refreshes about every 60 frames; a delay of zero or
			// less refreshes every frame.
			if ( m_Timer >= m_RefreshDelay ) 
			{
				m_Timer = 0;
				Refresh();
			}
		}

		void Refresh() 
		{
			if ( m_Text == null ) return;

			// With no agent set the button offers to sign in.
			if ( FFSocial.cNativeSocial.AgentSet && FFSocial.cNativeSocial.Agent.IsLoggedIn() )
			{
				if ( m_UseTranslation == true )
					m_Text.text = LocalizationManager.GetTermTranslation( m_SignOutText );
				else
					m_Text.text = m_SignOutText;

				// An empty translation or field falls back to the built-in English label.
				if ( m_Text.text == string.Empty )
					m_Text.text = "Sign Out";
			}
			else 
			{
				if ( m_UseTranslation == true )
					m_Text.text = LocalizationManager.GetTermTranslation( m_SignInText );
				else
					m_Text.text = m_SignInText;

				if ( m_Text.text == string.Empty )
					m_Text.text = "Sign In";
			}
		}
	}
}
