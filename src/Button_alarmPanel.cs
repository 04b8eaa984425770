/*
 * On click, opens the buy-time panel, pauses the game and pauses the otherAudio source if that
 * object exists.
 */
using UnityEngine;

public class Button_alarmPanel : UGuiBtnEvent {
    public Animator alarmAnima;
    public GameObject alarmPanel;

    public override void OnClick(GameObject o){
        Field.ins.myScene.SetBuyTimePanle(true);
        Field.ins.myScene.pauseGame();
        GameObject otherAudio = GameObject.Find("otherAudio");
        if (otherAudio != null)
        {
            otherAudio.GetComponent<AudioSource>().Pause();
        }
    }
}
