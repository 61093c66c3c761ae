/*
 * Builds the objects that outlive scene loads, each on its own root made through Kept, which adds
 * cDontDestroyOnLoad. Their settings are written straight into fields here rather than read from
 * saved scene data. The master manager is built first and held in a local so that the App object
 * made near the end can be stored back on it. The loading screen is built last and is not passed
 * through Kept.
 */
using ElneRex;
using ElneRex.RemoteData;
using ElneRex.SaveData;
using ElneRex.Store;
using ElneRex.Sync;
using ElneRex.UI;
using ElneRex.FFSocial;
using GameAnalyticsSDK;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// The first scene: the objects that outlive scene loads, in the engine's script order
	/// (cMasterManager first), then the loading screen, which loads MainScene itself.
	/// </summary>
	public static class LoadingScene
	{
		public const string Name = "LoadingScene";

		public static void Build()
		{
			// Kept in a local because the FatApp built further down is stored in its m_FatApp
			// field.
			cMasterManager master = Kept("MasterManager").AddComponent<cMasterManager>();

			GameObject save = Kept("SaveData");
			save.AddComponent<cSaveDataManager>();
			save.AddComponent<cSaveDataComponent_Player>();
			save.AddComponent<cSaveDataComponent_Scores>();
			save.AddComponent<cSaveDataComponent_Achievements>();

			cFatStoreManager store = Kept("StoreManager").AddComponent<cFatStoreManager>();
			// The wait popup is a child of the store object and is created inactive (the third
			// argument is false), as the prefab holder in MainScene is.
			store.m_WaitPopup = Kit.Obj("WaitPopup", store.transform, false);

			GameObject remote = Kept("RemoteDataManager");
			remote.AddComponent<cRemoteDataManager>();
			// Two data sets sit under the remote manager: the first names a local file, and the
			// second passes an empty file name.
			DataSet(remote.transform, "remote_data", "remote_data.json");
			DataSet(remote.transform, "tweakables", string.Empty);

			cTweakablesManager tweakables = Kept("TweakablesManager").AddComponent<cTweakablesManager>();
			tweakables.m_NumberOfRunsBeforeFFMessage = 3;
			tweakables.m_ShowFFButton = true;
			tweakables.m_fSwipeMinimumLength = 40f;

			GameObject rateMe = Kept("RateMeManager");
			rateMe.AddComponent<cRateMeManager>();
			rateMe.AddComponent<cRateMeRules_BlockyFootball>();

			GameObject social = Kept("SocialManager");
			social.AddComponent<cSocialPlayerManager>();
			social.AddComponent<cGoogleServicesManager>();
			social.AddComponent<cFacebookManager>();
			social.AddComponent<cFFDatabaseController>();

			Kept("NotificationManager").AddComponent<cUserNotificationManager>();
			Kept("BackButtonManager").AddComponent<cUIBackButtonManager>();

			GameObject analytics = Kept("AnalyticsManager");
			analytics.AddComponent<GameAnalytics>();
			analytics.AddComponent<cAnalyticsManager>();

			cAudioManager audio = Kept("AudioManager").AddComponent<cAudioManager>();
			// Fills every sound slot and names each clip after its eSound value in lower case, so
			// slot i is paired with enum value i; each clip is 0.6 s long.
			for (int i = 0; i < audio.m_SoundClips.Length; i++)
			{
				audio.m_SoundClips[i] = new AudioClip(((cAudioManager.eSound)i).ToString().ToLowerInvariant(), 0.6f);
			}
			// Only the two music slots indexed by MAIN_MUSIC and RESULTS_STING are filled here,
			// with lengths of 95 s and 3 s.
			audio.m_MusicClips[(int)cAudioManager.eMusic.MAIN_MUSIC] = new AudioClip("main_music", 95f);
			audio.m_MusicClips[(int)cAudioManager.eMusic.RESULTS_STING] = new AudioClip("results_sting", 3f);

			FatApp app = Kept("App").AddComponent<FatApp>();
			app.m_P4Version = 1;
			app.RATE_APP_URL = "market://details?id=com.elnerex.game";
			master.m_FatApp = app;

			GameObject ads = Kept("Ads");
			ads.AddComponent<AdFrameworkManager>();
			ads.AddComponent<AdFrameworkInterface>();

			// Not made through Kept, so it gets no cDontDestroyOnLoad; its delay is set to 0.5 s
			// before the frame loop runs it.
			Kit.Obj<cLoadingScreen>("LoadingScreen").m_DelayLoadingTime = 0.5f;
		}

		/// <summary>A root object kept across scene loads.</summary>
		static GameObject Kept(string name)
		{
			GameObject go = Kit.Obj(name);
			go.AddComponent<cDontDestroyOnLoad>();
			return go;
		}

		/// <summary>
		/// The object's name and its m_CRCName are both set to crcName, and it is parented under
		/// the manager's transform.
		/// </summary>
		static void DataSet(Transform manager, string crcName, string fileName)
		{
			cRemoteAssetData data = Kit.Obj<cRemoteAssetData>(crcName, manager);
			data.m_CRCName = crcName;
			data.m_FileName = fileName;
		}
	}
}
