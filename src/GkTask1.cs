/*
 * Builds a six-step tutorial for the first board. The first step places an "isMask" object on
 * every prop item. Later steps each show an overlay from guiPrefabsArrays as the inventory size
 * drops to 2, then to 1, then to 0 with an empty data set. On the success panel, the last step
 * disables the Reset and Button_Share buttons. Unlike the other step builders, this class is not a
 * MonoBehaviour and keeps no state shared between steps.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GkTask1 {
	public GkTask1 (){
	}
	public ArrayList GenerateTask(){
		ArrayList taskArrays = new ArrayList ();


		//设置道具不可点击
		GuideTask task0 = new GuideTask (0);
		task0.condition=delegate () {
			return true;
		};
		task0.run = delegate(GuiManager manager) {
			Transform[] propPorItems = Field.ins.myScene.propPorItems;


			// One mask instance per prop item, offset by -4 on local x inside that item.
			for(int i=0;i<propPorItems.Length;i++){
				GameObject isMaskObj = GameObject.Instantiate(ResManager.GetInstance().Load("isMask") as GameObject);
				
				UGUITool.Ins.addChild(isMaskObj, propPorItems[i]);
				isMaskObj.transform.localPosition= new Vector3(-4,0,0);
			}
			// Returns done at once; the masks stay in place for the rest of the sequence.
			return TaskStatus.done;
		};


		//点击一个道具
		GuideTask task1 = new GuideTask (0);
		task1.condition=delegate () {
			return true;
		};
		task1.run = delegate(GuiManager manager) {
			GameObject tipsWin = GameObject.Instantiate (manager.guiPrefabsArrays [0]) as GameObject;
			Transform root = (manager.scene as FieldScene).GuideCanvas.transform;
			
			
			UGUITool.Ins.addChild (tipsWin, root);
			return TaskStatus.running;
		};

		//道具生成新道具
		GuideTask task2 = new GuideTask (0);
		task2.condition=delegate () {
			bool s =false;
			try{
				if (Field.ins != null && Field.ins.gridManager != null && Field.ins.gridManager.GetInventSize()==2 )
				{
					s =	 true;
				}
			}
			catch( System.Exception ){
				s =	 false;	
			}
			return s;
		};
		
		task2.run = delegate(GuiManager manager) {
			GameObject tipsWin = GameObject.Instantiate (manager.guiPrefabsArrays [1]) as GameObject;
			Transform root = (manager.scene as FieldScene).GuideCanvas.transform;
			
			
			UGUITool.Ins.addChild (tipsWin, root);
			return TaskStatus.running;
		};

		//道具升级，不能去操作道具
		GuideTask task3 = new GuideTask (0);
		task3.condition=delegate () {
			bool s =false;
			try{
				if (Field.ins != null && Field.ins.gridManager != null && Field.ins.gridManager.GetInventSize()==1 )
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
		
		task3.run = delegate(GuiManager manager) {
			GameObject tipsWin =null;

			Grid grid =(Grid)Field.ins.gridManager.inventoryData [0];
			// The first grid's name picks the overlay: "0" gives prefab 1 (the same one task2
			// shows), and any other name gives prefab 2.
			if (grid.name == "0") {
				tipsWin = GameObject.Instantiate (manager.guiPrefabsArrays [1]) as GameObject;
			} else {
				tipsWin = GameObject.Instantiate (manager.guiPrefabsArrays [2]) as GameObject;
			}
			
			Transform root = (manager.scene as FieldScene).GuideCanvas.transform;
			
			
			UGUITool.Ins.addChild (tipsWin, root);
			return TaskStatus.running;
		};

		//游戏结束，提示
		GuideTask task4 = new GuideTask (0);
		task4.condition=delegate () {
			// While both counts are zero, delayTime grows by each frame's deltaTime and the
			// condition fires once it passes 0.5 s. At 60 fps that takes 31 calls (30 calls sum to
			// exactly 0.5, which is not greater). If the board changes earlier, the accumulated
			// value is kept, not cleared.
			if(Field.ins != null && Field.ins.gridManager != null  && Field.ins.gridManager.GetInventSize()==0 && Field.ins.gridManager.dataSize == 0 ){
				GuiManager.ins.delayTime +=Time.deltaTime;
				if(GuiManager.ins.delayTime >0.5f){
					// Resetting to zero leaves GuiManager.delayTime clean for any later timed
					// check.
					GuiManager.ins.delayTime = 0;
					return true;
				}else{
					return false;
				}
			}
			return false;
		};
		
		task4.run = delegate(GuiManager manager) {
			GameObject tipsWin = GameObject.Instantiate (manager.guiPrefabsArrays [3]) as GameObject;
			Transform root = (manager.scene as FieldScene).GuideCanvas.transform;
			
			
			UGUITool.Ins.addChild (tipsWin, root);
			return TaskStatus.running;
		};

		//成功面板，消除所有按钮，不让他点击
		GuideTask task5 = new GuideTask (0);
		task5.condition=delegate () {
			if(((FieldScene)GuiManager.ins.scene).btnArray[1].activeInHierarchy){
				return true;
			}

			return false;
		};
		
		task5.run = delegate(GuiManager manager) {

			GameObject tipsWin = GameObject.Instantiate (manager.guiPrefabsArrays [4]) as GameObject;
			Transform root = (manager.scene as FieldScene).GuideCanvas.transform;
			
			
			UGUITool.Ins.addChild (tipsWin, root);

			// GameObject.Find returns null for absent or inactive objects, so each button is
			// disabled only if found. Both the Button and its action script are turned off.
			GameObject resetObj = GameObject.Find("Reset");
			GameObject  shareObj =GameObject.Find("Button_Share");


			if(resetObj !=null){
				resetObj.GetComponent<Button>().interactable = false;
				resetObj.GetComponent<ResetGame>().enabled = false;
			}

			if(shareObj !=null){
				shareObj.GetComponent<Button>().interactable = false;
				shareObj.GetComponent<Button_ShareSuccess>().enabled = false;
			}

			return TaskStatus.running;
		};

		taskArrays.Add (task0);	
		taskArrays.Add (task1);	
		taskArrays.Add (task2);	
		taskArrays.Add (task3);	
		taskArrays.Add (task4);	
		taskArrays.Add (task5);	

		return taskArrays;	
	}

}
