/*
 * Builds five guide steps for another level in the same condition-and-run form. First all prop
 * slots are masked, then overlays 5 to 8 follow in turn as the board's inventory and data counts
 * change and button 1 of btnArray appears. Conditions that read the field catch every exception
 * and answer false. The last step also turns off the Reset and Share buttons. Each run only adds
 * its own overlay, so no state is kept between steps.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class GkTask3
{
    public GkTask3()
    { }

    #region generate task

    public ArrayList GenerateTask()
    {
        // Tasks go into the list as task0 to task4, each built with GuideTask(0).
        ArrayList tasks = new ArrayList();
        GuideTask task0 = new GuideTask(0);//屏蔽所有道具
        task0.condition = con_0;
        task0.run = run_0;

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
        tasks.Add(task0);
        tasks.Add(task1);
        tasks.Add(task2);
        tasks.Add(task3);
        tasks.Add(task4);
        return tasks;
    }
    bool con_0()
    {
        return true;
    }
    TaskStatus run_0(GuiManager manager)
    {
        // Same masking as the other levels: one isMask instance per prop slot, 4 units left of the
        // slot's origin, then done.
        Transform[] propItems = Field.ins.myScene.propPorItems;
        for (int i = 0; i < propItems.Length; i++)
        {
            GameObject propFlag = UnityEngine.Object.Instantiate(ResManager.GetInstance().Load("isMask") as GameObject) as GameObject;
            UGUITool.Ins.addChild(propFlag, propItems[i]);
            propFlag.transform.localPosition = new Vector3(-4f, 0f, 0f);
        }
        return TaskStatus.done;
    }
    bool con_1()
    {
        return true;
    }
    TaskStatus run_1(GuiManager manager)
    {
        // Shows overlay 5 as soon as the step is reached, since con_1 always returns true.
        GameObject obj = UnityEngine.Object.Instantiate(manager.guiPrefabsArrays[5]) as GameObject;
        Transform parent = (manager.scene as FieldScene).GuideCanvas.transform;
        UGUITool.Ins.addChild(obj, parent);
        return TaskStatus.running;
    }
    bool con_2()
    {
        // True when GetInventSize is 1; a null gridManager gives false, and any exception is also
        // read as false.
        bool result = false;
        try
        {
            if (Field.ins.gridManager != null && Field.ins.gridManager.GetInventSize() == 1)
            {
                result = true;
            }
        }
        catch (System.Exception e)
        {
            result = false;
        }
        return result;
    }
    TaskStatus run_2(GuiManager manager)
    {
        GameObject obj = UnityEngine.Object.Instantiate(manager.guiPrefabsArrays[6]) as GameObject;
        Transform parent = (manager.scene as FieldScene).GuideCanvas.transform;
        UGUITool.Ins.addChild(obj, parent);
        return TaskStatus.running;
    }
    bool con_3()
    {
        // Returns true straight from inside the try when the field is idle with inventory and
        // dataSize both 0; every other path returns false.
        bool result = false;
        try
        {
            if (Field.ins.fsm.GetCurrentState().GetStateName() == FieldState.FieldIdle.ToString() && Field.ins.gridManager.GetInventSize() == 0 && Field.ins.gridManager.dataSize == 0)
            {
                return true;
            }
        }
        catch (System.Exception e)
        {
            result = false;
        }
        return result;
    }
    TaskStatus run_3(GuiManager manager)
    {
        GameObject obj = UnityEngine.Object.Instantiate(manager.guiPrefabsArrays[7]) as GameObject;
        Transform parent = (manager.scene as FieldScene).GuideCanvas.transform;
        UGUITool.Ins.addChild(obj, parent);
        return TaskStatus.running;
    }
    bool con_4()
    {
        // True once button 1 of the scene's btnArray is active; if the scene isn't a FieldScene,
        // the cast gives null, the access throws inside the try, and the result is false.
        bool result = false;
        try
        {
            if ((GuiManager.ins.scene as FieldScene).btnArray[1].activeInHierarchy)
            {
                return true;
            }
        }
        catch (System.Exception e)
        {
            result = false;
        }
        return result;
    }
    TaskStatus run_4(GuiManager manager)
    {
        // Shows overlay 8, then locks the Reset and Share buttons found by name.
        GameObject obj = UnityEngine.Object.Instantiate(manager.guiPrefabsArrays[8]) as GameObject;
        Transform parent = (manager.scene as FieldScene).GuideCanvas.transform;
        UGUITool.Ins.addChild(obj, parent);
        GameObject btnReset = GameObject.Find("Reset");
        GameObject btnShare = GameObject.Find("Button_Share");
        // Each button is turned off in two ways, through its Button interactable flag and its own
        // click component, and a button not found by name is skipped.
        if (btnReset != null)
        {
            btnReset.GetComponent<Button>().interactable = false;
            btnReset.GetComponent<ResetGame>().enabled = false;

        }
        if (btnShare != null)
        {
            btnShare.GetComponent<Button>().interactable = false;
            btnShare.GetComponent<Button_ShareSuccess>().enabled = false;
        }
        return TaskStatus.running;
    }

    #endregion
}
