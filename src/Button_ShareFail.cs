/*
 * On click, passes a failed result to ShareTools for sharing.
 */
using UnityEngine;

public class Button_ShareFail : UGuiBtnEvent {
    public override void OnClick(GameObject o){
        ShareTools.Ins.ShareFail();
    }
}
