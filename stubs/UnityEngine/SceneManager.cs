// Stand-in for the game engine (UnityEngine.SceneManagement): loading scenes built by the host.
namespace UnityEngine.SceneManagement
{
	/// <summary>
	/// Loads a scene registered with EnginePlayer.RegisterScene: every root object not marked
	/// DontDestroyOnLoad is destroyed, then the builder runs. LoadScene called during a frame
	/// completes at the end of that frame (at once outside the frame loop); LoadSceneAsync completes
	/// at the end of the next frame.
	/// </summary>
	public static class SceneManager
	{
		static string s_Requested;
		static AsyncOperation s_Operation;
		static int s_RequestFrame;

		public static void LoadScene(string sceneName)
		{
			if (Request(sceneName, null) && !EnginePlayer.s_InStep)
			{
				LoadRequested();
			}
		}

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			var operation = new AsyncOperation();
			return Request(sceneName, operation) ? operation : null;
		}

		static bool Request(string sceneName, AsyncOperation operation)
		{
			if (!EnginePlayer.HasScene(sceneName))
			{
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
				return false;
			}
			s_Requested = sceneName;
			s_Operation = operation;
			s_RequestFrame = EnginePlayer.s_Frame;
			return true;
		}

		internal static void LoadRequested()
		{
			if (s_Requested == null || (s_Operation != null && EnginePlayer.s_Frame <= s_RequestFrame))
			{
				return;
			}
			string sceneName = s_Requested;
			AsyncOperation operation = s_Operation;
			ClearRequest();
			EnginePlayer.LoadScene(sceneName);
			if (operation != null)
			{
				operation.isDone = true;
			}
		}

		internal static void ClearRequest()
		{
			s_Requested = null;
			s_Operation = null;
		}
	}
}
