using UnityEngine;
using UnityEngine.UI;

public class commonOpenWindowButton : UGuiBtnEvent
{
    //the transform of the mask
    public Transform mask;
    //the name of prefab to be open
    public string panelName = string.Empty;

    public override void OnClick(GameObject o)
    {
        // An empty name means the button opens nothing.
        if (panelName == string.Empty)
        {
            return;
        }
        GameObject panel = Instantiate(ResManager.GetInstance().Load(panelName) as GameObject);
        GameObject canvas = GameObject.Find("Canvas_window");
        // Without a window canvas, the new panel stays unparented and the mask is left alone.
        if (null != panel && null != canvas)
        {
            UGUITool.Ins.addChild(panel, canvas);
        }
        else
        {
            return;
        }
        if (mask == null)
        {
            // The lookup runs once, and the found mask stays in the field.
            mask = canvas.transform.FindChild("mask");
        }
        if (null != mask)
        {
            mask.gameObject.SetActive(true);
        }
    }
}
