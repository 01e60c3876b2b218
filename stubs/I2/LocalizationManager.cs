// Stand-in for the asset-store localization library's LocalizationManager: terms from Resources/I2Languages.csv.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace I2.Loc
{
	/// <summary>
	/// Looks terms up in the terms file <c>I2Languages.csv</c> (header <c>Key,&lt;language codes&gt;</c>,
	/// one term a row) in the current language.
	/// </summary>
	public static class LocalizationManager
	{
		private const string m_termsFile = "I2Languages";

		private static List<string> m_languages;
		private static Dictionary<string, List<string>> m_terms;
		private static string m_currentLanguageCode;

		/// <summary>
		/// The language the terms are given in. At first the system's language when the terms file
		/// has it (exact code or its language part), else the file's first language.
		/// </summary>
		public static string CurrentLanguageCode
		{
			get
			{
				if (m_currentLanguageCode == null)
				{
					m_currentLanguageCode = SystemLanguageCode();
				}
				return m_currentLanguageCode;
			}
			set { m_currentLanguageCode = value; }
		}

		/// <summary>
		/// The term's text in the current language; null when the term is missing.
		/// </summary>
		public static string GetTranslation(string Term)
		{
			EnsureLoaded();
			List<string> row;
			if (Term == null || !m_terms.TryGetValue(Term, out row))
			{
				return null;
			}
			int column = LanguageColumn(CurrentLanguageCode);
			if (column < 0 || column >= row.Count || row[column].Length == 0)
			{
				// Untranslated in this language: the first language stands in.
				column = 0;
			}
			return column < row.Count ? row[column] : null;
		}

		#region [terms file]
		/// <summary>
		/// The system's UI language when the file has it, else the file's first language.
		/// </summary>
		private static string SystemLanguageCode()
		{
			EnsureLoaded();
			string system = CultureInfo.CurrentUICulture.Name;
			foreach (string language in m_languages)
			{
				if (string.Equals(language, system, System.StringComparison.OrdinalIgnoreCase))
				{
					return language;
				}
			}
			string systemPart = LanguagePart(system);
			foreach (string language in m_languages)
			{
				if (string.Equals(LanguagePart(language), systemPart, System.StringComparison.OrdinalIgnoreCase))
				{
					return language;
				}
			}
			return m_languages.Count > 0 ? m_languages[0] : system;
		}

		/// <summary>
		/// Index of the language among the file's languages: the exact code, else the first with
		/// the same language part, else -1.
		/// </summary>
		private static int LanguageColumn(string code)
		{
			EnsureLoaded();
			if (code == null)
			{
				return -1;
			}
			for (int i = 0; i < m_languages.Count; i++)
			{
				if (string.Equals(m_languages[i], code, System.StringComparison.OrdinalIgnoreCase))
				{
					return i;
				}
			}
			for (int i = 0; i < m_languages.Count; i++)
			{
				if (string.Equals(LanguagePart(m_languages[i]), LanguagePart(code), System.StringComparison.OrdinalIgnoreCase))
				{
					return i;
				}
			}
			return -1;
		}

		private static string LanguagePart(string code)
		{
			int dash = code.IndexOf('-');
			return dash < 0 ? code : code.Substring(0, dash);
		}

		private static void EnsureLoaded()
		{
			if (m_terms != null)
			{
				return;
			}
			m_languages = new List<string>();
			m_terms = new Dictionary<string, List<string>>();

			TextAsset asset = Resources.Load<TextAsset>(m_termsFile);
			if (asset == null)
			{
				Debug.LogError("terms file not found: " + m_termsFile);
				return;
			}
			List<List<string>> rows = ParseCsv(asset.text);
			if (rows.Count == 0)
			{
				return;
			}
			for (int i = 1; i < rows[0].Count; i++)
			{
				m_languages.Add(rows[0][i].Trim());
			}
			for (int r = 1; r < rows.Count; r++)
			{
				List<string> row = rows[r];
				if (row.Count == 0 || row[0].Length == 0)
				{
					continue;
				}
				m_terms[row[0]] = row.GetRange(1, row.Count - 1);
			}
		}

		/// <summary>
		/// Splits CSV text into rows of cells. A cell in double quotes may hold commas, newlines
		/// and doubled quotes.
		/// </summary>
		private static List<List<string>> ParseCsv(string text)
		{
			List<List<string>> rows = new List<List<string>>();
			List<string> row = new List<string>();
			StringBuilder cell = new StringBuilder();
			bool quoted = false;
			bool rowHasContent = false;

			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if (quoted)
				{
					if (c == '"')
					{
						if (i + 1 < text.Length && text[i + 1] == '"')
						{
							cell.Append('"');
							i++;
						}
						else
						{
							quoted = false;
						}
					}
					else
					{
						cell.Append(c);
					}
				}
				else if (c == '"')
				{
					quoted = true;
					rowHasContent = true;
				}
				else if (c == ',')
				{
					row.Add(cell.ToString());
					cell.Clear();
					rowHasContent = true;
				}
				else if (c == '\n' || c == '\r')
				{
					if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
					{
						i++;
					}
					if (rowHasContent || cell.Length > 0)
					{
						row.Add(cell.ToString());
						rows.Add(row);
					}
					row = new List<string>();
					cell.Clear();
					rowHasContent = false;
				}
				else
				{
					cell.Append(c);
					rowHasContent = true;
				}
			}
			if (rowHasContent || cell.Length > 0)
			{
				row.Add(cell.ToString());
				rows.Add(row);
			}
			return rows;
		}
		#endregion
	}
}
