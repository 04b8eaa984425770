/*
 * Singleton that drives the in-game guide. At startup it maps stage numbers to lists of GuideTask
 * built by the task classes, and GameStartInit picks the list for the current stage. Every third
 * frame, Update calls RunGuide, which looks at the task at curStep and, when its condition holds,
 * shows the guide canvas and stores the status the task's run returns. Buttons and tasks end a
 * step by calling NextTask, which hides the canvas, moves curStep on and immediately evaluates the
 * next task. Task lists are built once and shared across plays, so their statuses must be reset
 * before each game.
 */
using UnityEngine;
using System;
using System.Collections;

public class GuiManager : MonoBehaviour
{
    public TaskStatus curStaus;
    public Scene scene;
    bool isRun = false;
    int curGkId = 0;

    public static GuiManager ins;
    /// <summary>
    /// Keys are stage numbers stored as boxed ints; a stage without an entry reads back as null and
    /// gets no guide.
    /// </summary>
    Hashtable allTasks;//罗列所有任务-类型用： key level value 任务数组
    ArrayList curTasks;//此关卡的任务数组

    public bool needGuid = false;//外部赋值此值是否需要引导
    public bool needNext = false;//是否需要下一步

    public bool isTimeGuide = false;//是否开始计时
    public bool isHardGuide = false;//进入游戏首次引导时禁用屏幕点击关闭引导层

    /// <summary>
    /// Index into curTasks of the step being played; GameStartInit resets it to 0.
    /// </summary>
    public int curStep = 0;//当前引导到第几步了

    public NewGameController gkScene;

    /// <summary>
    /// 一维数组存储所有引导prefab
    /// 复用的放到前面
    /// </summary>
    public GameObject[] guiPrefabsArrays;
    public float delayTime = 0f;
    void OnDestroy()
    {
        Util.Log("GuiManager destroy" + curStep.ToString());
    }

    /// <summary>
    /// Throws if no task list is loaded or if curStep has run past the end of the list.
    /// </summary>
    public GuideTask GetCurTask()
    {
        return curTasks[curStep] as GuideTask;
    }

    public bool isGuideLevel(int id)
    {
        return allTasks.Contains(id);
    }

    void Awake()
    {
        Util.Log("GuiManager awake" + curStep.ToString());

        // Only the first instance registers itself and builds the tables, and that instance is
        // kept across scene loads.
        if (ins == null)
        {
            ins = this;

            init();

            print("GuiManager init");

            DontDestroyOnLoad(ins);
        }
    }

    void init()
    {
        // Stage numbers 1 to 5 and 17 to 20 have guides; the classes for stages 1 to 5 are not in
        // numeric order, e.g. stage 2 uses GkTask3.
        if (allTasks == null)
        {
            allTasks = new Hashtable();
            allTasks.Add(1, new GkTask1().GenerateTask());
            allTasks.Add(2, new GkTask3().GenerateTask());
            allTasks.Add(3, new GkTask5().GenerateTask());
            allTasks.Add(4, new GkTask6().GenerateTask());
            allTasks.Add(5, new GkTask2().GenerateTask());

            allTasks.Add(17, new GkTaskTimeNew().GenerateTask());
            allTasks.Add(18, new GKTaskStepNew().GenerateTask());
            allTasks.Add(19, new GkTaskEndless().GenerateTask());
            allTasks.Add(20, new GKTaskClean().GenerateTask());
        }
        else
        {
            print(" init is ok");
        }
    }
    /// <summary>
    /// 每次进入游戏都会调用次初始化
    /// </summary>
    public void GameStartInit()
    {
        SetRun();
        curStep = 0;

        #region 解耦用的？必须引导
        // The stage number comes from the current FieldScene, so scene must already hold a
        // FieldScene here.
        curGkId = (ins.scene as FieldScene).curStageData.GetStageNo();

        // Without prefabs the method returns before choosing a list, leaving curTasks and needGuid
        // as they were.
        if (guiPrefabsArrays == null)
            return;

        int userUnlockStage = (int)PlayerConfig.GetInstance().curStageNo;

        if (allTasks[curGkId] != null)
        {
            needGuid = true;
            curTasks = allTasks[curGkId] as ArrayList;

            // Task objects are shared between plays, so each status goes back to init; otherwise
            // finished steps would be skipped at once.
            for (int i = 0; i < curTasks.Count; i++)
            {
                GuideTask task = (GuideTask)curTasks[i];
                task.Staus = TaskStatus.init;
            }
        }
        else
        {
            curTasks = null;
            needGuid = false;
        }
        #endregion
    }

