/*
 * Builds a five-step guide sequence for a field level, with each GuideTask pairing a condition
 * with a run callback that returns running or done. run_0 puts an isMask resource over every prop
 * slot and finishes at once, and run_1 shows its hint overlay with no precondition. run_2 shows
 * the next overlay once the inventory holds exactly 1 item, and run_3 shows another when the field
 * is idle with both inventory and grid data empty. The last step fires when the second field
 * button is active; besides showing its overlay, it disables the Reset and share buttons.
 */
using System;
using System.Collections;
using UnityEngine;

public class GkTask5 : MonoBehaviour
{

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
        task3.condition = con_3;
        task3.run = run_3;

       GuideTask task4 = new GuideTask();
        task4.condition = con_4;
        task4.run = run_4;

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
        bool con = true;
        return con;
    }
    TaskStatus run_0(GuiManager manager)
    {
		
		// Each mask is a fresh instance of the same loaded resource, placed at local x = -4 under
		// its slot. The step returns done rather than running because it waits on nothing, and an
		// empty slot array adds no masks.
		Transform[] PlaceHolder = Field.ins.myScene.propPorItems;
		for(int i=0;i<PlaceHolder.Length;i++){
			GameObject prefabObj = GameObject.Instantiate(ResManager.GetInstance().Load("isMask") as GameObject);
            UGUITool.Ins.addChild(prefabObj,PlaceHolder[i]);
			prefabObj.transform.localPosition = new Vector3(-4,0,0);
		}
			
        return TaskStatus.done;
    }
    #endregion

    #region
    bool con_1()
    {
        bool isPass = true;
        return isPass;
    }
    TaskStatus run_1(GuiManager manager)
    {
        //提示所有物件全闪烁
        GameObject guidePrefab = GameObject.Instantiate(manager.guiPrefabsArrays[9]);
        Transform canvas = (manager.scene as FieldScene).GuideCanvas.transform;
        UGUITool.Ins.addChild(guidePrefab, canvas);
        return TaskStatus.running;
    }
    #endregion

    #region
    /// <summary>
    /// Checks only the inventory count, not the field state. A thrown exception is logged and read
    /// as false.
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
        catch (Exception e)
        {
            Debug.LogWarning(e.ToString());
            con = false;
        }

        return con;
    }
    TaskStatus run_2(GuiManager manager)
    {
        GameObject guidePrefab = GameObject.Instantiate(manager.guiPrefabsArrays[10]);
        Transform canvas = (manager.scene as FieldScene).GuideCanvas.transform;
        UGUITool.Ins.addChild(guidePrefab, canvas);
        return TaskStatus.running;
    }
    #endregion

    #region
    bool con_3()
    {
        // All four tests must hold. For example, an idle field with inventory size 0 but dataSize
        // 1 returns false.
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
    TaskStatus run_3(GuiManager manager)
    {
        GameObject guidePrefab = GameObject.Instantiate(manager.guiPrefabsArrays[11]);
        Transform canvas = (manager.scene as FieldScene).GuideCanvas.transform;
        UGUITool.Ins.addChild(guidePrefab, canvas);
        return TaskStatus.running;
    }
    #endregion

    #region
    bool con_4()
    {
        if ((GuiManager.ins.scene as FieldScene).btnArray[1].activeInHierarchy)
        {
            return true;
        }
        return false;
    }
    TaskStatus run_4(GuiManager manager)
    {
        GameObject guidePrefab = GameObject.Instantiate(manager.guiPrefabsArrays[12]);
        Transform canvas = (manager.scene as FieldScene).GuideCanvas.transform;
        UGUITool.Ins.addChild(guidePrefab, canvas);

        // GameObject.Find matches by name among active objects, so a missing or inactive button is
        // skipped. For each button found, both the Button's interactable flag and its ResetGame or
        // Button_ShareSuccess component are switched off.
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
