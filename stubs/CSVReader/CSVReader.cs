// Stand-in for the CSVReader script the game uses but doesn't own: splits CSV text (commas, double-quoted fields with "" for a quote) into rows of cells.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class CSVReader
{
	// Rows of cells; blank lines are skipped.
	public static string[][] SplitCSVGRidToJaggedArray(string csvText)
	{
		List<string[]> rows = new List<string[]>();
		List<string> cells = new List<string>();
		StringBuilder cell = new StringBuilder();
		bool quoted = false;
		bool rowHasText = false;
		for (int i = 0; i < csvText.Length; i++)
		{
			char c = csvText[i];
			if (quoted)
			{
				if (c != '"')
					cell.Append(c);
				else if (i + 1 < csvText.Length && csvText[i + 1] == '"')
				{
					cell.Append('"');
					i++;
				}
				else
					quoted = false;
			}
			else if (c == '"')
			{
				quoted = true;
				rowHasText = true;
			}
			else if (c == ',')
			{
				cells.Add(cell.ToString());
				cell.Length = 0;
				rowHasText = true;
			}
			else if (c == '\n' || c == '\r')
			{
				if (c == '\r' && i + 1 < csvText.Length && csvText[i + 1] == '\n')
					i++;
				endRow(rows, cells, cell, rowHasText);
				rowHasText = false;
			}
			else
			{
				cell.Append(c);
				rowHasText = true;
			}
		}
		endRow(rows, cells, cell, rowHasText);
		return rows.ToArray();
	}

	// The grid is indexed [row, column]; cells missing from a short row are "".
	public static string[,] SplitCsvGrid(string csvText)
	{
		string[][] rows = SplitCSVGRidToJaggedArray(csvText);
		int columns = 0;
		foreach (string[] row in rows)
			columns = System.Math.Max(columns, row.Length);
		string[,] grid = new string[rows.Length, columns];
		for (int r = 0; r < rows.Length; r++)
		{
			for (int c = 0; c < columns; c++)
				grid[r, c] = c < rows[r].Length ? rows[r][c] : "";
		}
		return grid;
	}

	// Logs the grid, one line per row, cells separated by " | ".
	public static void DebugOutputGrid(string[,] grid)
	{
		for (int r = 0; r < grid.GetLength(0); r++)
		{
			StringBuilder line = new StringBuilder();
			for (int c = 0; c < grid.GetLength(1); c++)
			{
				if (c > 0)
					line.Append(" | ");
				line.Append(grid[r, c]);
			}
			Debug.Log(line.ToString());
		}
	}

	static void endRow(List<string[]> rows, List<string> cells, StringBuilder cell, bool rowHasText)
	{
		if (rowHasText)
		{
			cells.Add(cell.ToString());
			rows.Add(cells.ToArray());
		}
		cells.Clear();
		cell.Length = 0;
	}
}
