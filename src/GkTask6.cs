/*
 * Builds a five-step guide sequence for a field level. It masks every prop slot, shows a first
 * hint overlay, and shows a second once the inventory holds exactly 1 item. When the field is idle
 * with an empty inventory and grid, it ends the level, then shows a closing overlay when the
 * second field button is active. Unlike the other steps, run_4 shows nothing: it drives the field
 * FSM straight to FieldOver and returns done. The list puts con_4/run_4 ahead of con_3/run_3, so
 * the state change precedes the closing overlay in the returned order.
 */
using System;
using System.Collections;
using UnityEngine;

public class GkTask6 : MonoBehaviour
{

    /// <summary>
    /// task3 wraps con_4/run_4 and task4 wraps con_3/run_3. The order of Add calls below, not the
    /// method names, sets the order of the returned steps.
    /// </summary>
    public ArrayList GenerateTask()
    {
        ArrayList tasks = new ArrayList();


        GuideTask task0 = new GuideTask();
        task0.condition = con_0;
        task0.run = run_0;

        GuideTask task1 = new GuideTask();
        task1.condition = con_1;
        task1.run = run_1;

        GuideTask task2 = new GuideTask();
        task2.condition = con_2;
        task2.run = run_2;

        GuideTask task3 = new GuideTask();
        task3.condition = con_4;
        task3.run = run_4;

        GuideTask task4 = new GuideTask();
        task4.condition = con_3;
        task4.run = run_3;

        tasks.Add(task0);
        tasks.Add(task1);
        tasks.Add(task2);
        tasks.Add(task3);
        tasks.Add(task4);

        return tasks;
    }



    #region
    bool con_0()
    {
        return true;
    }
    TaskStatus run_0(GuiManager manager)
    {

        // Creates one isMask instance per entry of propPorItems, shifted to local x = -4. An empty
        // array adds nothing, and the step still returns done.
        Transform[] propItems = Field.ins.myScene.propPorItems;
        for (int i = 0; i < propItems.Length; i++)
        {
            GameObject prefabObj = GameObject.Instantiate(ResManager.GetInstance().Load("isMask") as GameObject);
            UGUITool.Ins.addChild(prefabObj, propItems[i]);
            prefabObj.transform.localPosition = new Vector3(-4, 0, 0);
        }

        return TaskStatus.done;
    }
    #endregion

    #region
    bool con_1()
    {
        return true;
    }
    TaskStatus run_1(GuiManager manager)
    {
        //提示所有物件全闪烁
        GameObject guidePrefab = GameObject.Instantiate(manager.guiPrefabsArrays[13]);
        Transform canvas = (manager.scene as FieldScene).GuideCanvas.transform;
        UGUITool.Ins.addChild(guidePrefab, canvas);
        return TaskStatus.running;
    }
    #endregion
    #region
    /// <summary>
    /// Any exception is swallowed without logging, so every failure reads as false.
    /// </summary>
    bool con_2()
    {
        bool con = false;
        try
        {
            if (Field.ins != null
                && Field.ins.gridManager != null
                && Field.ins.gridManager.GetInventSize() == 1
            )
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
    TaskStatus run_2(GuiManager manager)
    {
        GameObject guidePrefab = GameObject.Instantiate(manager.guiPrefabsArrays[14]);
        Transform canvas = (manager.scene as FieldScene).GuideCanvas.transform;
        UGUITool.Ins.addChild(guidePrefab, canvas);
        return TaskStatus.running;
    }
    #endregion
    #region
    bool con_4()
    {
        // For example, an idle field with inventory size 0 and dataSize 0 gives true; one item
        // left in either count gives false.
        if (Field.ins.fsm.GetCurrentState().GetStateName() == FieldState.FieldIdle.ToString()
            && Field.ins != null && Field.ins.gridManager != null
            && Field.ins.gridManager.GetInventSize() == 0
            && Field.ins.gridManager.dataSize == 0
            )
        {
            return true;
        }
        return false;
    }
    TaskStatus run_4(GuiManager manager)
    {
        // Returns done right after the state change, so this step waits on no player action.
        Field.ins.fsm.ChangeState(FieldState.FieldOver.ToString());
        return TaskStatus.done;
    }
    #endregion
    #region
    bool con_3()
    {
        if ((GuiManager.ins.scene as FieldScene).btnArray[1].activeInHierarchy)
        {
            return true;
        }
        return false;
    }
    TaskStatus run_3(GuiManager manager)
    {
        GameObject guidePrefab = GameObject.Instantiate(manager.guiPrefabsArrays[15]);
        Transform canvas = (manager.scene as FieldScene).GuideCanvas.transform;
        UGUITool.Ins.addChild(guidePrefab, canvas);

        // Buttons are found by name among active objects, and any that are not found are skipped.
        // For each button found, both its Button interactable flag and its script component are
        // switched off.
        GameObject resetBtn = GameObject.Find("Reset");
        GameObject shareBtn = GameObject.Find("Button_Share");
        if (resetBtn != null)
        {
            resetBtn.GetComponent<UnityEngine.UI.Button>().interactable = false;
            resetBtn.GetComponent<ResetGame>().enabled = false;
        }
        if (shareBtn != null)
        {
            shareBtn.GetComponent<UnityEngine.UI.Button>().interactable = false;
            shareBtn.GetComponent<Button_ShareSuccess>().enabled = false;
        }
        return TaskStatus.running;
    }
    #endregion
}
