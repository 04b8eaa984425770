using UnityEngine;
using UnityEngine.UI;

public class Button_ControllerMusic : UGuiBtnEvent {
    // The toggle is on while the setting is off (see OnClick), as the saved setting says.
    void Awake() {
        GetComponent<Toggle>().isOn = !PlayerConfig.GetInstance().isMusic;
    }

    public override void OnClick(GameObject o) {
        AudioManager.Instance.PlayAudio(AudioManager.GlobalType.Button, o);
        // The toggle's state is read after the click has already flipped it, so isOn here means
        // music is now off and is saved as false.
        if (o.GetComponent<Toggle>().isOn)
        {
            PlayerConfig.GetInstance().Save(false);
            AudioManager.Instance.pause();
        }
        else {
            PlayerConfig.GetInstance().Save(true);
            AudioManager.Instance.unPause();
        }
    }
}
