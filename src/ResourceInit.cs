/*
 * A lazily created holder for three board prefabs; it only stores them, and whoever loads them
 * assigns the properties.
 */
using UnityEngine;

/// <summary>
/// 棋盘用的预制体，首次加载后保留
/// </summary>
public class ResourceInit
{
    private static ResourceInit ins;

    public static ResourceInit Ins
    {
        get
        {
            if (ins == null)
                ins = new ResourceInit();
            return ins;
        }
    }

    public GameObject grid { get; set; }
    public GameObject gridBg { get; set; }
    public GameObject ice { get; set; }
}
