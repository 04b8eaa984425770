/*
 * One star-reward tier: its id, the number of stars it needs, a type number, and a reward id and
 * amount. The constructor sets these, and they can be changed afterward.
 */
using UnityEngine;

public class StarReward {

    public StarReward()
    { }
    public StarReward(string id, int starNum, int type, string rewardId, int rewardNum)
    {
        this.id = id;
        this.starNum = starNum;
        this.type = type;
        this.rewardId = rewardId;
        this.rewardNum = rewardNum;
    }

    public string id { get; set; }
    public int starNum { get; set; }
    public int type { get; set; }
    public string rewardId { get; set; }
    public int rewardNum { get; set; }
}
