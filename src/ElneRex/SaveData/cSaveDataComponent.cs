using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace ElneRex.SaveData
{
	/// <summary>
	/// Base of a save component: holds one cSaveData that cSaveDataManager (on the same object)
	/// loads, saves and deletes as a JSON file of its own, calling the hooks around each step.
	/// </summary>
	public abstract class cSaveDataComponent : MonoBehaviour
	{
		/// <summary>Base of the serialised data; JsonUtility writes its public and [SerializeField] fields.</summary>
		[Serializable]
		public class cSaveData
		{
		}

		protected cSaveData m_SaveData;

		#region Hooks
		public abstract void ObjectToSaveData(object obj);
		protected virtual void BeforeSave() { }
		protected virtual void AfterLoad() { }
		protected virtual void BeforeDelete() { }
		protected virtual void AfterDelete() { }
		protected virtual void LinkRemoteData() { }
		protected virtual void ProcessDBSyncForUpload(Dictionary<string, object> dict) { }
		protected virtual void ProcessDBSyncForDownload(Dictionary<string, object> dict) { }
		#endregion

		#region Steps run by cSaveDataManager
		private string GetFilePath()
		{
			return Path.Combine(Application.persistentDataPath, GetType().Name + ".json");
		}

		/// <summary>
		/// A saved file becomes a fresh object of the data's type overwritten from it; without one
		/// the data made in Awake stays. Then AfterLoad, and the link to remote data.
		/// </summary>
		internal void Load()
		{
			object loaded = m_SaveData;
			string path = GetFilePath();
			if (File.Exists(path))
			{
				loaded = Activator.CreateInstance(m_SaveData.GetType());
				JsonUtility.FromJsonOverwrite(File.ReadAllText(path), loaded);
			}
			ObjectToSaveData(loaded);
			AfterLoad();
			LinkRemoteData();
		}

		internal void Save()
		{
			BeforeSave();
			File.WriteAllText(GetFilePath(), JsonUtility.ToJson(m_SaveData));
		}

		internal void Delete()
		{
			BeforeDelete();
			File.Delete(GetFilePath());
			AfterDelete();
		}

		/// <summary>Adds this component's data (as JSON, under its type name) and whatever its hook adds.</summary>
		internal void WriteUploadData(Dictionary<string, object> dict)
		{
			dict[GetType().Name] = JsonUtility.ToJson(m_SaveData);
			ProcessDBSyncForUpload(dict);
		}
		#endregion
	}
}
