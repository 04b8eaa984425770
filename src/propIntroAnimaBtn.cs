using UnityEngine;
using UnityEngine.UI;
using System;

public class propIntroAnimaBtn : UGuiBtnEvent {


    public override void OnClick(GameObject o) {
        propIntroController animaController = propIntroController.Instance;
        string oriCurStatus = animaController.currentStatus;
        // The order is the single digit at index 4 of the grandparent's name, e.g. "item3" gives
        // 3.
        int curOrder = int.Parse(o.transform.parent.parent.name.Substring(4, 1));
        // A new array starts as all zeros, so every entry but the clicked one becomes 0.
        int[] curStatus = new int[oriCurStatus.Length];
        if ('0'.Equals(oriCurStatus[curOrder]))
        {
            curStatus[curOrder] = 1;
        }
        else if ('1'.Equals(oriCurStatus[curOrder]))
        {
            curStatus[curOrder] = 0;
        }
        animaController.currentStatus = StringHelper.transIntArrToString(curStatus);
    }
}
