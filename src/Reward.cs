/*
 * Plain data for stage rewards: a RewardItem holds a physical amount, a coin amount, a prop id and
 * a prop count, and a Reward ties one stage id to its list of items.
 */
using UnityEngine;
using System.Collections.Generic;

public class RewardItem
{
    public int phyNum, coinNum;
    public string propId;
    public int propNum;
    public RewardItem(int phyNum, int coinNum, string propId, int propNum)
    {
        this.phyNum = phyNum;
        this.coinNum = coinNum;
        this.propId = propId;
        this.propNum = propNum;
    }
    public RewardItem()
    { }
}

public class Reward{

    public Reward() { }
    public Reward(int stageId, List<RewardItem> rewards)
    {
        this.stageId = stageId;
        this.rewards = rewards;
    }

    public int stageId { get; set; }
    /// <summary>
    /// RewardDAO fills this with up to three items, and GetOneReward reads item star - 1.
    /// </summary>
    public List<RewardItem> rewards { get; set; }
}
