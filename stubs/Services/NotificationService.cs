// Stand-in for the device's local notifications.
using System;
using System.Collections.Generic;

namespace Services
{
	/// <summary>Records and prints each request; permission is granted when asked; scheduled notifications are listed.</summary>
	public static class NotificationService
	{
		public struct Notification
		{
			public string Title;
			public string Body;
			public int SecondsFromNow;
		}

		static readonly List<Notification> s_Scheduled = new List<Notification>();

		public static bool PermissionGranted { get; private set; }

		public static IReadOnlyList<Notification> Scheduled => s_Scheduled;

		public static void RequestPermission()
		{
			PermissionGranted = true;
			Console.Out.WriteLine("[notification] permission asked: granted");
		}

		public static void Schedule(string title, string body, int secondsFromNow)
		{
			s_Scheduled.Add(new Notification { Title = title, Body = body, SecondsFromNow = secondsFromNow });
			Console.Out.WriteLine("[notification] scheduled in " + secondsFromNow + " s: " + title + ": " + body);
		}

		public static void CancelAll()
		{
			s_Scheduled.Clear();
			Console.Out.WriteLine("[notification] all cancelled");
		}

		/// <summary>Forgets the permission and the list (a test starts afresh).</summary>
		public static void Reset()
		{
			PermissionGranted = false;
			s_Scheduled.Clear();
		}
	}
}
