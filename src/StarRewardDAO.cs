/*
 * Loads the star reward tiers once, when the singleton is created, from
 * ExtDataParser.GetStarReward rows of id, star count, type, reward id and amount. Each query scans
 * the tiers in table order, so the results assume the tiers are sorted by ascending star count.
 * The queries find the highest tier reached, the first tier at or above a total, all tiers
 * reached, the tiers with given ids, and the tier after a given id.
 */
using UnityEngine;
using System.Collections.Generic;

public class StarRewardDAO : SingletonTemplate<StarRewardDAO> {

    public int num;
    /// <summary>
    /// 星星奖励 从0 开始 1,2,3,4...
    /// </summary>
    private List<StarReward> rewards;

    public StarRewardDAO()
    {
        transEntity();
    }

    public void transEntity()
    {
        rewards = new List<StarReward>();

        List<List<string>> lists = ExtDataParser.GetStarReward();
        if (lists == null || lists.Count == 0)
        {
            Debug.LogError("StarReward is null");
            return;
        }
        for (int i = 0; i < lists.Count; i++)
        {
            List<string> row = lists[i];
            string id = row[0].Trim();
            // Columns 1, 2 and 4 go through int.Parse, so a blank or text cell throws out of the
            // constructor.
            int starNum = int.Parse(row[1].Trim());
            int type = int.Parse(row[2].Trim());
            string rewardId = row[3].Trim();
            int rewardNum = int.Parse(row[4].Trim());

            StarReward reward = new StarReward(id, starNum, type, rewardId, rewardNum);
            rewards.Add(reward);
        }
    }

    /// <summary>
    /// 检测当星星数大于某档星星领奖项 则获的前一档星星奖励
    /// </summary>
    /// <param name="starNum"></param>
    /// <returns></returns>
    public StarReward GetOneStarReward(int starNum)
    {
        if (rewards == null || rewards.Count == 0)
        {
            Debug.LogError("Star rewards is null");
            return null;
        }

        // Scanning from the end returns the highest tier reached: with tiers at 10, 20 and 30
        // stars, 25 stars gives the 20 tier. Fewer stars than the lowest tier gives null.
        for (int i = rewards.Count - 1; i >= 0; i--)
        {
            StarReward item = rewards[i];
            if (item.starNum <= starNum)
            {
                return item;
            }
        }

        return null;
    }

    /// <summary>
    /// Every tier needing at most starNum stars, in table order; an empty list when none qualify.
    /// </summary>
    public List<StarReward> GetLesStarReward(int starNum)
    {
        if (rewards == null || rewards.Count == 0)
        {
            Debug.LogError("Star rewards is null");
            return null;
        }
        List<StarReward> lesRewards = new List<StarReward>();

        for (int i = 0; i < rewards.Count; i++)
        {
            StarReward item = rewards[i];
            if (item.starNum <= starNum)
            {
                lesRewards.Add(item);
            }
        }
        return lesRewards;
    }

    public List<StarReward> GetStarRewardByIdList(List<int> ids)
    {
        if (rewards == null || rewards.Count == 0)
        {
            Debug.LogError("Star rewards is null");
            return null;
        }
        if (ids == null || ids.Count == 0)
        {
            Debug.LogError("reward ID is null");
            return null;
        }
        List<StarReward> itemsReward = new List<StarReward>();
        for (int i = 0; i < rewards.Count; i++)
        {
            StarReward item = rewards[i];
            for (int j = 0; j < ids.Count; j++)
            {
                // Ids are compared as strings, so a table id "05" never matches 5. Each tier is
                // added once for every matching entry in ids, so duplicate ids duplicate it.
                if (item.id.Equals(ids[j].ToString()))
                {
                    itemsReward.Add(item);
                }
            }
        }

        return itemsReward;
    }

    public StarReward GetNextStarReward(int starNum)
    {
        if (rewards == null || rewards.Count == 0)
        {
            Debug.LogError("Star rewards is null");
            return null;
        }
        for (int i = 0; i < rewards.Count; i++)
        {
            StarReward item = rewards[i];
            // Returns the first tier needing at least starNum stars: with tiers at 10, 20 and 30,
            // both 15 and 20 stars give the 20 tier. Past the last tier, the result is null.
            if(starNum <= item.starNum)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// 检测当星星数大于某档星星领奖项 返回 下一个星星奖励
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public StarReward GetNextStarReward(string id)
    {
        if (rewards == null || rewards.Count == 0)
        {
            Debug.LogError("Star rewards is null");
            return null;
        }
        if (id == null || id == string.Empty)
        {
            // With no id, the first tier is the next one.
            return rewards[0];
        }

        // An id not in the table counts as nothing claimed yet, like an empty id.
        int ix = -1;

        for (int i = 0; i < rewards.Count; i++)
        {
            StarReward item = rewards[i];
            
            if (id.Equals(item.id))
            {
                ix = i;
                break;
            }

        }
        // A match at index i returns tier i+1, so the second tier's id gives the third tier. The
        // last tier's id gives null because no tier follows it.
        if (ix != rewards.Count - 1)
        {
            return rewards[ix + 1];
        }
        
        return null;
    }

}
