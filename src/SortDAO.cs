/*
 * Loads one Sort per row from ExtDataParser.GetPropSort once, when the singleton is created. Each
 * Sort takes its game type from column 0 and its prop ids from columns 1 to 3, and GetOneSort
 * looks them up by game type.
 */
using UnityEngine;
using System.Collections.Generic;

public class SortDAO : SingletonTemplate<SortDAO> {

    private List<Sort> sorts;

    public SortDAO()
    {
        transEntity();
    }


    private void transEntity()
    {
        sorts = new List<Sort>();

        List<List<string>> lists = ExtDataParser.GetPropSort();
        if (lists == null || lists.Count == 0)
        {
            Debug.LogError("Sort.csv is null");
            return;
        }
        for (int i = 0; i < lists.Count; i++)
        {
            List<string> row = lists[i];
            // Each row needs at least four cells, and a game type that isn't a number throws.
            int gameType = int.Parse(row[0]);
            List<string> propIds = new List<string>();
            propIds.Add(row[1]);
            propIds.Add(row[2]);
            propIds.Add(row[3]);

            Sort sort = new Sort(gameType, propIds);
            sorts.Add(sort);
        }
    }

    public Sort GetOneSort(int gameType)
    {
        Sort sort = null;
        for (int i = 0; i < sorts.Count; i++)
        {
            // The first row for a game type wins; an unknown type returns null.
            if (gameType == sorts[i].GetGameType())
            {
                return sorts[i];
            }
        }
        return sort;
    }
}
