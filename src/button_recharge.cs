/*
 * Adds a copy of the reward panel under the Canvas_window object and shows the mask; if that
 * canvas is missing, it only logs.
 */
using UnityEngine;
using UnityEngine.UI;
public class button_recharge : UGuiBtnEvent {
	public GameObject rewardPanel;
	public Transform mask;
	public override void OnClick(GameObject o){
	    GameObject canvas = GameObject.Find("Canvas_window");
		if(canvas == null){
			Util.Log("button_recharge ...");
			return;
		}
		
		GameObject obj = GameObject.Instantiate(rewardPanel);
		UGUITool.Ins.addChild(obj,canvas);
		mask.gameObject.SetActive(true);
	}
}
