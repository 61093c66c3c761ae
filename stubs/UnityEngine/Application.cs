// Stand-in for the game engine (UnityEngine): the application's platform, folders, version and quitting.
using System;
using System.IO;

namespace UnityEngine
{
	/// <summary>The running application: an Android player whose data folders come from the settings.</summary>
	public static class Application
	{
		static string s_RepoRoot;

		public static RuntimePlatform platform => RuntimePlatform.Android;

		/// <summary>Set by the host.</summary>
		public static string version { get; set; } = "1.0";

		public static int targetFrameRate { get; set; } = -1;

		/// <summary>GAME_DATA_DIR, or .gamedata/ at the repository root; created if missing.</summary>
		public static string persistentDataPath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(dir))
				{
					dir = Path.Combine(RepoRoot, ".gamedata");
				}
				dir = Path.GetFullPath(dir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		/// <summary>The StreamingAssets folder next to the running program, else the repository's.</summary>
		public static string streamingAssetsPath
		{
			get
			{
				string nextToProgram = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
				return Directory.Exists(nextToProgram) ? nextToProgram : Path.Combine(RepoRoot, "StreamingAssets");
			}
		}

		public static void OpenURL(string url) => Console.Out.WriteLine("[app] open url " + url);

		public static void Quit()
		{
			Console.Out.WriteLine("[app] quit");
			EnginePlayer.QuitRequested = true;
		}

		/// <summary>GAME_REMOTE_DATA_URL, or the file:// URL of the repository's stubs/remote-data/; it ends in '/'.</summary>
		public static string RemoteDataUrl
		{
			get
			{
				string url = Environment.GetEnvironmentVariable("GAME_REMOTE_DATA_URL");
				if (string.IsNullOrEmpty(url))
				{
					url = new Uri(Path.Combine(RepoRoot, "stubs", "remote-data")).AbsoluteUri;
				}
				return url.EndsWith("/") ? url : url + "/";
			}
		}

		/// <summary>The folder holding Game.csproj, found upwards from the current folder or the program's; else the current folder.</summary>
		public static string RepoRoot => s_RepoRoot ??= FindRepoRoot(Directory.GetCurrentDirectory()) ?? FindRepoRoot(AppContext.BaseDirectory) ?? Directory.GetCurrentDirectory();

		static string FindRepoRoot(string start)
		{
			for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
			{
				if (File.Exists(Path.Combine(d.FullName, "Game.csproj")))
				{
					return d.FullName;
				}
			}
			return null;
		}
	}
}
