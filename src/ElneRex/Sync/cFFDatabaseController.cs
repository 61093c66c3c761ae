using System;
using ElneRex.SaveData;
using Services;
using UnityEngine;

namespace ElneRex.Sync
{
	/// <summary>The cloud-save client: uploads the save components' data to the cloud-save server.</summary>
	public class cFFDatabaseController : MonoBehaviour
	{
		/// <summary>Raised when newer cloud data replaced the local save after a conflict.</summary>
		public static Action OnDownloadedNewDataAfterConflict;

		private static cFFDatabaseController m_Instance;

		void Awake()
		{
			m_Instance = this;
		}

		public static cFFDatabaseController GetInstance()
		{
			return m_Instance;
		}

		/// <summary>Saves the game, then sends every save component's data as one JSON object.</summary>
		public void UploadDatabase()
		{
			cSaveDataManager.GetInstance().SaveGame();
			CloudSaveServer.Upload(Facebook.MiniJSON.Json.Serialize(cSaveDataManager.GetInstance().GetDatabaseUploadData()));
		}
	}
}
