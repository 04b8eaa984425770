/*
 * Pairs a game type number with its ordered list of prop ids; both are set only through the
 * constructor and read through GetGameType and GetSortProp.
 */
using UnityEngine;
using System.Collections.Generic;

public class Sort{

    public Sort()
    {
    }
    public Sort(int gameType, List<string> sortProp)
    {
        this.gameType = gameType;
        this.sortProp = sortProp;
    }


    private int gameType { get; set; }
    private List<string> sortProp { get; set; }

    public int GetGameType()
    {
        return gameType;
    }
    public List<string> GetSortProp()
    {
        return sortProp;
    }

}
