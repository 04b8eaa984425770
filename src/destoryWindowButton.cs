using UnityEngine;
using UnityEngine.UI;

public class destoryWindowButton : UGuiBtnEvent {
    //the prefab to be destory;
    public GameObject panel;
    public Transform mask;

    public override void OnClick(GameObject o)
    {
        AudioManager.Instance.PlayAudio(AudioManager.GlobalType.Button, gameObject, 3);
        // With no panel assigned, destroys the button's parent.
        if (panel == null) {
            panel = o.transform.parent.gameObject;
        }
        //Destroy the parent panel;
        Destroy(panel);
        if (mask == null) {
            mask = GameObject.Find("Canvas_window").transform.FindChild("mask");
        }
        // Closing also hides the shared mask and lifts a field pause if one is set.
        mask.gameObject.SetActive(false);
        if (null != Field.ins && Field.ins.isPause) {
            Field.ins.isPause = false;
        }

    }
}
