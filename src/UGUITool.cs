/*
 * Shared, lazily created helper: addChild hangs a UI object under a parent, and InitData sizes a
 * panel from the screen.
 */
using UnityEngine;

/// <summary>
/// UGUI 工具：挂接子对象，按屏幕设置面板大小
/// </summary>
public class UGUITool
{
    private static UGUITool ins;

    public static UGUITool Ins
    {
        get
        {
            if (ins == null)
                ins = new UGUITool();
            return ins;
        }
    }

    /// <summary>
    /// 面板铺满画面：宽 640，高按屏幕比例
    /// </summary>
    public void InitData(GameObject panel)
    {
        if (panel == null)
            return;
        Vector2 size = Util.GetMainGameViewSize();
        // Width is fixed at 640 and height keeps the screen ratio: a 1280x720 screen gives
        // 640x360.
        panel.GetComponent<RectTransform>().sizeDelta = new Vector2(640f, 640f * size.y / size.x);
    }

    public GameObject addChild(GameObject child, Transform parent)
    {
        // Passing false keeps local values rather than world ones, and then position and scale are
        // reset.
        child.transform.SetParent(parent, false);
        child.transform.localPosition = Vector3.zero;
        child.transform.localScale = Vector3.one;
        return child;
    }

    public GameObject addChild(GameObject child, GameObject parent)
    {
        return addChild(child, parent.transform);
    }
}
