// Stand-in for the game engine (UnityEngine): PlayerPrefs, kept in playerprefs.json under persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Typed key/value store, loaded from the file on first use and written by Save() (the engine
	/// player also saves at quit). File: {"key": {"int": 1}, "key2": {"string": "x"}}.
	/// </summary>
	public static class PlayerPrefs
	{
		const string FileName = "playerprefs.json";

		static Dictionary<string, object> s_Values;

		static string FilePath => Path.Combine(Application.persistentDataPath, FileName);

		static Dictionary<string, object> Values
		{
			get
			{
				if (s_Values == null)
				{
					s_Values = Load();
				}
				return s_Values;
			}
		}

		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static void DeleteAll() => Values.Clear();

		public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;

		public static void SetInt(string key, int value) => Values[key] = value;
		public static void SetString(string key, string value) => Values[key] = value ?? "";

		/// <summary>Writes every key to the file.</summary>
		public static void Save()
		{
			string path = FilePath;
			using (MemoryStream stream = new MemoryStream())
			{
				using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
				{
					writer.WriteStartObject();
					foreach (KeyValuePair<string, object> pair in Values)
					{
						writer.WriteStartObject(pair.Key);
						switch (pair.Value)
						{
						case int i: writer.WriteNumber("int", i); break;
						default: writer.WriteString("string", (string)pair.Value); break;
						}
						writer.WriteEndObject();
					}
					writer.WriteEndObject();
				}
				string temp = path + ".tmp";
				File.WriteAllBytes(temp, stream.ToArray());
				File.Move(temp, path, true);
			}
		}

		/// <summary>Host: forgets the keys in memory; the next use reads the file of the current data folder.</summary>
		public static void Reload() => s_Values = null;

		static Dictionary<string, object> Load()
		{
			Dictionary<string, object> values = new Dictionary<string, object>();
			string path = FilePath;
			if (!File.Exists(path))
			{
				return values;
			}
			try
			{
				using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path, Encoding.UTF8));
				foreach (JsonProperty entry in doc.RootElement.EnumerateObject())
				{
					foreach (JsonProperty typed in entry.Value.EnumerateObject())
					{
						values[entry.Name] = typed.Name switch
						{
							"int" => typed.Value.GetInt32(),
							_ => typed.Value.GetString(),
						};
					}
				}
			}
			catch (Exception e) when (e is JsonException || e is InvalidOperationException || e is FormatException)
			{
				Debug.LogWarning("PlayerPrefs: " + path + " is not readable (" + e.Message + "); starting empty");
				values.Clear();
			}
			return values;
		}
	}
}
