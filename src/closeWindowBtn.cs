using UnityEngine;
using UnityEngine.UI;

public class closeWindowBtn : UGuiBtnEvent {
    //the prefab to be close;
    public GameObject panel;

    public override void OnClick(GameObject o) {
        AudioManager.Instance.PlayAudio(AudioManager.GlobalType.Button,o,3);
        // With no panel assigned, hides the button's parent and keeps it for later clicks.
        if (panel == null) {
            panel = o.transform.parent.gameObject;
        }
        panel.SetActive(false);
    }
}
