using UnityEngine;
using UnityEngine.UI;

public class submitBuyPropBtn : UGuiBtnEvent {
    //提示条，决定是否关闭的按钮
    public GameObject panel;

    public override void OnClick(GameObject o)
    {
        string propId = store_propController.Instance.propId;
        // Count and price come from store_propController, not from labels on this panel.
        int propCount = store_propController.Instance.propNum;
        int moneyCount = store_propController.Instance.moneyCount;
        //判断钻石是否足够
        if (PlayerConfig.GetInstance().canReduceDiamond(moneyCount))
        {
            //成功购买道具
            if (PropManager.Ins.addProp(PropDAO.Instance.GetPropTypeById(propId), propCount))
            {
                // Diamonds are spent only after addProp accepts the count.
                PlayerConfig.GetInstance().reduceDiamond(moneyCount);
                Toast.ShowToast(MyLocalization.ins.Translate(AttributeTabel.GetString("buySuccess")));
            }
            else
            {
                Toast.ShowToast(PropDAO.Instance.GetErrorTxtByPropId(propId));
            }
        }
        else
        {
            //钻石不足
            Toast.ShowToast(MyLocalization.ins.Translate(AttributeTabel.GetString("diamondUnable")));
        }
        //销毁提示框
        if (panel == null)
        {
            panel = o.transform.parent.gameObject;
        }
        // Runs whatever the purchase outcome.
        GameObject.Destroy(panel);
    }
}
