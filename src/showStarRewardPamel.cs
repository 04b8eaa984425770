using UnityEngine;
using UnityEngine.UI;

public class showStarRewardPamel : UGuiBtnEvent {
    public Transform mask;
    public Transform canvas;

    public override void OnClick(GameObject o)
    {
        AudioManager.Instance.PlayAudio(AudioManager.GlobalType.Button, gameObject, 3);
       
        GameObject panel = Instantiate(ResManager.GetInstance().Load("starRewardPanel") as GameObject);

        // Canvas and mask are looked up once and kept in the fields.
        if (canvas == null) {
            canvas = GameObject.Find("Canvas_window").transform;
        }
        
        if (mask == null) {
            mask = canvas.FindChild("mask");
        }
        UGUITool.Ins.addChild(panel,canvas);
        // Needs a mask child. The panel is added before the mask is shown.
        mask.gameObject.SetActive(true);
    }
}
