/*
 * Each time it is enabled, writes the FatApp bundle version and P4 version, joined by " - ", into
 * a TextMeshPro label, taking the label from its own GameObject when none is assigned.
 */
using UnityEngine;
using TMPro;
using System.Text;

namespace ElneRex.UI
{
	public class cGetVersionForCredits : MonoBehaviour 
	{
		public TextMeshProUGUI m_CreditsText;

		public cGetVersionForCredits()
		{
		}

		void OnEnable() 
		{
			if ( m_CreditsText == null )
				m_CreditsText = GetComponent<TextMeshProUGUI>();

			if ( m_CreditsText != null )
			{
				StringBuilder sb = new StringBuilder();
				sb.Append( FatApp.GetInstance().GetBundleVersion());
				sb.Append( " - " );
				sb.Append( FatApp.GetInstance().GetP4Version());

				m_CreditsText.text = sb.ToString();
			}
		}
	}
}
