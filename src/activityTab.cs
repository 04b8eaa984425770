using UnityEngine;

/// <summary>
/// Sets the reward panel's current tab to the clicked object, returning early on a matching name.
/// </summary>
public class activityTab : UGuiBtnEvent {

	public override void OnClick(GameObject o){

		GameObject temp = rewardPanelManager.Instance.currentTab;
		if(temp != null && temp.name == o.name)
			return;
		rewardPanelManager.Instance.currentTab = o;
	} 
}
