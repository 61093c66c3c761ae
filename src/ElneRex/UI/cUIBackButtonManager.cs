using System.Collections.Generic;
using UnityEngine;

namespace ElneRex.UI
{
	/// <summary>A stack of back-key listeners: each frame the device's back key goes to the newest.</summary>
	public class cUIBackButtonManager : MonoBehaviour
	{
		private static cUIBackButtonManager m_Instance;

		private readonly List<IUIBackButtonListener> m_Listeners = new List<IUIBackButtonListener>();

		void Awake()
		{
			m_Instance = this;
		}

		void Update()
		{
			if (Input.GetKeyDown(KeyCode.Escape) && m_Listeners.Count > 0)
			{
				m_Listeners[m_Listeners.Count - 1].BackButtonPressed();
			}
		}

		public static cUIBackButtonManager GetInstance()
		{
			return m_Instance;
		}

		/// <summary>The listener becomes the newest (moved to the top if it was registered before).</summary>
		public void RegisterBackButton(IUIBackButtonListener listener)
		{
			m_Listeners.Remove(listener);
			m_Listeners.Add(listener);
		}

		public void DeRegisterBackButton(IUIBackButtonListener listener)
		{
			m_Listeners.Remove(listener);
		}
	}
}
