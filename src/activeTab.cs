/*
 * Makes the clicked object the store panel's current tab, unless a tab with the same name already
 * is.
 */
using UnityEngine;

public class activeTab : UGuiBtnEvent {
	public override void OnClick(GameObject o){

		GameObject currentTab = storePanelController.Instance.currentTab;
		if(currentTab != null && currentTab.name == o.name)
			return;
		storePanelController.Instance.currentTab = o;
		} 
	}
