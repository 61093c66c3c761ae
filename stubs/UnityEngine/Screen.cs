// Stand-in for the game engine (UnityEngine): the phone's screen, quality levels and platform ids.
namespace UnityEngine
{
	/// <summary>Platforms the engine reports; the stand-in runs as Android.</summary>
	public enum RuntimePlatform
	{
		IPhonePlayer = 8,
		Android = 11,
	}

	/// <summary>The display (fixed, 1080 x 1920 portrait unless the host says otherwise) and the rendering resolution.</summary>
	public static class Screen
	{
		public const int DefaultWidth = 1080;
		public const int DefaultHeight = 1920;

		static Resolution s_Current = new Resolution { width = DefaultWidth, height = DefaultHeight };

		/// <summary>The device's physical display size in pixels (what the decor view reports).</summary>
		public static int displayWidth { get; private set; } = DefaultWidth;
		public static int displayHeight { get; private set; } = DefaultHeight;

		public static int width => s_Current.width;
		public static int height => s_Current.height;
		public static Resolution currentResolution => s_Current;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			s_Current.width = width;
			s_Current.height = height;
		}

		/// <summary>Host: the device's display; also resets the rendering resolution to it.</summary>
		public static void SetDisplay(int width, int height)
		{
			displayWidth = width;
			displayHeight = height;
			SetResolution(width, height, true);
		}
	}

	/// <summary>Quality levels: nothing is rendered, so the level the game picks changes nothing.</summary>
	public static class QualitySettings
	{
		public static void SetQualityLevel(int index, bool applyExpensiveChanges)
		{
			// Nothing is drawn here, so a quality level has nothing to change; the game keeps its choice itself.
		}
	}
}
