/*
 * Builds five guide steps for a level whose guide points at the undo button, in the same
 * condition-and-run form as the other levels. After the prop slots are masked, overlay 12 appears
 * at inventory size 2. Overlay 13 is aligned to BtnUndo in some board states, overlay 14 follows a
 * cleared board and overlay 15 follows button 2 of btnArray. Only run_2 can finish without showing
 * anything: it returns done when its state checks fail, and it adds its overlay only while the
 * guide canvas holds a single child.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class GkTask4
{
    public GkTask4()
    {
    }
    #region generate task
    public ArrayList GenerateTask()
    {
        // The list holds task0, task1, task2, task4 and task5 in that order.
        ArrayList tasks = new ArrayList();
        GuideTask task0 = new GuideTask(0);
        task0.condition = con_0;
        task0.run = run_0;
        GuideTask task1 = new GuideTask(0);
        task1.condition = con_1;
        task1.run = run_1;
        GuideTask task2 = new GuideTask(0);
        task2.condition = con_2;
        task2.run = run_2;
        GuideTask task4 = new GuideTask(0);
        task4.condition = con_4;
        task4.run = run_4;
        GuideTask task5 = new GuideTask(0);
        task5.condition = con_5;
        task5.run = run_5;
        tasks.Add(task0);
        tasks.Add(task1);
        tasks.Add(task2);
        tasks.Add(task4);
        tasks.Add(task5);
        return tasks;
    }
    bool con_0()
    {
        return true;
    }
    TaskStatus run_0(GuiManager manager)
    {
        // Masks every prop slot with its own isMask copy, 4 units left of the slot's origin, and
        // returns done.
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
        // True when GetInventSize is 2, with any exception read as false.
        bool result = false;
        try
        {
            if (Field.ins.gridManager != null && Field.ins.gridManager.GetInventSize() == 2)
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
    TaskStatus run_1(GuiManager manager)
    {
        GameObject obj = UnityEngine.Object.Instantiate(manager.guiPrefabsArrays[12]) as GameObject;
        Transform parent = (manager.scene as FieldScene).GuideCanvas.transform;
        UGUITool.Ins.addChild(obj, parent);
        return TaskStatus.running;
    }
    bool con_2()
    {
        // Only in the idle state: true for inventory 1 or 0 with dataSize 0, otherwise true when
        // inventory is 2 and the cell at data[0, 1] exists and its own state machine is Idle;
        // inventory 2 with data[0, 1] empty gives false.
        bool result = false;
        try
        {
            if (Field.ins.fsm.GetCurrentState().GetStateName() == FieldState.FieldIdle.ToString())
            {
                // Here && binds tighter than ||, so this reads as (inventory 1 and dataSize 0) or
                // (inventory 0 and dataSize 0).
                if (Field.ins.gridManager.GetInventSize() == 1 && Field.ins.gridManager.dataSize == 0
                    || Field.ins.gridManager.GetInventSize() == 0 && Field.ins.gridManager.dataSize == 0)
                {
                    return true;
                }
                else
                {
                    Grid grid_0_1 = Field.ins.gridManager.data[0, 1] as Grid;
                    if (Field.ins.gridManager.GetInventSize() == 2 && grid_0_1 != null
                     && grid_0_1.fsm.GetCurrentState().GetStateName() == GridState.Idle.ToString())
                    {
                        return true;
                    }
                }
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
        // Inventory 0 with dataSize 0 passes con_2 but not this test, so that case returns done
        // with no overlay; for inventory 2 this test only needs data[0, 1] to be non-null, not
        // idle.
        if (
            (Field.ins.gridManager.GetInventSize() == 1 && Field.ins.gridManager.dataSize == 0)
            || (Field.ins.gridManager.GetInventSize() == 2 && Field.ins.gridManager.data[0, 1] != null)
            )
        {
            // The overlay and the undo-button swap happen only while the guide canvas has exactly
            // one child; otherwise the method just returns running.
            if ((manager.scene as FieldScene).GuideCanvas.transform.childCount == 1)
            {
                GameObject obj = UnityEngine.Object.Instantiate(manager.guiPrefabsArrays[13]) as GameObject;
                Transform parent = (manager.scene as FieldScene).GuideCanvas.transform;
                UGUITool.Ins.addChild(obj, parent);
                //撤销按钮黑色转换
                Vector3 pos1 = Camera.main.WorldToScreenPoint(GameObject.Find("BtnUndo").transform.position);
                Vector3 pos2 = Camera.main.WorldToScreenPoint(GameObject.Find("BtnUndoFresh").transform.position);
                // Both points are screen pixels; per rescales their gap by 640 over Screen.width,
                // for example 0.5 on a 1280-wide screen, before it is added to BtnUndoFresh's
                // local position, and BtnUndo is then hidden.
                float per = 640f / Screen.width;
                GameObject.Find("BtnUndoFresh").transform.localPosition += (pos1 - pos2) * per;
                GameObject.Find("BtnUndo").SetActive(false);
            }
            return TaskStatus.running;
        }
        return TaskStatus.done;
    }
    bool con_4()
    {
        // True when the field is idle with dataSize and inventory both 0, any exception giving
        // false.
        bool result = false;
        try
        {
            if (Field.ins.fsm.GetCurrentState().GetStateName() == FieldState.FieldIdle.ToString() && Field.ins.gridManager.dataSize == 0 && Field.ins.gridManager.GetInventSize() == 0)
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
        // Shows overlay 14 on the guide canvas and returns running.
        GameObject obj = UnityEngine.Object.Instantiate(manager.guiPrefabsArrays[14]) as GameObject;
        Transform parent = (manager.scene as FieldScene).GuideCanvas.transform;
        UGUITool.Ins.addChild(obj, parent);
        return TaskStatus.running;
    }
    bool con_5()
    {
        // True once button 2 of btnArray is active in the hierarchy, where the other levels wait
        // on button 1.
        bool result = false;
        try
        {
            if ((GuiManager.ins.scene as FieldScene).btnArray[2].activeInHierarchy)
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
    TaskStatus run_5(GuiManager manager)
    {
        // Shows overlay 15 and deactivates the object named next; GameObject.Find only finds
        // active objects, so next must be active when this step runs.
        GameObject obj = UnityEngine.Object.Instantiate(manager.guiPrefabsArrays[15]) as GameObject;
        Transform parent = (manager.scene as FieldScene).GuideCanvas.transform;
        UGUITool.Ins.addChild(obj, parent);
        GameObject.Find("next").SetActive(false);
        return TaskStatus.running;
    }
    #endregion
}
