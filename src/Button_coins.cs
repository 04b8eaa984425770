/*
 * On click, plays the button sound, instantiates the CoinsBuyPanel prefab under Canvas_window,
 * shows it and turns on the window mask behind it.
 */
using UnityEngine;

public class Button_coins : UGuiBtnEvent {
        public override void OnClick(GameObject o) {
            AudioManager.Instance.PlayAudio(AudioManager.GlobalType.Button, o);
            GameObject coinsBuyPanel = Instantiate(Resources.Load("CoinsBuyPanel")) as GameObject;
            Transform parentTransform = GameObject.Find("Canvas_window").transform;
            UGUITool.Ins.addChild(coinsBuyPanel, parentTransform);
            coinsBuyPanel.SetActive(true);
            GameObject maskGo = GameObject.Find("Canvas_window").transform.Find("mask").gameObject;
            maskGo.SetActive(true);
        }
}
