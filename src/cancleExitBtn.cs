/*
 * Closes the canvas windows when clicked.
 */
using UnityEngine;
using UnityEngine.UI;
public class cancleExitBtn : UGuiBtnEvent {
	public override void OnClick(GameObject o){

		UITools.CloseCanvansWindows();

	}
}
