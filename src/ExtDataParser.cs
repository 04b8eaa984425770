using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Reads the data tables shipped under Resources/csv. Each getter gives the table's rows in file
/// order, each row a list of its cell strings. Cells are separated by commas; a cell in double
/// quotes may hold commas, and "" inside it stands for one quote. Blank lines are skipped. A table
/// is read once and kept; a missing file gives null.
/// </summary>
public static class ExtDataParser
{
    private static Dictionary<string, List<List<string>>> tables = new Dictionary<string, List<List<string>>>();

    public static List<List<string>> GetItem()
    {
        return GetTable("item");
    }

    public static List<List<string>> GetStageDatas()
    {
        return GetTable("stage");
    }

    public static List<List<string>> GetPassReward()
    {
        return GetTable("passReward");
    }

    public static List<List<string>> GetPropSort()
    {
        return GetTable("propSort");
    }

    public static List<List<string>> GetStarReward()
    {
        return GetTable("starReward");
    }

    public static List<List<string>> GetLanguage()
    {
        return GetTable("language");
    }

    public static List<List<string>> GetActivitymallDatas()
    {
        return GetTable("activitymall");
    }

    public static List<List<string>> GetGiftDatas()
    {
        return GetTable("gift");
    }

    private static List<List<string>> GetTable(string name)
    {
        List<List<string>> rows;
        if (!tables.TryGetValue(name, out rows))
        {
            TextAsset asset = Resources.Load<TextAsset>("csv/" + name);
            rows = asset == null ? null : Parse(asset.text);
            tables[name] = rows;
        }
        return rows;
    }

    private static List<List<string>> Parse(string text)
    {
        List<List<string>> rows = new List<List<string>>();
        List<string> row = new List<string>();
        StringBuilder cell = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            if (quoted)
            {
                if (c != '"')
                {
                    cell.Append(c);
                }
                else if (i + 1 < text.Length && text[i + 1] == '"')
                {
                    cell.Append('"');
                    i++;
                }
                else
                {
                    quoted = false;
                }
            }
            else if (c == '"')
            {
                quoted = true;
            }
            else if (c == ',')
            {
                row.Add(cell.ToString());
                cell.Length = 0;
            }
            else if (c == '\n')
            {
                EndRow(rows, row, cell);
                row = new List<string>();
            }
            else if (c != '\r')
            {
                cell.Append(c);
            }
        }
        EndRow(rows, row, cell);
        return rows;
    }

    private static void EndRow(List<List<string>> rows, List<string> row, StringBuilder cell)
    {
        if (row.Count == 0 && cell.Length == 0)
        {
            return;
        }
        row.Add(cell.ToString());
        cell.Length = 0;
        rows.Add(row);
    }
}
