using UnityEngine;

/// <summary>
/// Submits the player's score to one leaderboard; the reply is not read.
/// </summary>
public class TaskSubmitScore : HttpTask
{
    string rankId;
    int score;
    public TaskSubmitScore(string leaderboardId, int score)
    {
        msgId = 1003;
        rankId = leaderboardId;
        this.score = score;
    }

    public override WWW Send()
    {
        var data = new System.Collections.Generic.Dictionary<string, string>();
        data["message_id"] = msgId.ToString();
        data["session"] = TaskUserLogin.session;
        data["ranking_id"] = rankId;
        data["score"] = score.ToString();
        WWW res = HttpServers.CreateLeadBoardHttpNewHandler("/RankingInfo/SubmitScore", data);
        return res;
    }
}
