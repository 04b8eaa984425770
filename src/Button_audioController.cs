using UnityEngine;
using UnityEngine.UI;

public class Button_audioController : UGuiBtnEvent {
    // The toggle is on while the setting is off (see OnClick), as the saved setting says.
    void Awake() {
        GetComponent<Toggle>().isOn = !PlayerConfig.GetInstance().isAudio;
    }

    public override void OnClick(GameObject o) {
        AudioManager.Instance.PlayAudio(AudioManager.GlobalType.Button, o);
        // isOn is already flipped by the click, so on means sound effects are now muted and saved
        // as false.
        if (o.GetComponent<Toggle>().isOn)
        {
            AudioManager.Instance.pauseAudio();
            PlayerConfig.GetInstance().SaveAudio(false);
        }
        else {
            AudioManager.Instance.playAudio();
            PlayerConfig.GetInstance().SaveAudio(true);
        }
    }
}
