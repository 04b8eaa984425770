/*
 * Passes the pack index, read from the last character of the parent's name, to
 * PayManager.PaySendGoBack.
 */
using UnityEngine;

public class Button_expenseReward : UGuiBtnEvent {
    public override void OnClick(GameObject o) {
        string name = o.transform.parent.name;
        int index = int.Parse(name.Substring(name.Length - 1, 1));
        PayManager.ins.PaySendGoBack(index);
    }
}
