/*
 * On click, shares a successful result through ShareTools; on iPhone, the object is activated in
 * Awake.
 */
using UnityEngine;

public class Button_ShareSuccess : UGuiBtnEvent {
    public override void OnClick(GameObject o){
        ShareTools.Ins.ShareSuccess();
    }
    void Awake(){
        if(Application.platform == RuntimePlatform.IPhonePlayer){
            gameObject.SetActive(true);
        }
    }
}
