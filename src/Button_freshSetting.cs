/*
 * A tutorial step that opens the settings. After the sound and a 0.15 s wait, it removes itself or
 * destoryObj, activates Setting Panel, shows the details panel with the aimAt2 icon and advances
 * GuiManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Button_freshSetting : UGuiBtnEvent {
    public GameObject destoryObj;
    public override void OnClick(GameObject o)
    {
        StartCoroutine(playAudio());
    }
    IEnumerator playAudio()
    {
        AudioManager.Instance.PlayAudio(AudioManager.GlobalType.Button, gameObject);
        yield return new WaitForSeconds(0.15f);
        gameObject.SetActive(false);
        if (destoryObj == null)
        {
            Destroy(gameObject);
        }
        else {
            Destroy(destoryObj);
        }
        GameObject settingPanel = GameObject.Find("Foot Panel").transform.FindChild("Setting Panel").gameObject;
        settingPanel.SetActive(true);
        GameObject.Find("AimAtImage").transform.GetComponent<Image>().overrideSprite = ResTools.CreateUiSprite("aimAt2");
        // This keeps Button_Setting's shared state in step, so the next click on that button hides
        // the panel.
        Button_Setting.count = 1;
        GameObject detailsPanel = GameObject.Find("Details Panel");
        detailsPanel.GetComponent<Animator>().SetTrigger("isShow");
        GuiManager.ins.NextTask();
    }
}
