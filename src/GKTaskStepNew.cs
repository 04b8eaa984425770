/*
 * Builds a four-step tutorial for a five-item board. The first step waits for an idle field, calls
 * CheckOwnerGuideProp for Move and TimeReflux, and shows an overlay whose text comes from the
 * "stepLimitTxt" key through AttributeTabel and MyLocalization. The next step lifts "prop0" from
 * the prop panel onto the guide canvas above a second overlay and stores that overlay in
 * lastGameObj. The step after it destroys that overlay and puts "prop0" back. The last step waits
 * for the scene's second button to become active and then shows a final overlay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GKTaskStepNew : MonoBehaviour {
	private GameObject lastGameObj ;
	private Grid lastGrid ;
	private GameObject lastGridBg ;
	public GKTaskStepNew (){
	}

	public ArrayList GenerateTask(){

		ArrayList taskArrays = new ArrayList ();

		//提示限时步骤
		GuideTask task1 = new GuideTask (0);
		task1.condition=delegate () {
			bool s =false;
			try{
				if (Field.ins != null && Field.ins.gridManager != null && Field.ins.gridManager.GetInventSize()==5 && Field.ins.fsm.GetCurrentState().GetStateName() == FieldState.FieldIdle.ToString())
				{
					s =	 true;
				}
			}
			catch( System.Exception e ){
				Debug.LogWarning( e.ToString()) ;		
				s =	 false;	
			}
			return s;
		};
		
		
		task1.run = delegate(GuiManager manager) {
			GuiManager.ins.CheckOwnerGuideProp(PropManager.PropType.Move);	
			GuiManager.ins.CheckOwnerGuideProp(PropManager.PropType.TimeReflux);	
			
			GameObject tipsWin = GameObject.Instantiate (manager.guiPrefabsArrays [27]) as GameObject;
			Transform root = (manager.scene as FieldScene).GuideCanvas.transform;
			
			
			UGUITool.Ins.addChild (tipsWin, root);
			// The overlay prefab must contain a "wordDesc" child with a Text component, which
			// receives the localised string.
			Text propDescT = tipsWin.transform.FindChild("wordDesc").GetComponent<Text>();
			propDescT.text = MyLocalization.ins.Translate(AttributeTabel.GetString("stepLimitTxt"));
			return TaskStatus.running;
		};

		GuideTask task2 = new GuideTask (0);
		task2.condition=delegate () {
			bool s =false;
			
			// This condition is always true, so only the run delegate decides what the step does.
			s =	 true;
			
			return s;
		};
		
		task2.run = delegate(GuiManager manager) {			
			GameObject tipsWin = GameObject.Instantiate (manager.guiPrefabsArrays [22]) as GameObject;
			Transform root = (manager.scene as FieldScene).GuideCanvas.transform;
			
			
			UGUITool.Ins.addChild (tipsWin, root);
			
			lastGameObj = tipsWin;

			Text propDescT = tipsWin.transform.FindChild("propDesc").GetComponent<Text>();
			propDescT.text = MyLocalization.ins.Translate (AttributeTabel.GetString ("stepGuideTxt"));

			Transform item0Trans = Field.ins.myScene.PropPanle.transform.FindChild("prop0");

			
			// Moving prop0 under the guide canvas draws it above the overlay; task2_1 returns it
			// to PropPanle.
			item0Trans.parent = root;
			manager.needNext = true;
			
			return TaskStatus.running;
		};
		
		GuideTask task2_1 = new GuideTask (0);
		task2_1.condition=delegate () {
			bool s =false;
			
			s =	 true;
			
			return s;
		};
		
		task2_1.run = delegate(GuiManager manager) {			
			
			
			Transform root = (manager.scene as FieldScene).GuideCanvas.transform;
			if(lastGameObj != null){
				GameObject.Destroy(lastGameObj);
			}

			// The null check lets this step run even when prop0 has already left the guide canvas.
			if(root.FindChild("prop0") != null){
			root.FindChild("prop0").parent = Field.ins.myScene.PropPanle.transform;

			}
			
			
			// Unlike the other steps, this one returns done instead of running.
			return TaskStatus.done;
		};

		//成功面板
		GuideTask task6 = new GuideTask (0);
		task6.condition=delegate () {
			// Waits until the scene's second button is active in the hierarchy; the same check
			// gates task5 in GkTask1.
			if(((FieldScene)GuiManager.ins.scene).btnArray[1].activeInHierarchy){
				return true;
			}
			
			return false;
		};
		
		task6.run = delegate(GuiManager manager) {
			
			GameObject tipsWin = GameObject.Instantiate (manager.guiPrefabsArrays [29]) as GameObject;
			Transform root = (manager.scene as FieldScene).GuideCanvas.transform;
			
			
			UGUITool.Ins.addChild (tipsWin, root);
			return TaskStatus.running;
		};

		taskArrays.Add (task1);	
		taskArrays.Add (task2);
		taskArrays.Add (task2_1);
		taskArrays.Add (task6);	
		
		return taskArrays;	
	}
}
