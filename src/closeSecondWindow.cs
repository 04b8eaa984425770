/*
 * Destroys the assigned panel, or the clicked object's parent if none is assigned.
 */
using UnityEngine;
using UnityEngine.UI;
public class closeSecondWindow : UGuiBtnEvent {
	public GameObject panel;
	public override void OnClick(GameObject o){

		if(panel == null){
			panel = o.transform.parent.gameObject;
		}
		GameObject.Destroy(panel);
	}
}
