using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 打开设置页面
/// </summary>
public class setupButton : UGuiBtnEvent {
    public Transform mask;
   

    public override void OnClick(GameObject o) {
        GameObject panel = Instantiate(ResManager.GetInstance().Load("setupPanel") as GameObject);

        GameObject canvas = GameObject.Find("Canvas_window");
        // Without a window canvas, nothing is parented and the mask is untouched.
        if (null != panel && null != canvas)
        {
            UGUITool.Ins.addChild(panel, canvas);
        }
        else
        {
            return;
        }
        if (mask == null) {
            // The lookup runs once, and the found mask stays in the field.
            mask = canvas.transform.FindChild("mask");
        }
        if (null != mask) {
            mask.gameObject.SetActive(true);
        }
    }
}
