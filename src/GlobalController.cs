/*
 * Lazily creates a single host object with this component the first time Instance is read, and
 * keeps it across scene loads so coroutines can run on it.
 */
using UnityEngine;

/// <summary>
/// 全局协程宿主，首次使用时创建，跨场景保留
/// </summary>
public class GlobalController : MonoBehaviour
{
    private static GlobalController instance;

    public static GlobalController Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("GlobalController");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<GlobalController>();
            }
            return instance;
        }
    }
}
