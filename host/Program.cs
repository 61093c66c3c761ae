using System;

namespace Host
{
	/// <summary>
	/// The start: boots the game (GAME_DATA_DIR, GAME_REMOTE_DATA_URL and GAME_SEED as the README's
	/// settings say), then carries out the commands read from standard input, one a line, to its
	/// end (or until the game quits), and exits 0.
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			Game.Boot();
			string line;
			while (!Game.HasQuit && (line = Console.In.ReadLine()) != null)
			{
				Game.Run(line);
			}
			// The end of the input ends the session as quitting does.
			Game.Quit();
			Console.Out.Flush();
			return 0;
		}
	}
}
