// Stand-in for NGUI's Localization: texts from the game's Resources/Localization.txt (NGUI's CSV: KEY,Language1,Language2... then one row per key); without that file every key is its own text.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
	static string[] languages;
	static Dictionary<string, string[]> texts;
	static string current;

	public static string[] knownLanguages
	{
		get
		{
			Load();
			return languages;
		}
	}

	// Starts as the first language of the file.
	public static string language
	{
		get
		{
			Load();
			return current;
		}
		set
		{
			Load();
			current = value;
		}
	}

	// The key itself when there is no text for it in the current language.
	public static string Get(string key)
	{
		Load();
		int column = System.Array.IndexOf(languages, current);
		string[] row;
		if (column >= 0 && texts.TryGetValue(key, out row) && column < row.Length && row[column] != "")
		{
			return row[column];
		}
		return key;
	}

	static void Load()
	{
		if (texts != null)
		{
			return;
		}
		texts = new Dictionary<string, string[]>();
		languages = new string[] { "English" };
		TextAsset asset = Resources.Load("Localization") as TextAsset;
		List<List<string>> rows = asset != null ? ReadCsv(asset.text) : new List<List<string>>();
		if (rows.Count > 0 && rows[0].Count > 1)
		{
			languages = rows[0].GetRange(1, rows[0].Count - 1).ToArray();
			for (int i = 1; i < rows.Count; i++)
			{
				if (rows[i][0] != "")
				{
					texts[rows[i][0]] = rows[i].GetRange(1, rows[i].Count - 1).ToArray();
				}
			}
		}
		current = languages[0];
	}

	// Comma-separated fields; a field in double quotes may hold commas, line breaks and "" for a quote.
	static List<List<string>> ReadCsv(string csv)
	{
		List<List<string>> rows = new List<List<string>>();
		List<string> row = new List<string>();
		StringBuilder field = new StringBuilder();
		bool quoted = false;
		for (int i = 0; i < (csv ?? "").Length; i++)
		{
			char c = csv[i];
			if (quoted)
			{
				if (c == '"' && i + 1 < csv.Length && csv[i + 1] == '"')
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
