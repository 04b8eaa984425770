using UnityEngine;
using UnityEngine.UI;

public class exitResetBtn : UGuiBtnEvent {
    //the prefab to be close;
    public GameObject panel;

    public override void OnClick(GameObject o)
    {
        AudioManager.Instance.PlayAudio(AudioManager.GlobalType.Button, gameObject, 3);
        // Resets the field before hiding the panel. Field.ins must be present.
        Field.ins.GetComponent<Field>().Reset();
        if (panel == null)
        {
            panel = o.transform.parent.gameObject;
        }
        panel.SetActive(false);
    }
}
