using UnityEngine;
using UnityEngine.UI;

public class undoBuyPropBtn : UGuiBtnEvent {
    //the prefab to be close;
    public GameObject panel;
    public Transform mask;
    public Image iconImg;

    public override void OnClick(GameObject o)
    {
        AudioManager.Instance.PlayAudio(AudioManager.GlobalType.Button, o, 3);
        // Resumes the game before the panel and mask are removed.
        Field.ins.myScene.resumeGame();
        if (panel == null) {
            panel = o.transform.parent.gameObject;
        }
        GameObject.Destroy(panel);
        if (mask == null) {
            mask = GameObject.Find("Canvas_window").transform.FindChild("mask");
        }
        // Hides the mask. With none assigned, it is looked up under Canvas_window.
        mask.gameObject.SetActive(false);
        if (iconImg != null) {
            // Puts the pause sprite back on the icon.
            iconImg.overrideSprite = ResTools.CreateUiSprite("pause");
        }
    }
}
