using UnityEngine;
using UnityEngine.UI;

public class storeButton : UGuiBtnEvent {
    GameObject canvas;
    Transform mask;
    
    /// <summary>
    /// Raises the click event.
    /// </summary>
    /// <param name="o"></param>
    public override void OnClick(GameObject o)
    {
        canvas = GameObject.Find("Canvas_window");
        // With no window canvas, the store does not open.
        if (canvas == null) {
            return;
        }
        mask = canvas.transform.FindChild("mask");
        GameObject panel = Instantiate(Resources.Load("storePanel")) as GameObject;
        UGUITool.Ins.addChild(panel, canvas);
        // Needs a mask child under the canvas.
        mask.gameObject.SetActive(true);
    }
}
