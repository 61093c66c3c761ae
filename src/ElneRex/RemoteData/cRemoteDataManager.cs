using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using UnityEngine;

namespace ElneRex.RemoteData
{
	/// <summary>
	/// Fetches the data sets (the cRemoteData components on its object and children) and the FF
	/// message from the content server at start, and calls back the components registered by name.
	/// The server is GAME_REMOTE_DATA_URL, by default the folder stubs/remote-data of the repo.
	/// </summary>
	public class cRemoteDataManager : MonoBehaviour
	{
		private const string m_FFMessageShownKey = "RemoteData_FFMessageShown";

		private static cRemoteDataManager m_Instance;
		private static readonly List<KeyValuePair<Action<cRemoteData, string>, string>> m_Callbacks = new List<KeyValuePair<Action<cRemoteData, string>, string>>();

		[Tooltip("Adds a random query to asset downloads to get past caches (http servers only).")]
		public bool m_AddRandomSeedToAvoidCache = false;

		[Tooltip("File of the FF message under the server path.")]
		public string m_FFMessageFile = "ff_message.xml";

		private cRemoteData[] m_DataSets;
		private readonly List<cRemoteData> m_ProcessedDataSets = new List<cRemoteData>();

		private string m_FFTitle = string.Empty;
		private string m_FFBody = string.Empty;
		private string m_FFUrl = string.Empty;
		private string m_FFMessageCRC = string.Empty;

		#region Event Methods
		void Awake()
		{
			m_Instance = this;
			m_DataSets = GetComponentsInChildren<cRemoteData>(true);
		}

		void Start()
		{
			string path = GetComponentPath();
			foreach (cRemoteData dataSet in m_DataSets)
			{
				if (dataSet.Fetch(path))
				{
					m_ProcessedDataSets.Add(dataSet);
				}
			}
			FetchFFMessage(path);
		}

		void OnDestroy()
		{
			if (m_Instance == this)
			{
				m_Callbacks.Clear();
			}
		}
		#endregion

		public static cRemoteDataManager GetInstance()
		{
			return m_Instance;
		}

		#region Components
		/// <summary>The callback runs when the named data set is processed, or at once if it already was.</summary>
		public static void RegisterComponent(Action<cRemoteData, string> callback, string name)
		{
			m_Callbacks.Add(new KeyValuePair<Action<cRemoteData, string>, string>(callback, name));
			if (m_Instance != null)
			{
				cRemoteData processed = m_Instance.m_ProcessedDataSets.Find(dataSet => dataSet.m_CRCName == name);
				if (processed != null)
				{
					processed.CallBack(callback);
				}
			}
		}

		public static void UnregisterComponent(Action<cRemoteData, string> callback)
		{
			m_Callbacks.RemoveAll(entry => entry.Key == callback);
		}

		internal static void NotifyComponents(cRemoteData dataSet)
		{
			foreach (KeyValuePair<Action<cRemoteData, string>, string> entry in m_Callbacks.ToArray())
			{
				if (entry.Value == dataSet.m_CRCName)
				{
					dataSet.CallBack(entry.Key);
				}
			}
		}

		public cRemoteData GetRemoteDataSetWithName(string name)
		{
			return Array.Find(m_DataSets, dataSet => dataSet.m_CRCName == name);
		}
		#endregion

		#region Server
		/// <summary>The server's base URL, ending in '/'.</summary>
		public string GetComponentPath()
		{
			return Application.RemoteDataUrl;
		}

		/// <summary>The text at the URL, or null (with a warning) when it cannot be fetched.</summary>
		internal static string Download(string url)
		{
			WWW request = new WWW(url);
			while (!request.isDone) { }
			if (!string.IsNullOrEmpty(request.error))
			{
				Debug.LogWarning("cRemoteDataManager: cannot fetch " + url + ": " + request.error);
				return null;
			}
			return request.text;
		}

		/// <summary>The text's CRC-32 as the decimal of a signed int, as the data sets' checksums are written.</summary>
		internal static string Checksum(string text)
		{
			return ((int)new Crc32().ComputeChecksum(Encoding.UTF8.GetBytes(text))).ToString();
		}
		#endregion

		#region FF Message
		/// <summary>The message is an XML element with title, body and url children.</summary>
		private void FetchFFMessage(string serverPath)
		{
			string text = Download(serverPath + m_FFMessageFile);
			if (text == null)
			{
				return;
			}
			XmlDocument xml = new XmlDocument();
			xml.LoadXml(text);
			XmlElement message = xml.DocumentElement;
			m_FFTitle = message["title"] != null ? message["title"].InnerText.Trim() : string.Empty;
			m_FFBody = message["body"] != null ? message["body"].InnerText.Trim() : string.Empty;
			m_FFUrl = message["url"] != null ? message["url"].InnerText.Trim() : string.Empty;
			m_FFMessageCRC = Checksum(text);
		}

		public void GetFFMessageContents(out string title, out string body, out string url)
		{
			title = m_FFTitle;
			body = m_FFBody;
			url = m_FFUrl;
		}

		/// <summary>The FF message's link, opened by its Open button.</summary>
		public void OpenFFMessageUrl()
		{
			Application.OpenURL(m_FFUrl);
		}

		/// <summary>True when a message was fetched that has not been shown yet.</summary>
		public bool HasFFMessageToShow()
		{
			return m_FFMessageCRC.Length > 0 && PlayerPrefs.GetString(m_FFMessageShownKey, string.Empty) != m_FFMessageCRC;
		}

		public void SetFFMessageShown()
		{
			PlayerPrefs.SetString(m_FFMessageShownKey, m_FFMessageCRC);
		}
		#endregion
	}
}
