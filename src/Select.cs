/*
 * Opens a stage from the level list. The number after "icon" in the object's name is the list
 * index, and locked stages are ignored.
 */
using UnityEngine;

/// <summary>
/// 选关格子：点击选中该关卡并进入关卡场景（未开放的关卡不进入）
/// </summary>
public class Select : UGuiBtnEvent
{
    public override void OnClick(GameObject o)
    {
        int index = int.Parse(gameObject.name.Substring("icon".Length));
        if (!NewGameController.ins.IsOpen(index))
        {
            return;
        }
        StageManager.GetInstance().curStageNo = index;
        Application.LoadLevel("FieldScene");
    }
}
