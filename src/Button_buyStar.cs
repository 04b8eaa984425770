/*
 * Uses diamonds to buy the stars still missing to unlock the next locked stage. On success, the
 * bought-star total is saved, LockPanel moves to the next lock, the stages are rebuilt and the
 * unlock animation plays. If there are too few diamonds, the diamond purchase panel opens instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Button_buyStar : UGuiBtnEvent {
    public GameObject objPanel;
    /// <summary>
    /// 用户点击购买
    /// </summary>
    /// <param name="o"></param>
    public override void OnClick(GameObject o)
    {
        int lockNum = LockPanel.Ins.lockNum;//改某一关卡已经解压所需要的总星星数量
        int compareStarNum = (int)PlayerConfig.GetInstance().starNum + PlayerConfig.GetInstance().GetBuyStarNum();//现在拥有的星星数量
        int needStarNum = lockNum - compareStarNum;//购买星星数量
        // Tiers are scanned from the last one down, and only the first threshold lower than the
        // shortfall is used; for example, lockNum 30 with 22 owned stars gives a shortfall of 8.
        // If no threshold is lower, the click does nothing.
        for (int i = Tag.diamondIndex.Length - 1; i >= 0; i--)//确定消费的钻石数量
        {
            if (needStarNum > Tag.diamondIndex[i])
            {
                // The whole shortfall is charged at that tier's per-star price.
                int needDiamond = Tag.diamondNeed[i] * needStarNum;
                if (PlayerConfig.GetInstance().reduceDiamond(needDiamond))//钻石是否足够
                {
                    PlayerConfig.GetInstance().SaveBuyStarNum(PlayerConfig.GetInstance().GetBuyStarNum() + needStarNum);
                    // The lock moves to the next stage id and its star requirement, and the lock
                    // flag is saved as false, before the stages are rebuilt.
                    LockPanel.Ins.lockIndex = LockPanel.Ins.getNextLockGkId();
                    LockPanel.Ins.lockNum = LockPanel.Ins.getNextLockStar();
                    PlayerConfig.GetInstance().SaveLock(false);
                    NewGameController.ins.InitStages();
                    StartCoroutine(destroyPanel());
                    if (objPanel != null)
                    {
                        objPanel.SetActive(false);
                    }
                    else
                    {
                        Debug.LogError("购买星星面板没有及时隐藏");
                    }
                }
                else
                {
                    GameObject diamondBuyPanle = Instantiate(Resources.Load("diamondPanel")) as GameObject;
                    Transform parentTransform = GameObject.Find("Canvas_window").transform;
                    UGUITool.Ins.addChild(diamondBuyPanle, parentTransform);
                    diamondBuyPanle.SetActive(true);
                }
                // Only one tier is ever used, whether or not the purchase succeeded.
                break;
            }
        }
    }
    /// <summary>
    /// Triggers isClick on the unLock(Clone) under the first Grid child's middle, re-enables its
    /// button and attaches AutoDestory.
    /// </summary>
    private IEnumerator destroyPanel()
    {
        GameObject grid = GameObject.Find("Grid");
        Transform middle = grid.transform.GetChild(0).FindChild("middle");
        Transform unlock = middle.FindChild("unLock(Clone)");
        unlock.GetComponent<Animator>().SetTrigger("isClick");
        unlock.GetComponent<Button>().interactable = true;
        unlock.gameObject.AddComponent<AutoDestory>();
        yield return 1;
        
        
    }
    public void PlayerOVer()
    {
        LockPanel.Ins.AddPanel();
    }
}
