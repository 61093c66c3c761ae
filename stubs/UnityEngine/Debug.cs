// Stand-in for the game engine (UnityEngine): the console log, printed to standard output, and the build type.
using System;

namespace UnityEngine
{
	/// <summary>Log messages go to stdout as "[log] ...", "[warning] ...", "[error] ...".</summary>
	public static class Debug
	{
		/// <summary>The host runs the game as a release (store) build.</summary>
		public static bool isDebugBuild => false;

		public static void Log(object message) => Write("log", message);
		public static void Log(object message, Object context) => Write("log", message);
		public static void LogWarning(object message) => Write("warning", message);
		public static void LogWarning(object message, Object context) => Write("warning", message);
		public static void LogError(object message) => Write("error", message);
		public static void LogError(object message, Object context) => Write("error", message);

		static void Write(string level, object message) => Console.Out.WriteLine("[" + level + "] " + (message ?? "Null"));
	}
}
