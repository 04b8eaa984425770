/*
 * Resume button of the pause screen. It plays the click sound and calls Field.Undo to restore time
 * flow. It then destroys destoryObj, or this button's own object when unset, hides the scene's
 * pre-departure guide canvas and shows BottomPanel's BtnUndo.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 暂停后，点继续
/// </summary>
public class BtnStatusRunning : UGuiBtnEvent {

	public GameObject destoryObj;

	public override void OnClick (GameObject o)
	{
		AudioManager.Instance.PlayAudio (AudioManager.GlobalType.Button, gameObject, 3);
		//先还原时间流速
		Field.ins.Undo();
		//暂停界面删除掉
		if(destoryObj==null){
			GameObject.Destroy(gameObject);	
		}else{
			GameObject.Destroy(destoryObj);
		}

		FieldScene fsce = Scene.instance as FieldScene;
		//关闭出发前的指导
		fsce.GuideCanvas.gameObject.SetActive(false);

		GameObject btn_undo =  GameObject.Find("BottomPanel").transform.Find("BtnUndo").gameObject;
		btn_undo.SetActive(true);
	}
}
