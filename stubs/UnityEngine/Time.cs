// Stand-in for the game engine (UnityEngine): game time, advanced by the host's frame loop.
namespace UnityEngine
{
	/// <summary>Fixed frame time (EnginePlayer.FrameTime); time advances one frame per EnginePlayer.Step.</summary>
	public static class Time
	{
		public static float deltaTime => EnginePlayer.FrameTime;
		public static float time => (float)(EnginePlayer.s_Frame * (double)EnginePlayer.FrameTime);
	}
}
