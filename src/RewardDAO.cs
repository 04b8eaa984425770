/*
 * Builds the stage reward table once, when the singleton is created, from the rows
 * ExtDataParser.GetPassReward returns. Each row is a stage id followed by three groups of four
 * columns, and each group that parses becomes a RewardItem. GetOneReward then picks one of a
 * stage's items by star count.
 */
using UnityEngine;
using System.Collections.Generic;

public class RewardDAO : SingletonTemplate<RewardDAO>
{
    private List<Reward> rewards;
    

    public RewardDAO()
    {
        transEntity();
    }

    private void transEntity()
    {
        rewards = new List<Reward>();

        List<List<string>> lists = ExtDataParser.GetPassReward();
        if (lists == null || lists.Count == 0)
        {
            Util.LogError("reward csv is null...");
            return;
        }

        // A single null or empty cell anywhere rejects the whole table and leaves rewards empty.
        if (!checkFormat(lists))
        {
            return;
        }

        for (int i = 0; i < lists.Count; i++)
        {
            List<string> list = lists[i];
            // The stage id parse is not guarded, so a bad first column throws out of the
            // constructor.
            int stageId = int.Parse(list[0].Trim());

            List<RewardItem> rItems = new List<RewardItem>();

            int phyNum = 0, coinNum = 0;
            string propId = string.Empty;
            int propNum = 0;
            RewardItem item = null;

            for (int pos = 0; pos < 3; pos++)  //列数共分三对奖品 每对奖品 4列 phyNum coinNum propId propNum
            {
                try
                {
                    // Group pos starts at column 4*pos+1: pos 0 reads columns 1 to 4, pos 1 reads
                    // 5 to 8, and pos 2 reads 9 to 12.
                    phyNum = int.Parse(list[(4 * pos) + 1]);
                    coinNum = int.Parse(list[(4 * pos) + 2]);
                    propId = list[(4 * pos) + 3];
                    propNum = int.Parse(list[(4 * pos) + 4]);

                    item = new RewardItem(phyNum, coinNum, propId, propNum);

                    rItems.Add(item);
                }
                catch (System.Exception e)
                {
                    // A group that is missing or doesn't parse is logged with its stage id and
                    // skipped, so that stage gets fewer than three items.
                    Util.LogError(e.ToString());
                    Util.LogError(list[0]);
                }
            }
            
            Reward reward = new Reward(stageId, rItems);
            rewards.Add(reward);
        }
    }

    public bool checkFormat(List<List<string>> lists)
    {
        for (int i = 0; i < lists.Count; i++)
        {
            List<string> list = lists[i];
            for (int j = 0; j < list.Count; j++)
            {
                if (list[j] == null || list[j] == string.Empty)
                {
                    Util.LogError("line: " + i + "\t col:" + j + "\t is null");
                    return false;
                }
            }
        }
        return true;
    }

    public List<Reward> GetAllRewards()
    {
        if (rewards == null || rewards.Count == 0)
        {
            // Callers get null, not an empty list, when nothing was loaded.
            return null;
        }
        return rewards;
    }

    public RewardItem GetOneReward(int stageId, int star)
    {
        RewardItem item = new RewardItem();
        // Star 0 gives null; stars 1 to 3 map to items 0 to 2, so star 2 returns the second group.
        if (star == 0)
        {
            return null;
        }
        for (int i = 0; i < rewards.Count; i++)
        {
            if (stageId == rewards[i].stageId)
            {
                return rewards[i].rewards[star - 1];
            }
        }

        // A stage not in the table gives a new RewardItem with zero counts and a null propId, not
        // null.
        return item;
    }


}
