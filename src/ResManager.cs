/*
 * A lazily created singleton that loads an asset by its path under a Resources folder; Unity
 * returns null when nothing matches.
 */
using UnityEngine;

/// <summary>
/// 资源加载：按名字从 Resources 加载预制体
/// </summary>
public class ResManager
{
    private static ResManager instance;

    public static ResManager GetInstance()
    {
        if (instance == null)
            instance = new ResManager();
        return instance;
    }

    public Object Load(string name)
    {
        return Resources.Load(name);
    }
}
