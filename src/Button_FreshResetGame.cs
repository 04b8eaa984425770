/*
 * On click, plays the button sound, resets the Field, destroys the hosting panel and hides the
 * current FieldScene's guide canvas.
 */
using UnityEngine;

public class Button_FreshResetGame : UGuiBtnEvent {
    public GameObject panel;
    public GameObject canvas;
    public override void OnClick(GameObject o)
    {
        AudioManager.Instance.PlayAudio(AudioManager.GlobalType.Button, gameObject);
        Field.ins.GetComponent<Field>().Reset();

        // With no panel assigned, the clicked object's parent is taken as the panel to destroy.
        if (panel == null)
        {
            panel = o.transform.parent.gameObject;
        }
        Destroy(panel);
        FieldScene fieldScene = Scene.instance as FieldScene;
        fieldScene.GuideCanvas.gameObject.SetActive(false);
    }
}
