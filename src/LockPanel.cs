using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 章节锁：下一章的首关要累计足够的星星才开放（不够可用钻石买星星，见 Button_buyStar）
/// </summary>
/// <remarks>
/// The locks come from the stage table: a stage whose openCont holds Tag.starCondition at
/// position i needs the star total in subOpenCont at position i. lockIndex is the stageNo of the
/// next locked stage and lockNum the stars it needs; both are -1 when no lock is ahead. Owned
/// stars are the earned ones plus the bought ones (PlayerConfig.GetBuyStarNum).
/// </remarks>
public class LockPanel
{
    private static LockPanel ins;

    public static LockPanel Ins
    {
        get
        {
            if (ins == null)
            {
                ins = new LockPanel();
                ins.init();
            }
            return ins;
        }
    }

    /// <summary>
    /// 开放 lockIndex 关所需的星星总数，-1 为没有限制
    /// </summary>
    public int lockNum { get; set; }

    /// <summary>
    /// 下一个锁住的关卡编号，-1 为没有
    /// </summary>
    public int lockIndex { get; set; }

    /// <summary>
    /// 玩家所在的章节（curStageNo / 20）
    /// </summary>
    public int lockItem { get; set; }

    private LockPanel()
    {
    }

    private void init()
    {
        PlayerConfig config = PlayerConfig.GetInstance();
        int curStageNo = config.curStageNo;
        lockItem = curStageNo / Tag.PerPageGKNum;
        // A lock right after the last stage passed counts until AddPanel finds it covered by the
        // owned stars (bought stars included) and opens it.
        lockIndex = FindLockGkId(curStageNo);
        lockNum = GetLockStar(lockIndex);
    }

    /// <summary>
    /// 已开放的下一关之后的第一个锁
    /// </summary>
    public int getNextLockGkId()
    {
        return FindLockGkId((int)PlayerConfig.GetInstance().curStageNo + 1);
    }

    /// <summary>
    /// getNextLockGkId 那一关所需的星星总数，-1 为没有
    /// </summary>
    public int getNextLockStar()
    {
        return GetLockStar(getNextLockGkId());
    }

    /// <summary>
    /// 玩家来到锁前时显示锁（选关页 Grid 第一页的 middle 下）；星星已够则直接开放下一章
    /// </summary>
    public void AddPanel()
    {
        PlayerConfig config = PlayerConfig.GetInstance();
        if (lockIndex == -1 || (int)config.curStageNo < lockIndex - 1)
        {
            return;
        }
        if (GetOwnedStar() >= lockNum)
        {
            lockIndex = getNextLockGkId();
            lockNum = getNextLockStar();
            config.SaveLock(false);
            return;
        }

        GameObject grid = GameObject.Find("Grid");
        if (grid == null || grid.transform.childCount == 0)
        {
            Util.LogError("LockPanel: no level grid");
            return;
        }
        Transform middle = grid.transform.GetChild(0).FindChild("middle");
        if (middle == null)
        {
            Util.LogError("LockPanel: no middle in the level grid");
            return;
        }
        if (middle.FindChild("unLock(Clone)") == null)
        {
            GameObject panel = GameObject.Instantiate(Resources.Load("unLock")) as GameObject;
            UGUITool.Ins.addChild(panel, middle);
            panel.transform.FindChild("unlockText").GetComponent<Text>().text =
                string.Format(MyLocalization.ins.Translate(AttributeTabel.GetString("unlockText")), lockNum);
            // The chapter stays closed until Button_buyStar (or enough stars) opens it.
            panel.GetComponent<Button>().interactable = false;
            panel.SetActive(true);
        }
        config.SaveLock(true);
    }

    private int GetOwnedStar()
    {
        PlayerConfig config = PlayerConfig.GetInstance();
        return (int)config.starNum + config.GetBuyStarNum();
    }

    /// <summary>
    /// The stageNo of the first star-locked stage after stage afterGkId, or -1.
    /// </summary>
    private int FindLockGkId(int afterGkId)
    {
        List<StageData> stages = StageManager.GetInstance().stageDatas;
        for (int i = 0; i < stages.Count; i++)
        {
            int gkId = stages[i].GetStageNo();
            if (gkId > afterGkId && GetStar(stages[i]) != -1)
            {
                return gkId;
            }
        }
        return -1;
    }

    /// <summary>
    /// Stars needed to open stage gkId, or -1 when it has no star lock.
    /// </summary>
    private int GetLockStar(int gkId)
    {
        List<StageData> stages = StageManager.GetInstance().stageDatas;
        for (int i = 0; i < stages.Count; i++)
        {
            if (stages[i].GetStageNo() == gkId)
            {
                return GetStar(stages[i]);
            }
        }
        return -1;
    }

    private int GetStar(StageData stage)
    {
        if (stage.openCont == null || stage.subOpenCont == null)
        {
            return -1;
        }
        for (int i = 0; i < stage.openCont.Length && i < stage.subOpenCont.Length; i++)
        {
            if (stage.openCont[i] == Tag.starCondition)
            {
                return stage.subOpenCont[i];
            }
        }
        return -1;
    }
}
