/*
 * Follows the same flow as the coin button with the diamondPanel prefab: it is added under
 * Canvas_window and shown, and the window mask is enabled.
 */
using UnityEngine;

public class Button_diamond : UGuiBtnEvent {
    public override void OnClick(GameObject o) {
            AudioManager.Instance.PlayAudio(AudioManager.GlobalType.Button,o);
            GameObject diamondPanel = Instantiate(Resources.Load("diamondPanel")) as GameObject;
            Transform parentTransform = GameObject.Find("Canvas_window").transform;
            UGUITool.Ins.addChild(diamondPanel,parentTransform);
            diamondPanel.SetActive(true);
            GameObject maskGo = GameObject.Find("Canvas_window").transform.Find("mask").gameObject;
            maskGo.SetActive(true);
        }
}
