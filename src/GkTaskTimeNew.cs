/*
 * Builds the seven-step guide sequence that GuiManager plays for the timed mode stage. Each step
 * pairs a start condition with a run method that spawns a prompt from manager.guiPrefabsArrays
 * onto the guide canvas. Steps hand objects to each other through the instance fields: one run
 * lifts a prop button or grid cell onto the guide canvas and records its popup, and the next run
 * destroys that popup and puts the lifted object back. Most runs return running, so a step ends
 * only when something calls GuiManager.NextTask; run_5_1 returns done, so the manager advances on
 * its own. The list order in GenerateTask is therefore the required play order.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

public class GkTaskTimeNew : MonoBehaviour
{
    /// <summary>
    /// Popup spawned by the latest step; the following step destroys it before creating its own.
    /// </summary>
    GameObject lastGameObj = null;
    /// <summary>
    /// Grid cell lifted onto the guide canvas by run_4 and handed back by run_5.
    /// </summary>
    Grid lastGrid = null;
    GameObject lastGridBg = null;

    #region <Task> 大量构建 ok
    /// <summary>
    /// All seven tasks are created with id 0 and bound to this instance, so their delegates share
    /// lastGameObj and lastGrid; GuiManager keeps the returned list for the whole session and
    /// resets the statuses itself.
    /// </summary>
    public ArrayList GenerateTask()
    {
        ArrayList tasks = new ArrayList();
        GuideTask task1 = new GuideTask(0);
        task1.condition = con_1;
        task1.run = run_1;

        GuideTask task2 = new GuideTask(0);
        task2.condition = con_2;
        task2.run = run_2;

        GuideTask task3 = new GuideTask(0);
        task3.condition = con_3;
        task3.run = run_3;

        GuideTask task4 = new GuideTask(0);
        task4.condition = con_4;
        task4.run = run_4;

        GuideTask task5 = new GuideTask(0);
        task5.condition = con_5;
        task5.run = run_5;

        GuideTask task5_1 = new GuideTask(0);
        task5_1.condition = con_5_1;
        task5_1.run = run_5_1;

        GuideTask task6 = new GuideTask(0);
        task6.condition = con_6;
        task6.run = run_6;

        tasks.Add(task1);
        tasks.Add(task2);
        tasks.Add(task3);
        tasks.Add(task4);
        tasks.Add(task5);
        tasks.Add(task5_1);
        tasks.Add(task6);
        return tasks;
    }

    #region zPos
    /// <summary>
    /// 开局初始化引导
    /// </summary>
    bool con_1()
    {
        // True only when the field, grid manager and state machine exist, the inventory size is 4
        // and the field is idle; any exception in the chain counts as not ready.
        bool result = false;
        try
        {
            if (Field.ins != null &&
                Field.ins.gridManager != null &&
                Field.ins.gridManager.GetInventSize() == 4 &&
                Field.ins.fsm != null &&
                Field.ins.fsm.GetCurrentState().GetStateName() == FieldState.FieldIdle.ToString()
                )
            {
                result = true;
            }

        }
        catch (System.Exception e)
        {
            Debug.LogWarning(e.ToString());
            result = false;
        }

        return result;
    }

    /// <summary>
    /// Makes sure the player holds at least one Time and one Bomb prop, and marks the timer guide
    /// as active.
    /// </summary>
    TaskStatus run_1(GuiManager manager)
    {
        GuiManager.ins.CheckOwnerGuideProp(PropManager.PropType.Time);
        GuiManager.ins.CheckOwnerGuideProp(PropManager.PropType.Bomb);
        manager.isTimeGuide = true;

        GameObject obj = null;
        try
        {
            // If creating prefab 27 throws while the array exists but that entry is null, prefab 6
            // is used instead.
            obj = GameObject.Instantiate(manager.guiPrefabsArrays[27]);
        }
        catch (System.Exception e)
        {
            Util.LogError(e.ToString());
            if (manager.guiPrefabsArrays != null
                && manager.guiPrefabsArrays[27] == null)
            {
                obj = GameObject.Instantiate(manager.guiPrefabsArrays[6]);
            }
            Util.LogError(obj.name);
        }

        Transform parent = (manager.scene as FieldScene).GuideCanvas.transform;
        UGUITool.Ins.addChild(obj, parent);
        Text desc = obj.transform.FindChild("wordDesc").GetComponent<Text>();
        // Fills the popup's wordDesc label with the translated timeLimitTxt string.
        desc.text = MyLocalization.ins.Translate(AttributeTabel.GetString("timeLimitTxt"));

        return TaskStatus.running;
    }

    /// <summary>
    /// Conditions 2 to 5_1 are always true, so each of these steps starts as soon as the previous
    /// one hands over.
    /// </summary>
    bool con_2()
    {
        bool result = false;
        result = true;
        return result;
    }

    /// <summary>
    /// Shows prefab 22 and lifts prop0 out of the prop panel into the guide canvas; run_3 puts it
    /// back.
    /// </summary>
    TaskStatus run_2(GuiManager manager)
    {
        GameObject obj = GameObject.Instantiate(manager.guiPrefabsArrays[22]);
        Transform parent = (manager.scene as FieldScene).GuideCanvas.transform;
        UGUITool.Ins.addChild(obj, parent);
        lastGameObj = obj;
        Text desc = obj.transform.FindChild("propDesc").GetComponent<Text>();
        desc.text = MyLocalization.ins.Translate(AttributeTabel.GetString("timeGuideTxt"));
        Field.ins.myScene.PropPanle.transform.FindChild("prop0").parent = parent;

        manager.needNext = true;
        return TaskStatus.running;
    }

    bool con_3()
    {
        bool result = false;
        result = true;
        return result;
    }

    /// <summary>
    /// Clears step 2's popup and returns prop0; only if the field is idle does it introduce prop1
    /// the same way, with prefab 20.
    /// </summary>
    TaskStatus run_3(GuiManager manager)
    {
        Transform parent = (manager.scene as FieldScene).GuideCanvas.transform;
        if (lastGameObj != null)
        {
            GameObject.Destroy(lastGameObj);
        }
        // This check limits the time bonus to one grant: once prop0 is back in the prop panel, a
        // rerun finds nothing here.
        if (parent.FindChild("prop0") != null)
        {
            parent.FindChild("prop0").parent = Field.ins.myScene.PropPanle.transform;
            Text txt = Field.ins.myScene.Top_left_time_Txt;
            // The top-left timer text is parsed as whole seconds and raised by 10, e.g. " 35 "
            // becomes "45"; text that is not a plain integer makes int.Parse throw.
            int seconds = int.Parse(txt.text.Trim());
            txt.text = (seconds + 10).ToString();
        }

        if (Field.ins.fsm.GetCurrentState().GetStateName() == FieldState.FieldIdle.ToString())
        {
            GameObject obj = GameObject.Instantiate(manager.guiPrefabsArrays[20]);
            UGUITool.Ins.addChild(obj, parent);
            Text desc = obj.transform.FindChild("propDesc").GetComponent<Text>();
            desc.text = MyLocalization.ins.Translate(AttributeTabel.GetString("hammerGuideTxt"));
            Field.ins.myScene.PropPanle.transform.FindChild("prop1").parent = parent;
            manager.needNext = true;
            lastGameObj = obj;
        }
        return TaskStatus.running;
    }

    bool con_4()
    {
        bool result = false;
        result = true;
        return result;
    }

    /// <summary>
    /// Clears step 3's popup and returns prop1; when idle, it shows prefab 28 and lifts the grid
    /// cell at data[0, 1], but only while inventoryData is not empty.
    /// </summary>
    TaskStatus run_4(GuiManager manager)
    {
        Transform parent = (manager.scene as FieldScene).GuideCanvas.transform;
        if (lastGameObj != null)
        {
            GameObject.Destroy(lastGameObj);
        }
        if (parent.FindChild("prop1") != null)
        {
            parent.FindChild("prop1").parent = Field.ins.myScene.PropPanle.transform;
        }

        if (Field.ins.fsm.GetCurrentState().GetStateName() == FieldState.FieldIdle.ToString())
        {
            GameObject obj = GameObject.Instantiate(manager.guiPrefabsArrays[28]);
            UGUITool.Ins.addChild(obj, parent);
            lastGameObj = obj;
            Grid gridOne = null;
            if (Field.ins.gridManager.inventoryData.Count > 0)
            {
                // The element is cast to Grid, so data[0, 1] must hold a Grid or null.
                gridOne = (Grid)Field.ins.gridManager.data[0, 1];
            }
            if (gridOne != null)
            {
                gridOne.transform.parent = parent;
                lastGrid = gridOne;
            }
            manager.needNext = true;
        }
        return TaskStatus.running;
    }

    bool con_5()
    {
        bool result = false;
        result = true;
        return result;
    }

    /// <summary>
    /// Returns the lifted grid, when step four lifted one, to the object named "Canvas".
    /// </summary>
    TaskStatus run_5(GuiManager manager)
    {
        // The lifted grid goes to the object named Canvas, not back to PropPanle, and this happens
        // only while a popup reference is still held.
        if (lastGameObj != null)
        {
            Transform parent = GameObject.Find("Canvas").transform;
            if (lastGrid != null)
                lastGrid.transform.parent = parent;
            GameObject.Destroy(lastGameObj);
        }
        if (Field.ins.fsm.GetCurrentState().GetStateName() == FieldState.FieldIdle.ToString())
        {
            // The closing prompt reuses prefab 6 and writes timeUpTxt into its Gk2_1Txt label.
            GameObject obj = GameObject.Instantiate(manager.guiPrefabsArrays[6]);
            Transform parent = (manager.scene as FieldScene).GuideCanvas.transform;
            UGUITool.Ins.addChild(obj, parent);
            Text desc = obj.transform.FindChild("Gk2_1Txt").GetComponent<Text>();
            desc.text = MyLocalization.ins.Translate(AttributeTabel.GetString("timeUpTxt"));
        }
        return TaskStatus.running;
    }
    bool con_5_1()
    {
        bool result = false;
        result = true;
        return result;
    }
    /// <summary>
    /// Ends the timer guide without showing a popup; returning done lets the next RunGuide tick
    /// call NextTask and move on to step 6.
    /// </summary>
    TaskStatus run_5_1(GuiManager manager)
    {
        manager.isTimeGuide = false;
        return TaskStatus.done;
    }

    bool con_6()
    {
        // Step 6 waits until the second entry of the scene's btnArray is active in the hierarchy.
        FieldScene fs = GuiManager.ins.scene as FieldScene;
        if (fs.btnArray[1].activeInHierarchy)
            return true;

        return false;
    }
    /// <summary>
    /// Shows prefab 29 and stays running; nothing in this method advances past it.
    /// </summary>
    TaskStatus run_6(GuiManager manager)
    {
        GameObject obj = GameObject.Instantiate(manager.guiPrefabsArrays[29]);
        Transform parent = (manager.scene as FieldScene).GuideCanvas.transform;
        UGUITool.Ins.addChild(obj, parent);
        return TaskStatus.running;
    }
    #endregion zPos
    #endregion zPos
}
