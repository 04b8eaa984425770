/*
 * Builds a five-step tutorial sequence for a board whose inventory holds four items. Each step
 * pairs a condition, which checks the grid manager's inventory size, with a run delegate that
 * instantiates an overlay prefab under the scene's GuideCanvas. The condition of the first step
 * also requires the field state machine to be idle. The middle steps lift one inventory grid and
 * one "GridBg"-tagged tile into the overlay's "showPanel" and "bgPanel" children and record them
 * in the three private fields. The following step moves that pair back under "Canvas" and destroys
 * the overlay, so the steps depend on running in the listed order.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GKTaskStep : MonoBehaviour {
	/// <summary>
	/// Overlay made by the last highlighting step; it is assigned together with lastGrid and
	/// lastGridBg only when both pieces were found, so a non-null value means both can be moved
	/// back.
	/// </summary>
	private GameObject lastGameObj ;
	private Grid lastGrid ;
	private GameObject lastGridBg ;
	public GKTaskStep (){
	}
	/// <summary>
	/// Creates new GuideTask objects on every call. All the delegates capture this instance, so the
	/// three fields are shared by the steps of one sequence.
	/// </summary>
	public ArrayList GenerateTask(){
		ArrayList taskArrays = new ArrayList ();

		//准备面板，空Grid
		GuideTask task0 = new GuideTask (0);
		// The whole check sits in a try block, so a half-initialised field (for example an fsm
		// with no current state) logs a warning and reports false instead of throwing out of the
		// condition.
		task0.condition=delegate () {
			bool s =false;
			try{
				if (Field.ins != null && Field.ins.gridManager != null && Field.ins.gridManager.GetInventSize()==4 && Field.ins.fsm.GetCurrentState().GetStateName() == FieldState.FieldIdle.ToString())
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
		task0.run = delegate(GuiManager manager) {

			GameObject tipsWin = GameObject.Instantiate (manager.guiPrefabsArrays [30]) as GameObject;
			Transform root = (manager.scene as FieldScene).GuideCanvas.transform;
			
			
			UGUITool.Ins.addChild (tipsWin, root);
			// Top_other_model is reparented onto the guide canvas along with this overlay; task1
			// moves it back under TopPanle.
			Field.ins.myScene.Top_other_model.transform.parent=root;
			return TaskStatus.running;
		};

		GuideTask task1 = new GuideTask (0);
		task1.Map = "2,0";
		task1.condition=delegate () {
			bool s =false;
			try{
				if (Field.ins != null && Field.ins.gridManager != null && Field.ins.gridManager.GetInventSize()==4 )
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

			// Everything happens only while the field is idle; otherwise no overlay is made and
			// needNext is not touched.
			if(Field.ins.fsm.GetCurrentState().GetStateName() == FieldState.FieldIdle.ToString()){
				Field.ins.myScene.Top_other_model.transform.parent=Field.ins.myScene.TopPanle.transform;

				GameObject tipsWin = GameObject.Instantiate (manager.guiPrefabsArrays [26]) as GameObject;
				Transform root = (manager.scene as FieldScene).GuideCanvas.transform;

				
				UGUITool.Ins.addChild (tipsWin, root);


				Transform gridparent = tipsWin.transform.FindChild("showPanel");
				Transform gridbgparent = tipsWin.transform.FindChild("bgPanel");
				Grid grid =null;

				// The Count guard leaves grid null on an empty inventory, which skips the reparent
				// block below and keeps the previous field values.
				if(Field.ins.gridManager.inventoryData.Count>0){
					grid = (Grid)Field.ins.gridManager.inventoryData[0];

				}

				GameObject[] gridbgarray = GameObject.FindGameObjectsWithTag("GridBg");
				// The tile is picked by its position in the tag search result: index 2 here, 9 in
				// task2 and 5 in task3.
				GameObject gridbg = gridbgarray[2];


				// Both pieces must exist before either is moved, so the later restore never
				// handles half a pair.
				if(gridbg!= null && grid != null){
					grid.transform.parent= gridparent;
					gridbg.transform.parent = gridbgparent;

					lastGameObj = tipsWin;
					lastGrid = grid;
					lastGridBg = gridbg;
				}


				
				// needNext is raised only on this idle path, after the overlay is in place.
				manager.needNext = true;
			}
			
			return TaskStatus.running;
		};
		
		GuideTask task2 = new GuideTask (0);
		task2.Map = "2,2";
		task2.condition=delegate () {
			bool s =false;
			try{
				if (Field.ins != null && Field.ins.gridManager != null && Field.ins.gridManager.GetInventSize()==4 )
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
		
		task2.run = delegate(GuiManager manager) {
			// The previous pair goes back under "Canvas" before its overlay is destroyed, because
			// destroying a parent in Unity also destroys its children.
			if(lastGameObj != null){
				Transform gridparent = GameObject.Find("Canvas").transform;
				lastGridBg.transform.parent = gridparent;
				lastGrid.transform.parent = gridparent;
				
				
				GameObject.Destroy(lastGameObj);
			}



			// Same idle gate as task1; the restore above runs whether or not the field is idle.
			if(Field.ins.fsm.GetCurrentState().GetStateName() == FieldState.FieldIdle.ToString()){
				GameObject tipsWin = GameObject.Instantiate (manager.guiPrefabsArrays [27]) as GameObject;
				Transform root = (manager.scene as FieldScene).GuideCanvas.transform;
				
				
				UGUITool.Ins.addChild (tipsWin, root);

				Transform gridparent = tipsWin.transform.FindChild("showPanel");
				Transform gridbgparent = tipsWin.transform.FindChild("bgPanel");
				Grid grid =null;

				if(Field.ins.gridManager.inventoryData.Count>0){
					// This step highlights the second inventory grid, unlike task1 and task3,
					// which use the first.
					grid = (Grid)Field.ins.gridManager.inventoryData[1];
				}

				GameObject[] gridbgarray = GameObject.FindGameObjectsWithTag("GridBg");

				GameObject gridbg =null;
				gridbg = gridbgarray[9];

				if(gridbg!= null && grid != null){
					grid.transform.parent= gridparent;
					gridbg.transform.parent= gridbgparent;
					

					lastGameObj = tipsWin;
					lastGrid = grid;
					lastGridBg = gridbg;
				}

				manager.needNext = true;
			}
			
			return TaskStatus.running;
		};
		
		GuideTask task3 = new GuideTask (0);
		task3.Map = "2,1";
		task3.condition=delegate () {
			bool s =false;
			try{
				if (Field.ins != null && Field.ins.gridManager != null && Field.ins.gridManager.GetInventSize()==4 )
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
			
			// Same restore sequence as in task2: return the pair first, then destroy the overlay.
			if(lastGameObj != null){
				Transform gridparent = GameObject.Find("Canvas").transform;
				lastGridBg.transform.parent = gridparent;
				lastGrid.transform.parent = gridparent;

				
				GameObject.Destroy(lastGameObj);
			}

			if(Field.ins.fsm.GetCurrentState().GetStateName() == FieldState.FieldIdle.ToString()){
				
				
				GameObject tipsWin = GameObject.Instantiate (manager.guiPrefabsArrays [28]) as GameObject;
				Transform root = (manager.scene as FieldScene).GuideCanvas.transform;
				
				
				UGUITool.Ins.addChild (tipsWin, root);


				Transform gridparent = tipsWin.transform.FindChild("showPanel");
				Transform gridbgparent = tipsWin.transform.FindChild("bgPanel");
				Grid grid =null;


				
				// Back to the first inventory grid, paired with background tile 5.
				if(Field.ins.gridManager.inventoryData.Count>0){
					grid = (Grid)Field.ins.gridManager.inventoryData[0];
				}
				
				GameObject[] gridbgarray = GameObject.FindGameObjectsWithTag("GridBg");
				GameObject gridbg = gridbgarray[5];



				
				if(gridbg!= null && grid != null){
					grid.transform.parent= gridparent;
					gridbg.transform.parent = gridbgparent;

					lastGameObj = tipsWin;
					lastGrid = grid;
					lastGridBg = gridbg;
				}
				
				
				manager.needNext = true;
			}
			
			return TaskStatus.running;
		};

		GuideTask task4 = new GuideTask (0);
		task4.condition=delegate () {
			bool s =false;
			try{
				if (Field.ins != null && Field.ins.gridManager != null && Field.ins.gridManager.GetInventSize()==4 )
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
		
		task4.run = delegate(GuiManager manager) {
			
			// The last pair is restored here. This step lifts no new pieces, so nothing is left
			// reparented once the sequence ends.
			if(lastGameObj != null){
				Transform gridparent = GameObject.Find("Canvas").transform;
				lastGridBg.transform.parent = gridparent;
				lastGrid.transform.parent = gridparent;

				
				GameObject.Destroy(lastGameObj);
			}



			if(Field.ins.fsm.GetCurrentState().GetStateName() == FieldState.FieldIdle.ToString()){
				
				
				GameObject tipsWin = GameObject.Instantiate (manager.guiPrefabsArrays [31]) as GameObject;
				Transform root = (manager.scene as FieldScene).GuideCanvas.transform;
				
				UGUITool.Ins.addChild (tipsWin, root);
				// The last step turns the guide flag off once its overlay shows, so no further
				// guide steps start after it.
				GuiManager.ins.needGuid = false;
			}
			
			return TaskStatus.running;
		};


		// The list order defines the step order that the shared fields rely on.
		taskArrays.Add (task0);
		taskArrays.Add (task1);
		taskArrays.Add (task2);
		taskArrays.Add (task3);
		taskArrays.Add (task4);

		return taskArrays;
	}
}
