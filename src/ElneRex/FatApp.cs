using Services;
using UnityEngine;

namespace ElneRex
{
	/// <summary>
	/// App singleton: the version numbers, the native alert dialog, the rate page, the game's own
	/// key, and at start the device's safe-area insets handed to cUIManager.
	/// </summary>
	public class FatApp : MonoBehaviour
	{
		public enum eNativeMessageType
		{
			NATIVE_MESSAGE_STANDARD,
		}

		/// <summary>AES-256 key of the remote-asset manifests (StreamEncryption), base64.</summary>
		private const string m_UniqueGameID = "5kP7XY6q4j5rUPJ0UNtunrxwpzvO5TQysH+z7Wj6fPs=";

		private static FatApp m_Instance;

		[Tooltip("Build number, shown in the credits; rate-me treats a new one as an app update.")]
		public int m_P4Version = 1;

		[Tooltip("Store page opened when the player agrees to rate the game.")]
		public string RATE_APP_URL = string.Empty;

		#region Event Methods
		void Awake()
		{
			m_Instance = this;
		}

		/// <summary>The display cutout's safe insets in pixels; none before Android 9 or without a cutout.</summary>
		void Start()
		{
			int top = 0, bottom = 0, left = 0, right = 0;
			AndroidJavaObject decorView = FatApp_AndroidJava.GetCurrentActivity().Call<AndroidJavaObject>("getWindow").Call<AndroidJavaObject>("getDecorView");
			try
			{
				AndroidJavaObject cutout = decorView.Call<AndroidJavaObject>("getRootWindowInsets").Call<AndroidJavaObject>("getDisplayCutout");
				if (cutout != null)
				{
					top = cutout.Call<int>("getSafeInsetTop");
					bottom = cutout.Call<int>("getSafeInsetBottom");
					left = cutout.Call<int>("getSafeInsetLeft");
					right = cutout.Call<int>("getSafeInsetRight");
				}
			}
			catch (AndroidJavaException)
			{
				// The cutout API is missing before Android 9: nothing is cut out there.
			}
			cUIManager.SetSafeAreas(top, bottom, left, right);
		}
		#endregion

		public static FatApp GetInstance()
		{
			return m_Instance;
		}

		public static string GetUniqueGameID()
		{
			return m_UniqueGameID;
		}

		public string GetBundleVersion()
		{
			return Application.version;
		}

		public int GetP4Version()
		{
			return m_P4Version;
		}

		/// <summary>ReplayKit is the iOS screen recorder; this Android build has none.</summary>
		public bool IsReplayKitAvailable()
		{
			return false;
		}

		public void ShowNativeAlert(eNativeMessageType type, string title, string message, string button)
		{
			NativeDialog.Show(title, message, button);
		}
	}
}
