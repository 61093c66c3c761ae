/*
 * Each time it is enabled, this object turns itself on or off to match the tweakable flag that
 * remoteType selects.
 */
using UnityEngine;

namespace ElneRex
{
	public class cDisableRemote : MonoBehaviour
	{
		public enum RemoteType
		{
			ShowFFButton = 0,
		}

		public RemoteType remoteType = RemoteType.ShowFFButton;

		void OnEnable()
		{
			switch (remoteType)
			{
				case RemoteType.ShowFFButton:
					gameObject.SetActive(cMasterManager.GetInstance().m_TweakablesManager.m_ShowFFButton);
					break;
			}
		}

	}
}
