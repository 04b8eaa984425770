/*
 * On click, plays the button sound and shows the Tips_Description child found under the UI Root
 * object.
 */
using UnityEngine;

public class Button_Description : MonoBehaviour {

    void OnClick()
    {
        AudioManager.Instance.PlayAudio(AudioManager.GlobalType.Button, gameObject);

	    GameObject UI = GameObject.Find("UI Root");
	    GameObject gameobj = UI.transform.Find("Tips_Description").gameObject;
        gameobj.SetActive(true);
    }
}
