using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads a CSV table: the first line is the header, the first cell of each row is its id.
/// </summary>
public class ReadCsv : MonoBehaviour {
    public TextAsset csv;
    private string[] header;
    private Dictionary<string, string[]> rows;

    /// <summary>
    /// The cell of row id in column name, or "" when there is no such row or column.
    /// </summary>
    public string GetStringByIdAndName(string id, string name)
    {
        // Read when first asked: the subclasses have their own Start.
        if (rows == null) Read();
        string[] row;
        int column = System.Array.IndexOf(header, name);
        if (column < 0 || !rows.TryGetValue(id, out row) || column >= row.Length) return "";
        return row[column];
    }

    void Read()
    {
        rows = new Dictionary<string, string[]>();
        string[] lines = csv.text.Replace("\r\n", "\n").Split('\n');
        // Cells are split on ',' only; check cells use ';' inside.
        header = lines[0].Split(',');
        for (int i = 1; i < lines.Length; i++)
        {
            string[] row = lines[i].Split(',');
            rows.TryAdd(row[0], row);
        }
    }
}
