/*
 * Next-stage button of the win screen. It plays the click sound, increments the current stage
 * number and hides itself. It destroys destoryObj, or its parent when unset, re-shows WinPanel's
 * next child, advances GuiManager's task and calls FieldScene.Next.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Btn_freshNext : UGuiBtnEvent
{
	public GameObject destoryObj;
    public override void OnClick(GameObject o)
    {
        AudioManager.Instance.PlayAudio(AudioManager.GlobalType.Button, gameObject, 3);

        // The stage number is raised before fieldScene.Next runs, so Next sees the new stage.
        StageManager.GetInstance().curStageNo++;
        FieldScene fieldScene = Scene.instance as FieldScene;
        gameObject.SetActive(false);
		if(destoryObj==null) {
			Destroy(transform.parent.gameObject);
		} else {
			Destroy(destoryObj);
		}
		GameObject nextBtn = GameObject.Find ("WinPanel").transform.FindChild("next").gameObject; 
		nextBtn.SetActive(true);
		GuiManager.ins.NextTask();
		
		fieldScene.Next();
		
	}
}
