// Stand-in for the device's native alert dialog.
using System;
using System.Collections.Generic;

namespace Services
{
	/// <summary>Records and prints each alert the game shows (title, message, button).</summary>
	public static class NativeDialog
	{
		static readonly List<string[]> s_Shown = new List<string[]>();

		/// <summary>Each entry is { title, message, button }.</summary>
		public static IReadOnlyList<string[]> Shown => s_Shown;

		public static void Show(string title, string message, string button)
		{
			s_Shown.Add(new[] { title, message, button });
			Console.Out.WriteLine("[dialog] " + title + ": " + message + " [" + button + "]");
		}

		public static void Reset() => s_Shown.Clear();
	}
}
