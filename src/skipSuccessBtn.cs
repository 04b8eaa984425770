using UnityEngine;
using UnityEngine.UI;

public class skipSuccessBtn : UGuiBtnEvent {

    public Transform mask;

    public override void OnClick(GameObject o) {
        // Opens only while the field is in its idle state. Any other state ignores the click.
        if (Field.ins.fsm.GetCurrentState().GetStateName() != FieldState.FieldIdle.ToString()) {
            return;
        }
        GameObject panel = Instantiate(ResManager.GetInstance().Load("skipConfirmPanel") as GameObject);

        GameObject canvas = GameObject.Find("Canvas_window");
        if (null != panel && null != canvas) {
            UGUITool.Ins.addChild(panel, canvas);
        }
        else {
            return;
        }
        if (mask == null) {
            mask = canvas.transform.FindChild("mask");
        }
        if (null != mask) {
            mask.gameObject.SetActive(true);
        }
        // The field pauses only after the panel has been added.
        Field.ins.isPause = true;
    }
}
