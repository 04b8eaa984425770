using UnityEngine;

/// <summary>
/// 选关格子：点击选中该关卡并进入关卡场景
/// </summary>
public class Select : UGuiBtnEvent
{
    public override void OnClick(GameObject o)
    {
        StageManager.GetInstance().curStageNo = int.Parse(gameObject.name.Substring("icon".Length));
        Application.LoadLevel("FieldScene");
    }
}
