// Stands in for NGUI's Localization: texts by key from the table in Resources "Localization" (CSV: a header line
// "KEY,<language>,...", then one key a line; the first language is used). A key that the table lacks gives itself.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
	static Dictionary<string, string> mTable;

	public static string Get(string key)
	{
		if (mTable == null) Load();
		string val;
		return key != null && mTable.TryGetValue(key, out val) ? val : key;
	}

	static void Load()
	{
		mTable = new Dictionary<string, string>();
		TextAsset asset = Resources.Load<TextAsset>("Localization");
		if (asset == null) return;
		string[] lines = asset.text.Replace("\r\n", "\n").Split('\n');
		for (int i = 1; i < lines.Length; ++i)
		{
			List<string> cells = SplitCsv(lines[i]);
			if (cells.Count >= 2 && cells[0].Length > 0) mTable[cells[0]] = cells[1];
		}
	}

	static List<string> SplitCsv(string line)
	{
		List<string> cells = new List<string>();
		StringBuilder sb = new StringBuilder();
		bool quoted = false;
		for (int i = 0; i < line.Length; ++i)
		{
			char c = line[i];
			if (quoted)
			{
				if (c != '"') sb.Append(c);
				else if (i + 1 < line.Length && line[i + 1] == '"') { sb.Append('"'); ++i; }
				else quoted = false;
			}
			else if (c == '"') quoted = true;
			else if (c == ',') { cells.Add(sb.ToString()); sb.Length = 0; }
			else sb.Append(c);
		}
		cells.Add(sb.ToString());
		return cells;
	}
}
