/*
 * On click, hides the assigned back-count panel; if none is assigned, it does nothing.
 */
using UnityEngine;

public class Button_quitBackCount : UGuiBtnEvent {
    public GameObject backCountPanel;
    public override void OnClick(GameObject o){
        if (backCountPanel!=null)
        {
            backCountPanel.SetActive(false);
        }
    }
}
