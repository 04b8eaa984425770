using UnityEngine;
using UnityEngine.UI;

public class BuyConfirm : UGuiBtnEvent
{
    //提示条，决定是否关闭的按钮
    public GameObject panel;
    //最终购买个数
    public Text textNum;
    public override void OnClick(GameObject o)
    {
        string propId = store_propController.Instance.propId;
        Prop thisProp = PropDAO.Instance.getOneProp(propId);
        // The count label must hold a plain integer.
        int propcount = int.Parse(textNum.text);
        // The total is unit price times count, e.g. 20 × 3 = 60.
        int diamonCost = thisProp.diamPrice * propcount;
        //判断钻石是否足够
        if (PlayerConfig.GetInstance().canReduceDiamond(diamonCost))
        {
            //成功购买道具
            if (PropManager.Ins.addProp(thisProp.PropType,propcount))
            {
                // Diamonds are taken only after addProp succeeds, so a refused add costs nothing.
                PlayerConfig.GetInstance().reduceDiamond(diamonCost);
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
