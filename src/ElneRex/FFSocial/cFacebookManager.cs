using System;
using UnityEngine;

namespace ElneRex.FFSocial
{
	/// <summary>Facebook: what this platform's invite dialog allows, and the data-conflict event.</summary>
	public class cFacebookManager : MonoBehaviour
	{
		/// <summary>Raised when the player keeps the Facebook account's data after a save conflict.</summary>
		public static Action OnFBConflictContinue;

		private static cFacebookManager m_Instance;

		[Tooltip("Whether this platform's invite dialog works for a player not signed in to Facebook.")]
		public bool m_CanInviteWithoutLogin;

		void Awake()
		{
			m_Instance = this;
		}

		public static cFacebookManager GetInstance()
		{
			return m_Instance;
		}

		public bool CanInviteFriendsWithoutBeingLoggedIn()
		{
			return m_CanInviteWithoutLogin;
		}
	}
}
