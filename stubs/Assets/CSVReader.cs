// Stands in for the CSVReader plug-in script (Unity wiki): CSV text to a string[column, row] grid.
using System.Collections.Generic;
using System.Text;

public class CSVReader
{
	public static string[,] SplitCsvGrid(string csvText)
	{
		List<string[]> rows = ParseRows(csvText);
		int width = 0;
		foreach (string[] row in rows) if (row.Length > width) width = row.Length;
		string[,] grid = new string[width + 1, rows.Count + 1];
		for (int y = 0; y < rows.Count; y++)
			for (int x = 0; x < rows[y].Length; x++)
				grid[x, y] = rows[y][x];
		return grid;
	}

	// rows of fields; blank lines left out, quoted fields kept whole ("" inside quotes is one ")
	internal static List<string[]> ParseRows(string text)
	{
		List<string[]> rows = new List<string[]>();
		List<string> fields = new List<string>();
		StringBuilder field = new StringBuilder();
		bool quoted = false;
		for (int i = 0; i <= text.Length; i++)
		{
			bool end = i == text.Length;
			char c = end ? '\n' : text[i];
			if (quoted && !end)
			{
				if (c != '"') { if (c != '\r') field.Append(c); }
				else if (i + 1 < text.Length && text[i + 1] == '"') { field.Append('"'); i++; }
				else quoted = false;
			}
			else if (c == '"') quoted = true;
			else if (c == ',') { fields.Add(field.ToString()); field.Length = 0; }
			else if (c == '\n')
			{
				fields.Add(field.ToString());
				if (fields.Exists(f => f.Trim().Length > 0)) rows.Add(fields.ToArray());
				fields.Clear();
				field.Length = 0;
				quoted = false;
			}
			else if (c != '\r') field.Append(c);
		}
		return rows;
	}
}
