/*
 * On wake, asks StageManager to load the stage table, which NewGameController waits for.
 */
using UnityEngine;

namespace SimpleFramework.Manager
{
    /// <summary>
    /// 游戏管理器
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        void Awake()
        {
            StageManager.GetInstance().LoadStages();
        }
    }
}
