using UnityEngine;

/// <summary>
/// 关卡道具栏的道具按钮：点击选中道具并进入使用道具状态
/// </summary>
public class BtnUseProp : UGuiBtnEvent
{
    public PropManager.PropType propType;

    public override void OnClick(GameObject o)
    {
        AudioManager.Instance.PlayAudio(AudioManager.GlobalType.Button, gameObject, 3);
        if (Field.ins.isUseProp)
            return;
        Field.ins.SetCurSelectProp(propType);
        Field.ins.fsm.HandleMessage(new FSMMessage(propType, MSGType.UseProp));
    }
}
