using System.Collections.Generic;

/// <summary>
/// Reads a table whose row 0 names the columns. Data rows are numbered from 0, the row after the
/// header.
/// </summary>
public class CsvHelp
{
    private List<List<string>> rows;

    public CsvHelp(List<List<string>> rows)
    {
        this.rows = rows;
    }

    /// <summary>
    /// Number of data rows; 0 for a missing or empty table.
    /// </summary>
    public int GetCount()
    {
        if (rows == null || rows.Count == 0)
        {
            return 0;
        }
        return rows.Count - 1;
    }

    /// <summary>
    /// The trimmed cell of data row <paramref name="row"/> under the header name
    /// <paramref name="columnName"/>.
    /// </summary>
    public string GetOneLiseValueForKey(int row, string columnName)
    {
        int col = rows[0].IndexOf(columnName);
        return rows[row + 1][col].Trim();
    }
}
