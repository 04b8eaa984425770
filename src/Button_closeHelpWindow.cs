/*
 * Closes a help window. It plays the button sound, waits 0.15 s so the sound can be heard, sets
 * the shared help page count to 2, hides the window mask and destroys the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Button_closeHelpWindow : UGuiBtnEvent {
    public GameObject helpPanel;
    public override void OnClick(GameObject o) {
        StartCoroutine(playAudio());
    }
    IEnumerator playAudio()
    {
        AudioManager.Instance.PlayAudio(AudioManager.GlobalType.Button, gameObject);
        yield return new WaitForSeconds(0.15f);
        Button_readDescription.count = 2;
        GameObject maskGo = GameObject.Find("Canvas_window").transform.Find("mask").gameObject;
        maskGo.SetActive(false);
        // If no helpPanel is assigned, this button's parent is destroyed instead.
        if (helpPanel == null)
        {
            Destroy(transform.parent.gameObject);
        }
        else {
            Destroy(helpPanel);
        }
    }
}
