using System.Text;

public static class StringHelper
{
    /// <summary>
    /// Splits on <paramref name="separator"/> and parses each part: "1;3" with ';' gives {1, 3}.
    /// </summary>
    public static int[] transStringToArray(string str, char separator)
    {
        string[] parts = str.Split(separator);
        int[] result = new int[parts.Length];
        for (int i = 0; i < parts.Length; i++)
        {
            result[i] = int.Parse(parts[i].Trim());
        }
        return result;
    }

    /// <summary>
    /// Joins the numbers with no separator: {0, 1, 0} gives "010".
    /// </summary>
    public static string transIntArrToString(int[] arr)
    {
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < arr.Length; i++)
        {
            sb.Append(arr[i]);
        }
        return sb.ToString();
    }
}
