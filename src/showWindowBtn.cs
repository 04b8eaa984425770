using UnityEngine;
using UnityEngine.UI;

public class showWindowBtn : UGuiBtnEvent {

    public GameObject panel;

    public override void OnClick(GameObject o)
    {
        AudioManager.Instance.PlayAudio(AudioManager.GlobalType.Button, gameObject, 3);
        // The panel must be assigned, because there is no parent fallback here.
        panel.SetActive(true);
    }
}