    /// <summary>
    /// 后期必须引导，默认不引导
    /// </summary>
    /// <returns></returns>
    public bool NeedGuid()
    {
        // Unlike GameStartInit, this reads the stage from StageManager and only updates needGuid.
        int userUnlockStage = (int)PlayerConfig.GetInstance().curStageNo;
        int curLv = StageManager.GetInstance().GetCurStageData().GetStageNo();
        if (allTasks[curLv] != null)
        {
            needGuid = true;
        }
        else
        {
            needGuid = false;
        }
        return needGuid;
    }

    public void CheckOwnerGuideProp(PropManager.PropType itme)
    {
        // Tops the prop up to one when the player owns none, so the guide always has one to show.
        string id = SingletonTemplate<PropDAO>.Instance.GetPropIdByType(itme);
        int count = PlayerConfig.GetInstance().getNumForAnyType(id);
        if (count <= 0)
        {
            PropManager.Ins.addProp(itme, 1);
        }
    }

    void AddMaskLayer()
    {
        // Exceptions here, such as a missing scene, are ignored, so the task still runs.
        try
        {
            scene.GuideCanvas.gameObject.SetActive(true);
        }
        catch (Exception)
        {
        }

    }

    public void RemoveMaskLayer()
    {
        scene.GuideCanvas.gameObject.SetActive(false);
    }

    void SetRun()
    {
        if (scene == null)
            scene = Scene.instance;

        if (scene != null)
        {
            try
            {
                isRun = scene.isRun;
            }
            catch (Exception e)
            {
                Debug.LogWarning(e.ToString());
                isRun = false;
            }

        }
        else
        {
            isRun = false;
        }
    }

    /// <summary>
    /// Advances first, then hides the canvas and immediately tries the next step, so a next step
    /// whose condition already holds runs within the same call.
    /// </summary>
    public void NextTask()
    {
        curStep++;
        curStaus = TaskStatus.done;
        RemoveMaskLayer();
        RunGuide();
    }

    void RunGuide()
    {
        // With no list, or past the last step, the guide counts as finished.
        if (curTasks == null || curStep > curTasks.Count - 1)//引导完成
        {
            isRun = false;
            return;
        }

        GuideTask task = curTasks[curStep] as GuideTask;
        curStaus = task.Staus;
        switch (curStaus)
        {
            // A fresh task runs once its condition becomes true; until then it is polled every
            // third frame.
            case TaskStatus.init:
                {
                    if (task.condition != null && task.condition())
                    {
                        if (task.run != null)
                        {
                            AddMaskLayer();
                            task.Staus = task.run(this);
                        }

                    }
                    break;
                }
            case TaskStatus.running:
                {
                    // A running task is run again only while the guide canvas has exactly one
                    // child, and only if its condition still holds.
                    if (scene.GuideCanvas.transform.childCount != 1)
                    {
                        break;
                    }
                    if (task.condition != null && task.condition())
                    {
                        if (task.run != null)
                        {
                            AddMaskLayer();
                            task.Staus = task.run(this);
                        }
                    }
                    break;
                }
            // A task that reported done leads to NextTask, which recurses into RunGuide for the
            // following step.
            case TaskStatus.done:
                {
                    NextTask();
                    break;
                }
        }
    }

    void Update()
    {
        // The guide runs on frames whose count is divisible by 3, e.g. frames 3, 6 and 9.
        if (Time.frameCount % 3 != 0)//每3帧查询队列里的任务
        {
            return;
        }
        RunGuide();
    }
}
