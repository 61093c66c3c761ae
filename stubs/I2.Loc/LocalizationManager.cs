// Stand-in for the localisation library's manager (I2.Loc.LocalizationManager): terms read from StreamingAssets/I2Languages.csv.
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace I2.Loc
{
	/// <summary>
	/// Translates terms. The terms file is CSV: a header "Key,English,Spanish,..." (one column a language),
	/// then one row a term. The chosen language is kept in PlayerPrefs ("I2 Language"); the first column's
	/// language is used until one is chosen.
	/// </summary>
	public static class LocalizationManager
	{
		private const string TermsFileName = "I2Languages.csv";
		private const string LanguagePrefsKey = "I2 Language";
		private static readonly string[] s_RightToLeftLanguages = { "Arabic", "Hebrew", "Persian", "Urdu" };

		private static List<string> s_Languages;
		private static Dictionary<string, List<string>> s_Terms;

		public static string CurrentLanguage
		{
			get
			{
				int column = CurrentColumn();
				return s_Languages[column];
			}
			set
			{
				Load();
				int index = FindLanguage(value, true);
				if (index >= 0)
				{
					PlayerPrefs.SetString(LanguagePrefsKey, s_Languages[index]);
				}
			}
		}

		public static bool IsRight2Left
		{
			get { return System.Array.IndexOf(s_RightToLeftLanguages, WithoutRegion(CurrentLanguage)) >= 0; }
		}

		/// <summary>Whether the file has the language; with AllowDiscartingRegion "English (Canada)" matches "English".</summary>
		public static bool HasLanguage(string Language, bool AllowDiscartingRegion = true, bool Initialize = true)
		{
			Load();
			return FindLanguage(Language, AllowDiscartingRegion) >= 0;
		}

		/// <summary>The term in the current language; empty when the file lacks the term or its text.</summary>
		public static string GetTermTranslation(string Term, bool FixForRTL = true, int maxLineLengthForRTL = 0)
		{
			int column = CurrentColumn();
			if (Term != null && s_Terms.TryGetValue(Term, out List<string> texts) && column < texts.Count)
			{
				return texts[column];
			}
			return string.Empty;
		}

		/// <summary>The chosen language's column, else the first.</summary>
		private static int CurrentColumn()
		{
			Load();
			int index = FindLanguage(PlayerPrefs.GetString(LanguagePrefsKey, string.Empty), true);
			return index >= 0 ? index : 0;
		}

		private static int FindLanguage(string language, bool allowDiscartingRegion)
		{
			for (int i = 0; i < s_Languages.Count; i++)
			{
				if (string.Equals(s_Languages[i], language, System.StringComparison.OrdinalIgnoreCase)
					|| (allowDiscartingRegion && string.Equals(WithoutRegion(s_Languages[i]), WithoutRegion(language), System.StringComparison.OrdinalIgnoreCase)))
				{
					return i;
				}
			}
			return -1;
		}

		private static string WithoutRegion(string language)
		{
			int bracket = language.IndexOf('(');
			return (bracket >= 0 ? language.Substring(0, bracket) : language).Trim();
		}

		private static void Load()
		{
			if (s_Terms != null)
			{
				return;
			}
			List<List<string>> rows = ReadCsv(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, TermsFileName)));
			s_Languages = rows[0].GetRange(1, rows[0].Count - 1);
			s_Terms = new Dictionary<string, List<string>>();
			for (int i = 1; i < rows.Count; i++)
			{
				s_Terms[rows[i][0]] = rows[i].GetRange(1, rows[i].Count - 1);
			}
		}

		/// <summary>Rows of fields; a field in double quotes may hold commas, line breaks and doubled quotes.</summary>
		private static List<List<string>> ReadCsv(string text)
		{
			var rows = new List<List<string>>();
			var row = new List<string>();
			var field = new StringBuilder();
			bool quoted = false;
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if (quoted)
				{
					if (c == '"' && i + 1 < text.Length && text[i + 1] == '"')
					{
						field.Append('"');
						i++;
					}
					else if (c == '"')
					{
						quoted = false;
					}
					else
					{
						field.Append(c);
					}
				}
				else if (c == '"')
				{
					quoted = true;
				}
				else if (c == ',')
				{
					row.Add(field.ToString());
					field.Clear();
				}
				else if (c == '\n')
				{
					row.Add(field.ToString());
					field.Clear();
					rows.Add(row);
					row = new List<string>();
				}
				else if (c != '\r')
				{
					field.Append(c);
				}
			}
			if (field.Length > 0 || row.Count > 0)
			{
				row.Add(field.ToString());
				rows.Add(row);
			}
			return rows;
		}
	}
}
