using UnityEngine;

/// <summary>
/// 超值体验中一个道具的购买按钮：按当前特价扣钻石、发道具，再发 RESTRICTION_BUY_PROP 让面板减少次数
/// </summary>
public class BtnBuyRestrictionProp : UGuiBtnEvent
{
    /// <summary>
    /// 按钮所在一栏的道具（RestrictionPanle 设置）
    /// </summary>
    public RestrictionProp prop;

    public override void OnClick(GameObject o)
    {
        int price = prop.price[3 - prop.num];
        if (!PlayerConfig.GetInstance().canReduceDiamond(price))
        {
            Toast.ShowToast(MyLocalization.ins.Translate(AttributeTabel.GetString("diamondNotEnough")));
            return;
        }
        // Diamonds are charged only after the prop is added, so a full stock costs nothing.
        if (!PropManager.Ins.addProp(prop.prop.PropType, 1))
        {
            Toast.ShowToast(MyLocalization.ins.Translate(AttributeTabel.GetString("propLimit")));
            return;
        }
        PlayerConfig.GetInstance().reduceDiamond(price);
        Toast.ShowToast(MyLocalization.ins.Translate(AttributeTabel.GetString("buySuccess")));
        AppFacade.Instance.SendMessageCommand("RESTRICTION_BUY_PROP", prop);
    }
}
