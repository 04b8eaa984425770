/*
 * On Start, creates an empty object named GameManager and starts the application facade, only when
 * no object of that name exists yet.
 */
using SimpleFramework.Manager;
using UnityEngine;

namespace SimpleFramework
{
    /// <summary>
    /// 管理器生成器
    /// </summary>
    public class GlobalGenerator : MonoBehaviour
    {
        void Awake()
        {
           
        }

        // Use this for initialization
        void Start()
        {
            InitGameMangager();
        }
        /// <summary>
        /// 初始化加载
        /// </summary>
        void InitLoadingPanle()
        {
            GameObject go = Resources.Load("Panel/LoadingPanel") as GameObject;
            go = Instantiate(go);
            go.AddComponent<AppView>();

            var parent = GameObject.Find("Canvas");
            // SetParent keeps the world transform, so local scale and position are reset
            // afterwards to fit the panel into the canvas.
            go.transform.SetParent(parent.transform);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            go.name = "LoadingPanel";
        }


        /// <summary>
        /// 初始化数据管理器
        /// </summary>
        public void InitGameMangager()
        {
            const string name = "GameManager";
            // The named object serves as a marker, so a second generator or a reload finds it and
            // does not start the facade twice.
            var go = GameObject.Find(name);
            if (go == null)
            {
                go = new GameObject(name);
                go.name = name;
                AppFacade.Instance.StartUp();   //启动游戏 
            }
        }
    }
}
