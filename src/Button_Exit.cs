/*
 * On click, plays the button sound and hides the same Tips_Description child under UI Root that
 * Button_Description shows.
 */
using UnityEngine;

public class Button_Exit : MonoBehaviour {

    void OnClick()
    {
        AudioManager.Instance.PlayAudio(AudioManager.GlobalType.Button, gameObject);

        GameObject UI = GameObject.Find("UI Root");
        GameObject gameobj = UI.transform.Find("Tips_Description").gameObject;
        gameobj.SetActive(false);
    }
}
