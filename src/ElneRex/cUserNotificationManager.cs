using Services;
using UnityEngine;

namespace ElneRex
{
	/// <summary>
	/// Local notifications through the device: asks for permission at start, schedules what the
	/// game asks for, and cancels the pending ones when the player comes back.
	/// </summary>
	public class cUserNotificationManager : MonoBehaviour
	{
		private static cUserNotificationManager m_Instance;

		#region Event Methods
		void Awake()
		{
			m_Instance = this;
		}

		void Start()
		{
			NotificationService.RequestPermission();
		}

		void OnApplicationPause(bool paused)
		{
			if (!paused)
			{
				NotificationService.CancelAll();
			}
		}
		#endregion

		public static cUserNotificationManager GetInstance()
		{
			return m_Instance;
		}

		public bool CanScheduleNotifications()
		{
			return NotificationService.PermissionGranted;
		}

		public void ScheduleNotification(string title, string body, int secondsFromNow)
		{
			NotificationService.Schedule(title, body, secondsFromNow);
		}
	}
}
