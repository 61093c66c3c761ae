using System.Collections.Generic;
using UnityEngine;

namespace ElneRex.SaveData
{
	/// <summary>
	/// Loads the save components on its object at start and saves or deletes them all on request;
	/// each component's data is a JSON file under Application.persistentDataPath.
	/// </summary>
	public class cSaveDataManager : MonoBehaviour
	{
		private static cSaveDataManager m_Instance;

		private cSaveDataComponent[] m_Components;

		#region Event Methods
		void Awake()
		{
			m_Instance = this;
		}

		/// <summary>Runs after the components' Awake made their default data.</summary>
		void Start()
		{
			m_Components = GetComponents<cSaveDataComponent>();
			foreach (cSaveDataComponent component in m_Components)
			{
				component.Load();
			}
		}

		/// <summary>What changed since the last save (settings such as quality) is kept when the app leaves.</summary>
		void OnApplicationPause(bool paused)
		{
			if (paused)
			{
				SaveGame();
			}
		}

		void OnApplicationQuit()
		{
			SaveGame();
		}
		#endregion

		public static cSaveDataManager GetInstance()
		{
			return m_Instance;
		}

		public void SaveGame()
		{
			foreach (cSaveDataComponent component in m_Components)
			{
				component.Save();
			}
		}

		public void DeleteSave()
		{
			foreach (cSaveDataComponent component in m_Components)
			{
				component.Delete();
			}
		}

		/// <summary>Every component's data for a cloud upload.</summary>
		public Dictionary<string, object> GetDatabaseUploadData()
		{
			Dictionary<string, object> dict = new Dictionary<string, object>();
			foreach (cSaveDataComponent component in m_Components)
			{
				component.WriteUploadData(dict);
			}
			return dict;
		}
	}
}
