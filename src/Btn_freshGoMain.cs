/*
 * Go-home button of the win screen. It plays the click sound and waits 0.15 s so the sound can be
 * heard. It then hides this button and destroys destoryObj, or this object when unset. Finally it
 * re-shows WinPanel's gohome child, advances GuiManager's task and loads scene GK1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using  System.Collections.Generic;

public class Btn_freshGoMain : UGuiBtnEvent
{
    public GameObject destoryObj;

    IEnumerator playAudio(){
        //播放音速
        AudioManager.Instance.PlayAudio(AudioManager.GlobalType.Button, gameObject, 3);
        //等待音速播放完毕
        yield return new WaitForSeconds(0.15f);
        gameObject.SetActive (false);
        
		if(destoryObj==null) {
			Destroy(gameObject);
		} else {
			Destroy(destoryObj);
		}
				
		GameObject next_btn = GameObject.Find ("WinPanel").transform.FindChild("gohome").gameObject;
		next_btn.SetActive(true);
		GuiManager.ins.NextTask();
		Application.LoadLevel ("GK1");
    }	

    public override void OnClick (GameObject o)
	{
        StartCoroutine(playAudio());
    }

	
}
