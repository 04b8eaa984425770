using UnityEngine;
using UnityEngine.UI;
using System;

public class coinsBuyBtn : UGuiBtnEvent
{
    public Text buySize;
    public Text moneyCount;

    private static int[] expense = new int[] { 15, 30, 60, 120, 300 };

    public override void OnClick(GameObject o)
    {
        AudioManager.Instance.PlayAudio(AudioManager.GlobalType.Button,o,3);
        PlayerConfig playerConfig = PlayerConfig.GetInstance();
        // The price label must hold only digits after trimming, or int.Parse throws.
        int moneyNum = int.Parse(moneyCount.text.Trim());
        int diamondNum = playerConfig.diamondNum;
        if (diamondNum < moneyNum)
        {
            //as the money isn't enough,show the diamond panel
            GameObject diamondPanel = Instantiate(Resources.Load("diamondPanel")) as GameObject;
            Transform canvas = GameObject.Find("Canvas_window").transform;
            UGUITool.Ins.addChild(diamondPanel, canvas);
            diamondPanel.SetActive(true);
        }
        else
        {
            // Drops the size label's first character, so text such as "x500" gives 500.
            int coinNum = int.Parse(buySize.text.Trim().Substring(1));
            //add the coins
            if (playerConfig.canAddCoins(coinNum))
            {
                // Diamonds are taken only after canAddCoins approves, so a full coin balance costs
                // nothing.
                playerConfig.reduceDiamond(moneyNum);
                playerConfig.addCoins(coinNum);
                // The goal's running coin count is updated only when that instance exists.
                if (propPurpseInGoal.Instance != null)
                {
                    propPurpseInGoal.Instance.curCoinNum += coinNum;
                }
                Toast.ShowToast(MyLocalization.ins.Translate(AttributeTabel.GetString("buySuccess")));
            }
            else
            {
                Toast.ShowToast(string.Format(MyLocalization.ins.Translate(AttributeTabel.GetString("propBuyFailDes")), 
                    MyLocalization.ins.Translate(AttributeTabel.GetString("coinProp")), 
                    999999));
            }
        }
    }
}
