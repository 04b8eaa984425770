/*
 * Closes the energy purchase panel. The click resumes a paused game right away, while a coroutine
 * plays the sound, waits 0.15 s, hides the mask and destroys the panel along with any second
 * confirmation panel held by propPurpseInGoal.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Button_closePhysical : UGuiBtnEvent {
    public GameObject panel;
    public override void OnClick(GameObject o)
    {
        StartCoroutine(playAudio());
        if (Field.ins != null)//判断是否是在游戏场景
        {
            if (Field.ins.isPause == true)//暂停游戏的同时有弹出没体力提示
            {
                Field.ins.myScene.resumeGame();
            }
        }

    }
    IEnumerator playAudio()
    {
        AudioManager.Instance.PlayAudio(AudioManager.GlobalType.Button, gameObject);
        yield return new WaitForSeconds(0.15f);
        GameObject maskGo = GameObject.Find("Canvas_window").transform.Find("mask").gameObject;
        maskGo.SetActive(false);
        // If no panel is assigned, the button's parent is the one destroyed.
        if (panel == null)
        {
            Destroy(transform.parent.gameObject);
        }
        else {
            Destroy(panel);
        }
        // The confirmation panel is removed only when the singleton exists and holds one.
        if (MonoSingleton<propPurpseInGoal>.Instance != null)
        {
            GameObject secPanel = MonoSingleton<propPurpseInGoal>.Instance.secConfirmPanel;
            if (secPanel != null)
            {
                Destroy(secPanel);
            }
        }
    }
}
