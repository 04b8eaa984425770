/*
 * Moves the tutorial to a help page. After the click sound and a 0.15 s wait, it removes itself or
 * destoryObj and opens FreshmenPanel with the Panel/PanelN page chosen by
 * Button_readDescription.count. It then shows the mask and the Help button and advances GuiManager
 * to its next task.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Button_freshHelp : UGuiBtnEvent {
    public GameObject destoryObj;

    public override void OnClick(GameObject o)
    {
        StartCoroutine(playAudio());
    }
    IEnumerator playAudio()
    {
        AudioManager.Instance.PlayAudio(AudioManager.GlobalType.Button, gameObject);
        yield return new WaitForSeconds(0.15f);
        // The object is hidden first so it disappears at once; Destroy is deferred to the end of
        // the frame, so the rest of this coroutine still runs even when this object is the one
        // destroyed.
        gameObject.SetActive(false);
        if (destoryObj == null)
        {
            Destroy(gameObject);
        }
        else {
            Destroy(destoryObj);
        }
        GameObject ParentPanle = UITools.AddPanleToCanvasWindows("Panel/FreshmenPanel");
        GameObject panelPanle = Instantiate(Resources.Load("Panel/Panel" + Button_readDescription.count)) as GameObject;
        Transform content = ParentPanle.transform.FindChild("Content");
        // After reparenting under Content, the page gets unit scale and a zero local position.
        panelPanle.transform.parent = content;
        panelPanle.transform.localScale = Vector3.one;
        panelPanle.transform.localPosition = Vector3.zero;
        panelPanle.SetActive(true);
        UGUITool.Ins.InitData(panelPanle);
        panelPanle.name = "HelpPanel" + Button_readDescription.count;
        GameObject maskGo = GameObject.Find("Canvas_window").transform.Find("mask").gameObject;
        maskGo.SetActive(true);
        //下面是为了添加详细button
        GameObject freshPrompt = GameObject.Find("Details Panel").transform.FindChild("Button_Help").gameObject;
        freshPrompt.SetActive(true);
        GuiManager.ins.NextTask();
    }
}
