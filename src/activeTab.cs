using UnityEngine;

public class activeTab : UGuiBtnEvent {
	public override void OnClick(GameObject o){

		GameObject temp = storePanelController.Instance.currentTab;
		// Clicking the tab already current does nothing; tabs are compared by name, not reference.
		if(temp != null && temp.name == o.name)
			return;
		storePanelController.Instance.currentTab = o;
		} 
	}
