/*
 * Closes the random-diamond panel. It plays the click sound, waits 0.15 s, hides the panel and
 * turns off Canvas_window's mask. It then destroys the panel, or this button's own object when no
 * panel is set.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using  System.Collections.Generic;

/// <summary>
/// 关闭随机钻石panel
/// </summary>
public class Button_CloseDiamond : UGuiBtnEvent
{
    public GameObject panel;
	

    IEnumerator playAudio(){
        //播放音速
        AudioManager.Instance.PlayAudio(AudioManager.GlobalType.Button, gameObject, 3);
        //等待音速播放完毕
        yield return new WaitForSeconds(0.15f);
        if (panel != null) {
            panel.SetActive (false);
        }
		//关闭遮罩
		GameObject.Find("Canvas_window").transform.Find("mask").gameObject.SetActive(false);
		if(panel==null) {
			Destroy(gameObject);
		} else {
			Destroy(panel);
		}
    }	

    public override void OnClick (GameObject o)
	{
        StartCoroutine(playAudio());
    }

	
}
