using UnityEngine;
using UnityEngine.UI;

public class skipConfirmSubmitBtn : UGuiBtnEvent
{

    public override void OnClick(GameObject o)
    {
        int costCount = skipConfirmController.Instance.diamonCost;
        int currentDia = PlayerConfig.GetInstance().diamondNum;
        // Checked first, so a short balance shows a toast and spends nothing.
        if (!PlayerConfig.GetInstance().canReduceDiamond(costCount))
        {
            Toast.ShowToast(MyLocalization.ins.Translate(AttributeTabel.GetString("diamondNotToBuy")));
            return;
        }
        //carry out the operation success to buy the skip 
        if (PlayerConfig.GetInstance().reduceDiamond(costCount))
        {
            Field.ins.isSkipGame = true;
            // Sets the skip flag before switching to FieldOver.
            Field.ins.fsm.ChangeState(FieldState.FieldOver.ToString());
        }
    }
}
