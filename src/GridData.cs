/*
 * Parses one encoded piece string into a position, a colour list and a type. An optional "|n"
 * suffix gives the conveyor position, otherwise it is -1. The first digit is the column and the
 * second is the row, and column 9 means the piece sits in the inventory, indexed by the row digit.
 * Every later character adds one colour index, and all of them are 5 when the piece is ice.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// 
/// 网格数据结构
/// 
public class GridData
{
    /// 
    /// 构造函数
    /// 
    /// 
    public GridData(string gridData)
    {
        //格式如下
        ///p0012|-1 表示传送带数据 ， 没有|表示map数据  普通生物 +
        ///p9430|-1 表示传送带数据 ， 没有|表示map数据   冰块数据  +
        string newData = null;
        // The bar must come after the first character, because a leading bar falls into the
        // map-data branch. Example: "2134|3" gives newData "2134" and inventoryPos 3.
        if (gridData.IndexOf("|") > 0) //存在传送带数据
        {
            newData = gridData.Split('|')[0];
            inventoryPos = int.Parse(gridData.Split('|')[1]); //传送带中的位置
        }
        else
        {
            newData = gridData;
            inventoryPos = -1;
        }
        isShow = false;
        isRemoveFlag = false;
        colorIdxList = new List<int>();
        // The type must be set before DataInit, which reads it to decide every colour index.
        DataTypeInit(newData);
        PosInit(newData);
        DataInit(newData);
    }

    //方块颜色集合
    public static Color[] COLOR = new Color[] { Color.grey, Color.blue, Color.white, Color.red, Color.green };
    public float x
    {
        set;
        get;
    }

    public float y
    {
        set;
        get;
    }

    public int row
    {
        get;
        set;
    }

    public int col
    {
        get;
        set;
    }

    public bool isShow
    {
        get;
        set;
    }

    public List<int> colorIdxList
    {
        get;
        set;
    }


    public bool isRemoveFlag
    {
        get;
        set;
    }

    /// 
    /// 传送带idx
    /// 
    public int inventoryIdx
    {
        get;
        set;
    }

    /// 
    /// 0-->-1
    /// 
    public int inventoryPos
    {
        get;
        set;
    }
    /// 
    /// 生物类型
    /// 
    public GridType gridType
    {
        get;
        set;
    }
    void DataTypeInit(string data)
    {
        // A '5' among the colour digits (after the column and row digits) marks the piece as ice.
        if (data.IndexOf("5", 2) > 0)
        {
            gridType = GridType.Ice;
        }
        else
        {
            gridType = GridType.Animal;
        }
    }
    /// 
    /// 数据初始化
    /// 
    void DataInit(string data)
    {
        // Example: "3412" gives col 3, row 4 and colours [1, 2]; any non-digit character is logged
        // and stored as 0.
        for (int i = 2; i < data.Length; i++)
        {
            int colorIdx = 0;
            if (gridType == GridType.Ice)
            {
                colorIdx = 5;
            }
            else
            {
                try
                {
                    colorIdx = int.Parse(data.Substring(i, 1));
                }
                catch (Exception e)
                {
                    Util.Log(e.ToString());
                    Debug.LogError(data);
                    colorIdx = 0;
                }
            }
            
            colorIdxList.Add(colorIdx);
        }
    }
    void PosInit(string data)
    {

        col = int.Parse(data.Substring(0, 1));
        row = int.Parse(data.Substring(1, 1));

        // Example: data starting "94" gives inventoryIdx 4, while any other column gives -1.
        if (col == 9)
        {
            inventoryIdx = row;
        }
        else
        {
            inventoryIdx = -1;
        }

    }
    /// <summary>
    /// Removes one colour by position; an index at or beyond the count returns false and leaves the
    /// list unchanged.
    /// </summary>
    public bool Remove(int idx)
    {
        if (idx >= colorIdxList.Count)
            return false;
        colorIdxList.RemoveAt(idx);
        return true;
    }
}
