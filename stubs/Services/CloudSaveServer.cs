// Stand-in for the cloud-save server.
using System;
using System.Collections.Generic;

namespace Services
{
	/// <summary>Records and prints each upload and keeps it; the latest upload is what the server holds.</summary>
	public static class CloudSaveServer
	{
		static readonly List<string> s_Uploads = new List<string>();

		public static IReadOnlyList<string> Uploads => s_Uploads;

		public static string Latest => s_Uploads.Count > 0 ? s_Uploads[s_Uploads.Count - 1] : null;

		public static void Upload(string data)
		{
			s_Uploads.Add(data);
			Console.Out.WriteLine("[cloud-save] upload stored (" + data.Length + " chars)");
		}

		public static void Reset() => s_Uploads.Clear();
	}
}
