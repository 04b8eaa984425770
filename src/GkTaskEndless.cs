/*
 * Builds the guide steps for an endless level that introduces the Hammer prop. run_1 grants the
 * prop and shows a localized limit hint once the inventory holds 5 items on an idle field, and
 * run_2 then shows a prop hint and lifts prop0 onto the guide canvas. run_3 removes that hint,
 * returns prop0, shows another overlay and lifts one grid cell onto the canvas. run_2_1 clears
 * that overlay and keeps running until the cell is gone and the field is idle. lastGameObj and
 * lastGrid carry objects from one run to the next, so these callbacks depend on being called in
 * list order.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GkTaskEndless : MonoBehaviour
{
    GameObject lastGameObj;
    Grid lastGrid;
    GameObject lastGridBg;
    /// <summary>
    /// The returned order is run_1, run_2, run_3, run_2_1, run_6; the task variable names do not
    /// follow that order.
    /// </summary>
    public ArrayList GenerateTask()
    {
        ArrayList tasks = new ArrayList();


        GuideTask task1 = new GuideTask();
        task1.condition = con_1;
        task1.run = run_1;

        GuideTask task22 = new GuideTask();
        task22.condition = con_2;
        task22.run = run_2;

        GuideTask task2_1 = new GuideTask();
        task2_1.condition = con_3;
        task2_1.run = run_3;

        GuideTask task2_2 = new GuideTask();
        task2_2.condition = con_2_1;
        task2_2.run = run_2_1;

        GuideTask task4 = new GuideTask();
        task4.condition = con_6;
        task4.run = run_6;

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

        bool con = false;
        // Exceptions in the lookup chain are logged and read as false.
        try
        {
            if (Field.ins != null
                && Field.ins.gridManager != null
                && Field.ins.gridManager.GetInventSize() == 5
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
        //出新道具
        GuiManager.ins.CheckOwnerGuideProp(PropManager.PropType.Hammer);
        //提示限制移动
        GameObject prefabObj = GameObject.Instantiate(manager.guiPrefabsArrays[27]);
        Transform canvas = (manager.scene as FieldScene).GuideCanvas.transform;
        UGUITool.Ins.addChild(prefabObj, canvas);

        Text wordDesc = prefabObj.transform.FindChild("wordDesc").GetComponent<Text>();
        wordDesc.text = MyLocalization.ins.Translate(AttributeTabel.GetString("endlessLimitTxt"));
        return TaskStatus.running;
    }
    #endregion
    bool con_2()
    {

        return true;
    }

    TaskStatus run_2(GuiManager manager)
    {
        //提示道具
        GameObject guideProp = GameObject.Instantiate(manager.guiPrefabsArrays[22]);
        Transform canvas = (manager.scene as FieldScene).GuideCanvas.transform;
        UGUITool.Ins.addChild(guideProp, canvas);
        // Stored so that run_3 can destroy this hint before it shows its own overlay.
        lastGameObj = guideProp;
        Text propDesc = guideProp.transform.FindChild("propDesc").GetComponent<Text>();
        propDesc.text = MyLocalization.ins.Translate(AttributeTabel.GetString("bombGuideTxt"));


        //道具置顶显示
        Field.ins.myScene.PropPanle.transform.FindChild("prop0").parent = canvas;

        manager.needNext = true;

        return TaskStatus.running;
    }

    bool con_3()
    {

        return true;
    }
    TaskStatus run_3(GuiManager manager)
    {
        Transform canvas = (manager.scene as FieldScene).GuideCanvas.transform;
        //销毁道具引导
        if (lastGameObj != null)
        {
            GameObject.Destroy(lastGameObj);
        }
        if (canvas.FindChild("prop0") != null)
        {
            canvas.FindChild("prop0").parent = Field.ins.myScene.PropPanle.transform;
        }

        GameObject prefabObj = GameObject.Instantiate(manager.guiPrefabsArrays[30]);
        UGUITool.Ins.addChild(prefabObj, canvas);
        lastGameObj = prefabObj;

        Grid curGridBG = null;
        // The cell at data[0,1] is read only when inventoryData has entries. If no Grid comes
        // back, lastGrid is left as it was and nothing is lifted.
        if (Field.ins.gridManager.inventoryData.Count > 0)
        {
            curGridBG = (Grid)Field.ins.gridManager.data[0, 1];
        }
        if (curGridBG != null)
        {
            curGridBG.transform.parent = canvas;
            lastGrid = curGridBG;
        }




        manager.needNext = true;

        return TaskStatus.running;
    }

    bool con_2_1()
    {

        return true;
    }
    TaskStatus run_2_1(GuiManager manager)
    {
        Transform canvas = (manager.scene as FieldScene).GuideCanvas.transform;
        //销毁道具引导
        if (lastGameObj != null)
        {
            GameObject.Destroy(lastGameObj);
        }

        // Unity's overloaded == makes a destroyed Grid compare equal to null. This step therefore
        // finishes, while the field is idle, either when no cell was lifted or once that cell's
        // object has been destroyed; otherwise it returns running.
        if (lastGrid == null && Field.ins.fsm.GetCurrentState().GetStateName().Equals(FieldState.FieldIdle.ToString()))
        {
            return TaskStatus.done;
        }
        return TaskStatus.running;


    }

    #region 结束游戏引导
    bool con_6()
    {
        bool con = false;
        try
        {
            // The cast and the btnArray access sit inside try, so a non-field scene or a failed
            // lookup yields false.
            if ((GuiManager.ins.scene as FieldScene).btnArray[1].activeInHierarchy)
            {
                con = true;
            }
        }
        catch (Exception)
        {
            con = false;
        }



        return con;
    }
    TaskStatus run_6(GuiManager manager)
    {
        GameObject guidePrefab = GameObject.Instantiate(manager.guiPrefabsArrays[29]);
        Transform canvas = (manager.scene as FieldScene).GuideCanvas.transform;
        UGUITool.Ins.addChild(guidePrefab, canvas);

        return TaskStatus.running;
    }
    #endregion
}
