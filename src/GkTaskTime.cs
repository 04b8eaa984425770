/*
 * Builds a five-step time-mode guide that highlights three grid cells one at a time. run_1 sets
 * isTimeGuide, shows the time hint and lifts Top_other_model onto the guide canvas, and run_2 puts
 * it back under TopPanle. Each of run_2, run_3 and run_4 shows an arrow overlay and moves one
 * inventory grid and one GridBg object into its showPanel and bgPanel. Each of run_3, run_4 and
 * run_5 first returns the previous pair to the object named Canvas and destroys the previous
 * overlay, with lastGameObj, lastGrid and lastGridBg carrying that pair between calls. The three
 * middle steps carry Map strings, and run_5 shows the final overlay and clears needGuid.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GkTaskTime : MonoBehaviour
{
    GameObject lastGameObj;
    Grid lastGrid;
    GameObject lastGridBg;
    /// <summary>
    /// Apart from con_1, every condition tests only that the inventory holds 4 items, so the
    /// conditions do not tell the steps apart. Each run method makes its own idle check.
    /// </summary>
    public ArrayList GenerateTask()
    {
        ArrayList tasks = new ArrayList();


        GuideTask task1 = new GuideTask();
        task1.condition = con_1;
        task1.run = run_1;

        GuideTask task22 = new GuideTask();
        task22.Map = "2,0";
        task22.condition = con_2;
        task22.run = run_2;

        GuideTask task2_1 = new GuideTask();
        task2_1.Map = "2,2";
        task2_1.condition = con_3;
        task2_1.run = run_3;

        GuideTask task2_2 = new GuideTask();
        task2_2.Map = "2,1";
        task2_2.condition = con_4;
        task2_2.run = run_4;

        GuideTask task4 = new GuideTask();
        task4.condition = con_5;
        task4.run = run_5;

        tasks.Add(task1);
        tasks.Add(task22);
        tasks.Add(task2_1);
        tasks.Add(task2_2);

        tasks.Add(task4);


        return tasks;
    }

    #region
    bool con_1()
    {

        // Requires both 4 inventory items and an idle field. Failures in the chain are logged and
        // read as false.
        bool con = false;
        try
        {
            if (Field.ins != null
                && Field.ins.gridManager != null
                && Field.ins.gridManager.GetInventSize() == 4
                && Field.ins.fsm.GetCurrentState().GetStateName() == FieldState.FieldIdle.ToString()
            )
            {
                con = true;
            }
        }
        catch (Exception e)
        {
            Debug.LogWarning(e.ToString());
            con = false;
        }

        return con;
    }
    TaskStatus run_1(GuiManager manager)
    {
        // This flag is set before the overlay appears, and nothing in this class resets it.
        manager.isTimeGuide = true;

        //提示时间流逝
        GameObject prefabObj = GameObject.Instantiate(manager.guiPrefabsArrays[25]);
        Transform canvas = (manager.scene as FieldScene).GuideCanvas.transform;
        UGUITool.Ins.addChild(prefabObj, canvas);

        //移动时间，stage背景
        Field.ins.myScene.Top_other_model.transform.parent = canvas;
        return TaskStatus.running;
    }
    #endregion
    bool con_2()
    {

        bool con = false;
        try
        {
            if (Field.ins != null
                && Field.ins.gridManager != null
                && Field.ins.gridManager.GetInventSize() == 4
            )
            {
                con = true;
            }
        }
        catch (Exception e)
        {
            Debug.LogWarning(e.ToString());
            con = false;
        }

        return con;
    }
    TaskStatus run_2(GuiManager manager)
    {
        // When the field is not idle, nothing here runs, including the restore of Top_other_model,
        // and running is returned.
        if (Field.ins.fsm.GetCurrentState().GetStateName() == FieldState.FieldIdle.ToString())
        {
            Field.ins.myScene.Top_other_model.transform.parent = Field.ins.myScene.TopPanle.transform;
            //提示道具
            GameObject TaskArrow = GameObject.Instantiate(manager.guiPrefabsArrays[26]);
            Transform canvas = (manager.scene as FieldScene).GuideCanvas.transform;
            UGUITool.Ins.addChild(TaskArrow, canvas);
            //道具置顶显示

            Transform curGrid = TaskArrow.transform.FindChild("showPanel");
            Transform bgGrid = TaskArrow.transform.FindChild("bgPanel");

            Grid curGridC = null;

            // inventoryData[0] is taken only when the list has entries; otherwise curGridC stays
            // null and no pair is moved.
            if (Field.ins.gridManager.inventoryData.Count > 0)
            {
                curGridC = (Grid)Field.ins.gridManager.inventoryData[0];
            }

            GameObject[] gridBgs = GameObject.FindGameObjectsWithTag("GridBg");
            // Picks the third element of the array that FindGameObjectsWithTag returns for GridBg.
            GameObject curGridBG = gridBgs[2];



            // The pair and the overlay are recorded only when both were found. Otherwise
            // lastGameObj keeps its old value and the next step has nothing of this call's to
            // restore, though needNext is still set.
            if (curGridBG != null && curGridC != null)
            {
                curGridC.transform.parent = curGrid;
                curGridBG.transform.parent = bgGrid;
                lastGameObj = TaskArrow;
                lastGrid = curGridC;
                lastGridBg = curGridBG;
            }
            manager.needNext = true;
        }
        return TaskStatus.running;

    }
    bool con_3()
    {

        bool con = false;
        try
        {
            if (Field.ins != null
                && Field.ins.gridManager != null
                && Field.ins.gridManager.GetInventSize() == 4
            )
            {
                con = true;
            }
        }
        catch (Exception e)
        {
            Debug.LogWarning(e.ToString());
            con = false;
        }

        return con;
    }
    TaskStatus run_3(GuiManager manager)
    {
        //销毁道具引导
        if (lastGameObj != null)
        {
            Transform canvas = GameObject.Find("Canvas").transform;
            //当前game格子背景，及格子
            lastGridBg.transform.parent = canvas;
            lastGrid.transform.parent = canvas;

            GameObject.Destroy(lastGameObj);

        }

        // Same idle guard and display as run_2, but using prefab 27, inventoryData[1] and the
        // tenth GridBg-tagged object.
        if (Field.ins.fsm.GetCurrentState().GetStateName() == FieldState.FieldIdle.ToString())
        {
            //提示道具
            GameObject TaskArrow = GameObject.Instantiate(manager.guiPrefabsArrays[27]);
            Transform canvas = (manager.scene as FieldScene).GuideCanvas.transform;
            UGUITool.Ins.addChild(TaskArrow, canvas);
            //道具置顶显示

            Transform curGrid = TaskArrow.transform.FindChild("showPanel");
            Transform bgGrid = TaskArrow.transform.FindChild("bgPanel");
            Grid curGridC = null;
            if (Field.ins.gridManager.inventoryData.Count > 0)
            {
                curGridC = (Grid)Field.ins.gridManager.inventoryData[1];
            }

            //bg显示
            GameObject[] gridBgs = GameObject.FindGameObjectsWithTag("GridBg");
            GameObject curGridBG = gridBgs[9];
            //当前game格子背景，及格子
            if (curGridBG != null && curGridC != null)
            {
                curGridC.transform.parent = curGrid;
                curGridBG.transform.parent = bgGrid;
                lastGameObj = TaskArrow;
                lastGrid = curGridC;
                lastGridBg = curGridBG;
            }


            manager.needNext = true;
        }

        return TaskStatus.running;

    }

    bool con_4()
    {

        bool con = false;
        try
        {
            if (Field.ins != null
                && Field.ins.gridManager != null
                && Field.ins.gridManager.GetInventSize() == 4
            )
            {
                con = true;
            }
        }
        catch (Exception e)
        {
            Debug.LogWarning(e.ToString());
            con = false;
        }

        return con;
    }
    TaskStatus run_4(GuiManager manager)
    {
        //销毁道具引导
        if (lastGameObj != null)
        {
            Transform canvas = GameObject.Find("Canvas").transform;
            //当前game格子背景，及格子
            lastGridBg.transform.parent = canvas;
            lastGrid.transform.parent = canvas;

            GameObject.Destroy(lastGameObj);

        }

        // Shows prefab 28 with inventoryData[0] and the sixth GridBg-tagged object, again only on
        // an idle field.
        if (Field.ins.fsm.GetCurrentState().GetStateName() == FieldState.FieldIdle.ToString())
        {
            //提示道具
            GameObject TaskArrow = GameObject.Instantiate(manager.guiPrefabsArrays[28]);
            Transform canvas = (manager.scene as FieldScene).GuideCanvas.transform;
            UGUITool.Ins.addChild(TaskArrow, canvas);
            //道具置顶显示

            Transform curGrid = TaskArrow.transform.FindChild("showPanel");
            Transform bgGrid = TaskArrow.transform.FindChild("bgPanel");
            Grid curGridC = null;
            if (Field.ins.gridManager.inventoryData.Count > 0)
            {
                curGridC = (Grid)Field.ins.gridManager.inventoryData[0];
            }

            //bg显示
            GameObject[] gridBgs = GameObject.FindGameObjectsWithTag("GridBg");
            GameObject curGridBG = gridBgs[5];

            //当前game格子背景，及格子
            if (curGridBG != null && curGridC != null)
            {
                curGridC.transform.parent = curGrid;
                curGridBG.transform.parent = bgGrid;
                lastGameObj = TaskArrow;
                lastGrid = curGridC;
                lastGridBg = curGridBG;
            }


            manager.needNext = true;
        }

        return TaskStatus.running;
    }
    bool con_5()
    {

        bool con = false;
        try
        {
            if (Field.ins != null
                && Field.ins.gridManager != null
                && Field.ins.gridManager.GetInventSize() == 4
            )
            {
                con = true;
            }
        }
        catch (Exception e)
        {
            Debug.LogWarning(e.ToString());
            con = false;
        }

        return con;
    }
    TaskStatus run_5(GuiManager manager)
    {
        //销毁道具引导
        if (lastGameObj != null)
        {
            Transform canvas = GameObject.Find("Canvas").transform;
            //当前game格子背景，及格子
            lastGridBg.transform.parent = canvas;
            lastGrid.transform.parent = canvas;

            GameObject.Destroy(lastGameObj);

        }

        // This step never sets needNext and always returns running, whether or not the field is
        // idle.
        if (Field.ins.fsm.GetCurrentState().GetStateName() == FieldState.FieldIdle.ToString())
        {
            //提示最后设计的库存格子
            GameObject guideExport = GameObject.Instantiate(manager.guiPrefabsArrays[29]);
            Transform canvas = (manager.scene as FieldScene).GuideCanvas.transform;
            UGUITool.Ins.addChild(guideExport, canvas);
            // Turns off needGuid once the final overlay shows.
            GuiManager.ins.needGuid = false;
        }

        return TaskStatus.running;

    }


}
