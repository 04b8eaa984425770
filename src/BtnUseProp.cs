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
        // None left: time, steps, clears and undo open their buy panel, the others the slot's buy.
        // An unlimited undo pass undoes without any left (PlayerConfig.consumeProp).
        PlayerConfig config = PlayerConfig.GetInstance();
        if (config.getNumForAnyType(((int)propType).ToString()) <= 0
            && !(propType == PropManager.PropType.GoBack && config.no_limit_reback > 0))
        {
            Transform buy = transform.FindChild("propGameClickBtn");
            if (propType <= PropManager.PropType.Move)
                Field.ins.GameUseProp(propType);
            else
                buy.GetComponent<propGameClickBtn>().OnClick(buy.gameObject);
            return;
        }
        Field.ins.SetCurSelectProp(propType);
        Field.ins.fsm.HandleMessage(new FSMMessage(propType, MSGType.UseProp));
    }
}
