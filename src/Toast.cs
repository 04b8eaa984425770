/*
 * Logs the text, then shows it as a new Text object under the window canvas, else the main canvas.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 屏幕上的提示文字，两秒后消失
/// </summary>
public static class Toast
{
    public static void ShowToast(string text)
    {
        Util.Log("Toast: " + text);
        GameObject go = new GameObject("Toast");
        go.AddComponent<Text>().text = text;
        GameObject parent = GameObject.Find("Canvas_window") ?? GameObject.Find("Canvas");
        // With neither canvas found, the object stays unparented but is still destroyed.
        if (parent != null)
            UGUITool.Ins.addChild(go, parent.transform);
        Object.Destroy(go, 2f);
    }
}
