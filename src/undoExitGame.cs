/*
 * Button that cancels leaving the game by playing the click sound, resuming the scene, hiding the
 * dialog and window mask, and restoring the pause icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class undoExitGame : UGuiBtnEvent
{
    public GameObject panel;
    public Transform mask;
    public Image iconImg;
    public override void OnClick(GameObject o)
    {
        AudioManager.Instance.PlayAudio(AudioManager.GlobalType.Button, o, 3);
        Field.ins.myScene.resumeGame();
        // Unassigned fields fall back to the clicked button's parent and the Canvas_window mask
        // child, then stay cached for later clicks.
        if (panel == null)
        {
            panel = o.transform.parent.gameObject;
        }
        panel.SetActive(false);
        if (mask == null)
        {
            mask = GameObject.Find("Canvas_window").transform.FindChild("mask");
        }
        mask.gameObject.SetActive(false);
        if (iconImg != null)
        {
            iconImg.overrideSprite = ResTools.CreateUiSprite("pause");
        }
    }
}
