/*
 * Starts a paid purchase. The pack index is the last character of the parent's name, and payment
 * starts only if PlayerConfig accepts that index's cost; otherwise a failure toast appears.
 */
using UnityEngine;
using UnityEngine.UI;

public class Button_expense : UGuiBtnEvent {
    public Text panelText;
    /// <summary>
    /// The parent name's final digit must be 0 to 4; for example, a parent ending in 3 uses cost
    /// 1960.
    /// </summary>
    private static int[] expenseCost = new int[] { 65, 200, 340, 1960, 3960 };

    public override void OnClick(GameObject o) {
        AudioManager.Instance.PlayAudio(AudioManager.GlobalType.Button, o);
        Transform ParentTransform = o.transform.parent;
        int index = int.Parse((o.transform.parent.name.Substring(o.transform.parent.name.Length - 1, 1)));
        Debug.Log(index + "------");
        if (PlayerConfig.GetInstance().isCanBuy(expenseCost[index])) {
            PayManager.ins.Pay(index);
        } else {
            Toast.ShowToast(string.Format(MyLocalization.ins.Translate(AttributeTabel.GetString("propBuyFailDes")), MyLocalization.ins.Translate(AttributeTabel.GetString("rewardPack0")), 999999));
        }
    }  
}
