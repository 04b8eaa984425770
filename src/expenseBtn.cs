using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class expenseBtn : UGuiBtnEvent {
    public Text buySize;
    public Text moneyCount;
    private PlayerConfig playerConfig;
    public Transform aimLocaltion;
    private int diamond;
    private int physical;
    private bool isPresent;

    public override void OnClick(GameObject o)
    {
        playerConfig = PlayerConfig.GetInstance();
        // Drops the size label's first character, so text such as "+20" parses as 20.
        int physicalCount = int.Parse(buySize.text.Substring(1));
        int diamondCount = int.Parse(moneyCount.text);
        // Checks the diamond balance first, then the stamina cap through CanAddPhysical.
        if (playerConfig.diamondNum >= diamondCount)
        {
            //purchase the physical
            if (playerConfig.CanAddPhysical(physicalCount))
            {
                // Stamina and diamonds change only after the cap check passes.
                playerConfig.AddPhysical(physicalCount);
                playerConfig.reduceDiamond(diamondCount);
                playerConfig.saveFlag(true);
                Toast.ShowToast(MyLocalization.ins.Translate(AttributeTabel.GetString("buySuccess")));
            }
            else
            {
                Toast.ShowToast(string.Format(MyLocalization.ins.Translate(AttributeTabel.GetString("propBuyFailDes")),
                    MyLocalization.ins.Translate(AttributeTabel.GetString("rewardPack1")), "20+99"));
            }


        }
        else
        {
            //Open the window of diamond purchase
            GameObject diamondPanel = Instantiate(Resources.Load("diamondPanel")) as GameObject;
            // Too few diamonds opens the diamond panel under Canvas_window instead of buying.
            Transform canvas = GameObject.Find("Canvas_window").transform;
            UGUITool.Ins.addChild(diamondPanel, canvas);
            diamondPanel.SetActive(true);
        }
    }

    IEnumerator delayDestory(GameObject particle)
    {
        yield return new UnityEngine.WaitForSeconds(1);
        if (particle != null)
        {
            GameObject.Destroy(particle);
        }
    }
}
