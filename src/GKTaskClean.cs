/*
 * Builds the guide steps for a level that introduces the Clean prop, as four GuideTask objects
 * that each pair a condition with a run callback. The first step grants the Clean and TimeReflux
 * guide props and shows a localized limit hint once the inventory holds 3 items on an idle field.
 * run_2 and run_2_1 work as a pair: run_2 shows a prop hint, stores it in lastGameObj and lifts
 * prop0 onto the guide canvas, and run_2_1 destroys that hint and puts prop0 back. The last step
 * shows the end-of-game guide once the second field button is active.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GKTaskClean : MonoBehaviour
{
	GameObject lastGameObj;
	Grid lastGrid;
	GameObject lastGridBg;
    /// <summary>
    /// Returns the steps in the order they are added. run_2_1 depends on run_2 having already
    /// stored lastGameObj and moved prop0.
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
        task2_1.condition = con_2_1;
        task2_1.run = run_2_1;

        GuideTask task4 = new GuideTask();
        task4.condition = con_6;
        task4.run = run_6;

        tasks.Add(task1);
        tasks.Add(task22);
        tasks.Add(task2_1);
        tasks.Add(task4);


        return tasks;
    }

    #region
    bool con_1()
    {
		
        bool con = false;
        // Any exception in the lookup chain, such as a missing fsm or state, is logged as a
        // warning and read as false, so the check never throws.
        try
        {
            if (Field.ins != null
                && Field.ins.gridManager != null
                && Field.ins.gridManager.GetInventSize() == 3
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
		GuiManager.ins.CheckOwnerGuideProp(PropManager.PropType.Clean);
		GuiManager.ins.CheckOwnerGuideProp(PropManager.PropType.TimeReflux);
        //提示限制移动
        GameObject prefabObj = GameObject.Instantiate(manager.guiPrefabsArrays[27]);
        Transform canvas = (manager.scene as FieldScene).GuideCanvas.transform;
        UGUITool.Ins.addChild(prefabObj, canvas);
		
		Text wordDesc = prefabObj.transform.FindChild("wordDesc").GetComponent<Text>();
		wordDesc.text = MyLocalization.ins.Translate (AttributeTabel.GetString ("cleanLimitTxt"));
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
		GameObject guideProp = GameObject.Instantiate (manager.guiPrefabsArrays [22]);
		Transform canvas = (manager.scene as FieldScene).GuideCanvas.transform;
		UGUITool.Ins.addChild (guideProp, canvas);
		lastGameObj = guideProp;
		Text propDesc = guideProp.transform.FindChild("propDesc").GetComponent<Text>();
		propDesc.text = MyLocalization.ins.Translate (AttributeTabel.GetString ("cleanGuideTxt"));
		
		//道具置顶显示
		Field.ins.myScene.PropPanle.transform.FindChild("prop0").parent = canvas;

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
		if (lastGameObj != null) {
			GameObject.Destroy (lastGameObj);
		}
		// Because prop0 is looked up by name, this does nothing when run_2 never moved it.
		if (canvas.FindChild ("prop0") != null) {
			canvas.FindChild ("prop0").parent = Field.ins.myScene.PropPanle.transform;
		}
		return TaskStatus.done;
	}

    #region 结束游戏引导
    bool con_6()
    {
        // The FieldScene cast is tested first, so any other scene yields false instead of
        // throwing.
        if ((GuiManager.ins.scene as FieldScene) != null && (GuiManager.ins.scene as FieldScene).btnArray[1].activeInHierarchy)
        {
            return true;
        }
        return false;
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
