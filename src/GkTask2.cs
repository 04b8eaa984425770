/*
 * Builds the guide steps for one level as a list of GuideTask objects, each pairing a condition
 * delegate with a run delegate. Most run methods put an overlay prefab from
 * manager.guiPrefabsArrays on the field scene's GuideCanvas. Where an element is highlighted, they
 * also move a prop slot, a grid or a board cell under that canvas. The three fields carry the
 * overlay and the raised objects forward, so the next step can destroy the overlay and put the
 * objects back; each run undoes what the run before it in the list moved, so the runs depend on
 * that order. The last two steps work in the GKScene through NewGameController instead of
 * FieldScene.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class GkTask2
{
    /// <summary>
    /// Overlay made by the latest step that still needs removing; run_4, run_5, run_6, run_7, run_8
    /// and run_11 destroy it when it is not null.
    /// </summary>
    GameObject lastGameObj;
    ///如果改变了评分盘或者格盘的父节点，将记录，下一步处理中还原
    //评分盘
    Grid lastGrid;
    //格盘的背景板
    GameObject lastGridBg;
    public GkTask2()
    { }
    #region generate task
    /// <summary>
    /// Thirteen tasks are added, task0 to task12 in that order; each is built with GuideTask(0),
    /// then gets its condition and run delegate.
    /// </summary>
    public ArrayList GenerateTask()
    {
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
        GuideTask task3 = new GuideTask(0);
        task3.condition = con_3;
        task3.run = run_3;
        GuideTask task4 = new GuideTask(0);
        task4.condition = con_4;
        task4.run = run_4;
        GuideTask task5 = new GuideTask(0);
        task5.condition = con_5;
        task5.run = run_5;
        GuideTask task6 = new GuideTask(0);
        task6.condition = con_6;
        task6.run = run_6;
        GuideTask task7 = new GuideTask(0);
        task7.condition = con_7;
        task7.run = run_7;
        GuideTask task8 = new GuideTask(0);
        task8.condition = con_8;
        task8.run = run_8;
        GuideTask task8_1 = new GuideTask(0);
        task8_1.condition = con_8_1;
        task8_1.run = run_8_1;
        GuideTask task9 = new GuideTask(0);
        task9.condition = con_9;
        task9.run = run_9;
        GuideTask task10 = new GuideTask(0);
        task10.condition = con_10;
        task10.run = run_10;
        GuideTask task11 = new GuideTask(0);
        task11.condition = con_11;
        task11.run = run_11;
        GuideTask task12 = new GuideTask(0);
        task12.condition = con_12;
        task12.run = run_12;
        tasks.Add(task0);
        tasks.Add(task1);
        tasks.Add(task2);
        tasks.Add(task3);
        tasks.Add(task4);
        tasks.Add(task5);
        tasks.Add(task6);
        tasks.Add(task7);
        tasks.Add(task8);
        tasks.Add(task9);
        tasks.Add(task10);
        tasks.Add(task11);
        tasks.Add(task12);
        return tasks;
    }
    /// <summary>
    /// con_0, con_1, con_2, con_6 and con_8 return true with no check, so those steps depend only
    /// on where they sit in the list.
    /// </summary>
    bool con_0()
    {
        return true;
    }
    /// <summary>
    /// Puts an isMask instance on every slot in propPorItems, after the CheckOwnerGuideProp calls
    /// for GoBack, TimeReflux and ScoreUp, and returns done rather than running.
    /// </summary>
    TaskStatus run_0(GuiManager manager)
    {
        GuiManager.ins.CheckOwnerGuideProp(PropManager.PropType.GoBack);
        GuiManager.ins.CheckOwnerGuideProp(PropManager.PropType.TimeReflux);
        GuiManager.ins.CheckOwnerGuideProp(PropManager.PropType.ScoreUp);
        Transform[] propItems = Field.ins.myScene.propPorItems;
        for (int i = 0; i < propItems.Length; i++)
        {
            // ResManager loads the prefab and Instantiate makes a separate copy for each slot,
            // placed 4 units left of the slot's origin.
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
        // Plays the pay-prop effect on the scene, then shows overlay 16 on the guide canvas and
        // returns running.
        Field.ins.myScene.playEffectPayProp();
        GameObject obj = UnityEngine.Object.Instantiate(manager.guiPrefabsArrays[16]) as GameObject;
        Transform parent = (manager.scene as FieldScene).GuideCanvas.transform;
        UGUITool.Ins.addChild(obj, parent);
        return TaskStatus.running;
    }
    bool con_2()
    {
        return true;
    }
    TaskStatus run_2(GuiManager manager)
    {
        // Shows overlay 17 on the guide canvas; nothing is raised or recorded, so run_3 starts
        // with lastGameObj still null.
        GameObject obj = UnityEngine.Object.Instantiate(manager.guiPrefabsArrays[17]) as GameObject;
        Transform parent = (manager.scene as FieldScene).GuideCanvas.transform;
        UGUITool.Ins.addChild(obj, parent);
        return TaskStatus.running;
    }
    IEnumerator delayPlay(GuiManager manager)
    {
        Transform[] items = Field.ins.myScene.propPorItems;
        for (int i = 0; i < items.Length; i++)
        {
            Transform isMask = items[i].FindChild("isMask(Clone)");
            if (isMask == null)
            {
                continue;
            }
            Transform effect = isMask.FindChild("kaisuo");
            if (effect != null)
            {
                effect.gameObject.SetActive(true);
            }
            yield return new WaitForSeconds(0.5f);
            UnityEngine.Object.Destroy(isMask.gameObject);
            yield return new WaitForSeconds(0.5f);
        }
        Transform item = items[0];
        GameObject tipsEffect = UnityEngine.Object.Instantiate(ResManager.GetInstance().Load("propTips") as GameObject) as GameObject;
        UGUITool.Ins.addChild(tipsEffect, item);
        yield return new WaitForSeconds(0.5f);
        GameObject obj = UnityEngine.Object.Instantiate(manager.guiPrefabsArrays[17]) as GameObject;
        Transform parent = (manager.scene as FieldScene).GuideCanvas.transform;
        UGUITool.Ins.addChild(obj, parent);
    }
    /// <summary>
    /// True only when GetInventSize returns 3; any exception thrown while reading the field counts
    /// as false.
    /// </summary>
    bool con_3()
    {
        bool result = false;
        try
        {
            if (Field.ins.gridManager.GetInventSize() == 3)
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
    /// <summary>
    /// Shows overlay 18 with the localized scoreUpGuideTxt text, keeps it in lastGameObj for run_4
    /// to remove, and sets needNext.
    /// </summary>
    TaskStatus run_3(GuiManager manager)
    {
        GameObject obj = UnityEngine.Object.Instantiate(manager.guiPrefabsArrays[18]) as GameObject;
        Transform parent = (manager.scene as FieldScene).GuideCanvas.transform;
        UGUITool.Ins.addChild(obj, parent);
        lastGameObj = obj;
        Text propDesc = obj.transform.FindChild("propDesc").GetComponent<Text>();
        propDesc.text = MyLocalization.ins.Translate(AttributeTabel.GetString("scoreUpGuideTxt"));
        Transform propSlot = Field.ins.myScene.PropPanle.transform.FindChild("prop2");
        // Assigning Transform.parent keeps the world position, so slot prop2 stays where it was on
        // screen, and as the newest child of GuideCanvas it is drawn over the overlay; run_4 puts
        // it back under PropPanle.
        propSlot.parent = parent;
        manager.needNext = true;
        return TaskStatus.running;
    }
    bool con_4()
    {
        bool result = false;
        // True when the name of the field state machine's current state equals FieldIdle.
        if (Field.ins.fsm.GetCurrentState().GetStateName() == FieldState.FieldIdle.ToString())
        {
            result = true;
        }
        return result;
    }
    /// <summary>
    /// Shows overlay 19, returns prop2 and destroys run_3's overlay, then raises the first
    /// inventory grid and the first object tagged GridBg onto the guide canvas.
    /// </summary>
    TaskStatus run_4(GuiManager manager)
    {
        GameObject obj = UnityEngine.Object.Instantiate(manager.guiPrefabsArrays[19]) as GameObject;
        Transform parent = (manager.scene as FieldScene).GuideCanvas.transform;
        UGUITool.Ins.addChild(obj, parent);
        if (parent.FindChild("prop2") != null)
        {
            parent.FindChild("prop2").parent = Field.ins.myScene.PropPanle.transform;
        }
        if (lastGameObj != null)
        {
            GameObject.Destroy(lastGameObj);
        }
        Grid tempGrid = null;
        // With an empty inventoryData, tempGrid stays null and nothing is raised, but the overlay
        // still shows and needNext is still set.
        if (Field.ins.gridManager.inventoryData.Count > 0)
        {
            tempGrid = Field.ins.gridManager.inventoryData[0] as Grid;
        }
        GameObject[] gos = GameObject.FindGameObjectsWithTag("GridBg");
        GameObject tempBg = gos[0];
        // The grid, its background and the new overlay are recorded together only when both
        // objects were found; run_5 reads lastGrid and lastGridBg to put them back.
        if (tempBg != null && tempGrid != null)
        {
            tempGrid.transform.parent = parent;
            tempBg.transform.parent = parent;
            lastGameObj = obj;
            lastGrid = tempGrid;
            lastGridBg = tempBg;
        }
        manager.needNext = true;
        return TaskStatus.running;
    }
    bool con_5()
    {
        bool result = false;
        try
        {
            // True when the inventory size is 2; unlike con_3 it checks Field.ins and gridManager
            // for null first and logs any exception as a warning.
            if (Field.ins != null && Field.ins.gridManager != null && Field.ins.gridManager.GetInventSize() == 2)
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
    TaskStatus run_5(GuiManager manager)
    {
        // Puts run_4's grid and background back under the object named Canvas and removes run_4's
        // overlay.
        if (lastGameObj != null)
        {
            Transform canvas = GameObject.Find("Canvas").transform;
            lastGridBg.transform.parent = canvas;
            lastGrid.transform.parent = canvas;
            GameObject.Destroy(lastGameObj);
        }
        // When the field isn't idle, only the cleanup above happens and needNext is left as it is;
        // otherwise overlay 20 with timeFluxGuideTxt is shown and slot prop1 is raised the same
        // way run_3 raised prop2.
        if (Field.ins.fsm.GetCurrentState().GetStateName() == FieldState.FieldIdle.ToString())
        {
            GameObject obj = UnityEngine.Object.Instantiate(manager.guiPrefabsArrays[20]) as GameObject;
            Transform parent = (manager.scene as FieldScene).GuideCanvas.transform;
            UGUITool.Ins.addChild(obj, parent);
            lastGameObj = obj;
            Text propDesc = obj.transform.FindChild("propDesc").GetComponent<Text>();
            propDesc.text = MyLocalization.ins.Translate(AttributeTabel.GetString("timeFluxGuideTxt"));
            Transform propSlot = Field.ins.myScene.PropPanle.transform.FindChild("prop1");
            propSlot.parent = parent;
            manager.needNext = true;
        }
        return TaskStatus.running;
    }
    bool con_6()
    {
        return true;
    }
    /// <summary>
    /// Shows overlay 21, removes run_5's overlay and returns prop1 to PropPanle, then raises the
    /// board cell at data[0, 0].
    /// </summary>
    TaskStatus run_6(GuiManager manager)
    {
        GameObject obj = UnityEngine.Object.Instantiate(manager.guiPrefabsArrays[21]) as GameObject;
        Transform parent = (manager.scene as FieldScene).GuideCanvas.transform;
        UGUITool.Ins.addChild(obj, parent);
        if (lastGameObj != null)
        {
            GameObject.Destroy(lastGameObj);
        }
        if (parent.FindChild("prop1") != null)
        {
            parent.FindChild("prop1").parent = Field.ins.myScene.PropPanle.transform;
        }
        Grid tempGrid = null;
        // The cell is read from data[0, 0] only when inventoryData has entries; if that gives
        // null, lastGrid and lastGameObj keep their old values.
        if (Field.ins.gridManager.inventoryData.Count > 0)
        {
            tempGrid = Field.ins.gridManager.data[0, 0] as Grid;
        }
        if (tempGrid != null)
        {
            tempGrid.transform.parent = parent;
            lastGameObj = obj;
            lastGrid = tempGrid;
        }
        manager.needNext = true;
        return TaskStatus.running;
    }
    bool con_7()
    {
        bool result = false;
        try
        {
            if (Field.ins != null && Field.ins.gridManager != null && Field.ins.gridManager.GetInventSize() == 2)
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
    TaskStatus run_7(GuiManager manager)
    {
        if (lastGameObj != null)
        {
            // The board cell that run_6 raised goes back, as run_5 puts its pieces back.
            lastGrid.transform.parent = GameObject.Find("Canvas").transform;
            GameObject.Destroy(lastGameObj);
        }
        // Same pattern as run_5, with overlay 22, rebackGuideTxt and slot prop0, which run_8 later
        // returns to PropPanle.
        if (Field.ins.fsm.GetCurrentState().GetStateName() == FieldState.FieldIdle.ToString())
        {
            GameObject obj = UnityEngine.Object.Instantiate(manager.guiPrefabsArrays[22]) as GameObject;
            Transform parent = (manager.scene as FieldScene).GuideCanvas.transform;
            UGUITool.Ins.addChild(obj, parent);
            lastGameObj = obj;
            Text propDesc = obj.transform.FindChild("propDesc").GetComponent<Text>();
            propDesc.text = MyLocalization.ins.Translate(AttributeTabel.GetString("rebackGuideTxt"));
            Transform propSlot = Field.ins.myScene.PropPanle.transform.FindChild("prop0");
            propSlot.parent = parent;
            manager.needNext = true;
        }
        return TaskStatus.running;
    }
    bool con_8_1()
    {
        return true;
    }
    TaskStatus run_8_1(GuiManager manager)
    {
        Transform parent = (manager.scene as FieldScene).GuideCanvas.transform;
        if (lastGameObj != null)
        {
            GameObject.Destroy(lastGameObj);
        }
        if (parent.FindChild("prop0") != null)
        {
            parent.FindChild("prop0").parent = Field.ins.myScene.PropPanle.transform;
        }
        return TaskStatus.done;
    }
    bool con_8()
    {
        return true;
    }
    /// <summary>
    /// Shows overlay 23, removes run_7's overlay and returns prop0 to PropPanle; unlike the steps
    /// before it, it does not set needNext.
    /// </summary>
    TaskStatus run_8(GuiManager manager)
    {
        GameObject obj = UnityEngine.Object.Instantiate(manager.guiPrefabsArrays[23]) as GameObject;
        Transform parent = (manager.scene as FieldScene).GuideCanvas.transform;
        UGUITool.Ins.addChild(obj, parent);
        if (lastGameObj != null)
        {
            GameObject.Destroy(lastGameObj);
        }
        if (parent.FindChild("prop0") != null)
        {
            parent.FindChild("prop0").parent = Field.ins.myScene.PropPanle.transform;
        }
        return TaskStatus.running;
    }
    /// <summary>
    /// True when the field is idle and both GetInventSize and dataSize are 0.
    /// </summary>
    bool con_9()
    {
        if (Field.ins.fsm.GetCurrentState().GetStateName() == FieldState.FieldIdle.ToString() && Field.ins != null && Field.ins.gridManager != null && Field.ins.gridManager.GetInventSize() == 0 && Field.ins.gridManager.dataSize == 0)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Switches the field state machine to FieldOver and reports done.
    /// </summary>
    TaskStatus run_9(GuiManager manager)
    {
        Field.ins.fsm.ChangeState(FieldState.FieldOver.ToString());
        return TaskStatus.done;
    }
    /// <summary>
    /// True once button 1 of the scene's btnArray is active in the hierarchy.
    /// </summary>
    bool con_10()
    {
        if ((GuiManager.ins.scene as FieldScene).btnArray[1].activeInHierarchy)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Shows overlay 24 and raises Btn_GotoGk from winPanle onto the guide canvas; the overlay is
    /// kept in lastGameObj so run_11 can remove it.
    /// </summary>
    TaskStatus run_10(GuiManager manager)
    {
        GameObject obj = UnityEngine.Object.Instantiate(manager.guiPrefabsArrays[24]) as GameObject;
        Transform parent = (manager.scene as FieldScene).GuideCanvas.transform;
        UGUITool.Ins.addChild(obj, parent);
        Transform gotoGkBtn = Field.ins.myScene.winPanle.transform.FindChild("Btn_GotoGk");
        gotoGkBtn.parent = parent;
        manager.needNext = true;
        lastGameObj = obj;
        return TaskStatus.running;
    }
    /// <summary>
    /// True only when the current scene is named GKScene and the Canvas child loading_center exists
    /// and is inactive; a missing loading_center gives false.
    /// </summary>
    bool con_11()
    {
        bool result = false;
        GameObject loading = null;
        Transform loadTrans = GameObject.Find("Canvas").transform.FindChild("loading_center");
        if (loadTrans != null)
        {
            loading = loadTrans.gameObject;
        }
        if (GuiManager.ins.scene.name.Equals("GKScene") && loading != null && !loading.activeSelf)
        {
            result = true;
        }
        return result;
    }
    /// <summary>
    /// Removes run_10's overlay, shows overlay 25 on NewGameController's guide canvas, and swaps
    /// Setting Panel for Setting_Panel_fresh.
    /// </summary>
    TaskStatus run_11(GuiManager manager)
    {
        if (lastGameObj != null)
        {
            GameObject.Destroy(lastGameObj);
        }
        GameObject temp = manager.guiPrefabsArrays[25];
        GameObject obj = UnityEngine.Object.Instantiate(temp) as GameObject;
        Transform parent = (manager.scene as NewGameController).GuideCanvas.transform;
        UGUITool.Ins.addChild(obj, parent);
        // Both positions become screen pixels; on a screen 1280 wide, per is 0.5, so a gap of
        // (100, 40) pixels moves Setting_Panel_fresh by (50, 20) in local units onto the original,
        // which is then hidden.
        Vector3 pos1 = Camera.main.WorldToScreenPoint(GameObject.Find("Setting Panel").transform.position);
        Vector3 pos2 = Camera.main.WorldToScreenPoint(GameObject.Find("Setting_Panel_fresh").transform.position);
        float per = 640f / Screen.width;
        GameObject.Find("Setting_Panel_fresh").transform.localPosition += (pos1 - pos2) * per;
        GameObject.Find("Setting Panel").SetActive(false);
        return TaskStatus.running;
    }
    bool con_12()
    {
        // True in GKScene once the RectTransform of Details Panel has a width above zero.
        bool result = false;
        Debug.Log("con_7");
        if (GuiManager.ins.scene.name.Equals("GKScene"))
        {
            if ((GameObject.Find("Details Panel").transform as RectTransform).rect.width > 0)
            {
                result = true;
            }
        }
        return result;
    }
    TaskStatus run_12(GuiManager manager)
    {
        Debug.Log("run_7");
        // Shows overlay 26 and moves Button_Help_fresh over Button_Help with the same pixel
        // scaling as run_11, then hides Button_Help.
        GameObject temp = manager.guiPrefabsArrays[26];
        GameObject obj = UnityEngine.Object.Instantiate(temp) as GameObject;
        Transform parent = (manager.scene as NewGameController).GuideCanvas.transform;
        UGUITool.Ins.addChild(obj, parent);
        Vector3 pos1 = Camera.main.WorldToScreenPoint(GameObject.Find("Button_Help").transform.position);
        Vector3 pos2 = Camera.main.WorldToScreenPoint(GameObject.Find("Button_Help_fresh").transform.position);
        float per = 640f / Screen.width;
        GameObject.Find("Button_Help_fresh").transform.localPosition += (pos1 - pos2) * per;
        GameObject.Find("Button_Help").SetActive(false);
        return TaskStatus.running;
    }
    #endregion
}
