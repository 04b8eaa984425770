/*
 * Destroys its own object delay seconds (one by default) after Start.
 */
using UnityEngine;

/// <summary>
/// 特效播放完后自动销毁
/// </summary>
public class AutoDestory : MonoBehaviour
{
    public float delay = 1f;

    void Start()
    {
        Destroy(gameObject, delay);
    }
}
