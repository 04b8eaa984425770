/*
 * On click, locks the button, flies the "-1" effect toward aimLoc for half a second and then
 * resets and hides it. After the same half second it starts the level directly during guided play.
 * Otherwise it spends level stamina, or opens the stamina-buying panel under Canvas_window when
 * that fails. The panel's prefab is loaded once and cached on the scene. The button is re-enabled
 * at the end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BeginGame : UGuiBtnEvent
{
	GameObject curObj;
	//-1 出发时的特效
	public GameObject lessOneTxt;
	public Transform aimLoc;

	public override void OnClick (GameObject o)
	{
		curObj = o;
		//锁上按钮
		curObj.GetComponent<Button> ().interactable = false;
		lessOneTxt.SetActive (true);
		lessOneTxt.transform.DOMove (aimLoc.position, 0.5f).OnComplete (() => {
			lessOneTxt.transform.localPosition = Vector3.zero;
			lessOneTxt.SetActive (false);
		});
		StartCoroutine (beginGame ());
	}

	IEnumerator beginGame ()
	{
		yield return new WaitForSeconds (0.5f);
		//判断体力
		if (Field.ins.myScene.PowerPanel == null) {
			Field.ins.myScene.PowerPanel = Resources.Load ("PhysicalBuyPanel") as GameObject;
		}

		if (GuiManager.ins.needGuid) {
			Field.ins.BeginGame ();
		}else{
			// When ReduceLevelPhysical returns false, the buy panel opens and the level is not
			// started.
			if (!PlayerConfig.GetInstance().ReduceLevelPhysical()) {
				GameObject physicalPanel = GameObject.Instantiate (Field.ins.myScene.PowerPanel);
				Transform parent = GameObject.Find("Canvas_window").transform;
				UGUITool.Ins.addChild(physicalPanel,parent);
			}else{
				Field.ins.BeginGame ();
			}
		}
		//解开按钮
		curObj.GetComponent<Button> ().interactable = true;
	}



}
