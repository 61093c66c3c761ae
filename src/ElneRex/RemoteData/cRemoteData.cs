using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml;
using UnityEngine;

namespace ElneRex.RemoteData
{
	/// <summary>
	/// One named data set on the content server (an XML file unless m_FileName names another),
	/// fetched by cRemoteDataManager at start. Its checksum is compared with the one stored from the
	/// last fetch, and the registered components are called back; they read it as XML (Get*FromXml,
	/// with defaults) or as JSON (ParseJsonString).
	/// </summary>
	public abstract class cRemoteData : MonoBehaviour
	{
		public enum eDownloadStatus
		{
			IDLE,
			DOWNLOADING,
		}

		[Tooltip("Name of the data set; components register for it by this name.")]
		public string m_CRCName = string.Empty;

		[Tooltip("File of the data set under the server path; empty means <name>.xml.")]
		public string m_FileName = string.Empty;

		private string m_Text;
		private XmlDocument m_Xml;
		private readonly StringBuilder m_TweakableReport = new StringBuilder();

		#region Fetching
		/// <summary>Fetches the data set; true once it has been processed.</summary>
		internal bool Fetch(string serverPath)
		{
			string text = cRemoteDataManager.Download(serverPath + (m_FileName.Length > 0 ? m_FileName : m_CRCName + ".xml"));
			if (text == null)
			{
				return false;
			}

			m_Text = text;
			m_Xml = null;
			string crcKey = "RemoteDataCRC_" + m_CRCName;
			string crc = cRemoteDataManager.Checksum(text);
			if (PlayerPrefs.GetString(crcKey, string.Empty) == crc)
			{
				DataHasNotChanged();
			}
			else
			{
				PlayerPrefs.SetString(crcKey, crc);
				DataHasChanged();
			}
			return true;
		}

		protected virtual void DataHasChanged()
		{
			Debug.Log("cRemoteData: " + m_CRCName + " has new data");
			cRemoteDataManager.NotifyComponents(this);
		}

		protected virtual void DataHasNotChanged()
		{
			cRemoteDataManager.NotifyComponents(this);
		}

		/// <summary>Calls one registered component back, then logs the tweakables it read.</summary>
		internal void CallBack(Action<cRemoteData, string> callback)
		{
			callback(this, m_CRCName);
			if (m_TweakableReport.Length > 0)
			{
				Debug.Log(m_TweakableReport.ToString().TrimEnd());
				m_TweakableReport.Clear();
			}
		}
		#endregion

		#region Reading
		public Dictionary<string, object> ParseJsonString()
		{
			return Facebook.MiniJSON.Json.Deserialize(m_Text) as Dictionary<string, object>;
		}

		/// <summary>The first element of that name in the document (no parent), or the parent's child of that name.</summary>
		public XmlNode GetNodeFromXML(string name, XmlNode parent)
		{
			if (parent != null)
			{
				return parent[name];
			}
			if (m_Xml == null)
			{
				m_Xml = new XmlDocument();
				m_Xml.LoadXml(m_Text);
			}
			return m_Xml.GetElementsByTagName(name)[0];
		}

		public void AddTweakableHeader(string header)
		{
			m_TweakableReport.AppendLine(header);
		}

		public int GetIntFromXml(string name, XmlNode node, int defaultValue)
		{
			int value;
			return Report(name, int.TryParse(GetXmlText(name, node), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue);
		}

		public float GetFloatFromXml(string name, XmlNode node, float defaultValue)
		{
			float value;
			return Report(name, float.TryParse(GetXmlText(name, node), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue);
		}

		public bool GetBoolFromXml(string name, XmlNode node, bool defaultValue)
		{
			bool value;
			return Report(name, bool.TryParse(GetXmlText(name, node), out value) ? value : defaultValue);
		}

		private string GetXmlText(string name, XmlNode node)
		{
			XmlNode child = node != null ? node[name] : null;
			return child != null ? child.InnerText.Trim() : null;
		}

		private T Report<T>(string name, T value)
		{
			m_TweakableReport.Append("  ").Append(name).Append(" = ").AppendLine(Convert.ToString(value, CultureInfo.InvariantCulture));
			return value;
		}
		#endregion
	}
}
