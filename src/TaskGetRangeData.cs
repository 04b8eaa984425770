/*
 * Fetches the player's own place in a ranking, keeps it in the static myRank and reports it to
 * ServerManager.
 */
using System;
using UnityEngine;

public class TaskGetRangeData : HttpTask
{
    string rankId;
    int start;
    int count;
    /// <summary>
    /// Shared across instances; holds the last rank received, or 0 before any reply.
    /// </summary>
    public static int myRank = 0;
    public TaskGetRangeData(string rankid, int startNum, int cout)
    {
        msgId = 1001;
        rankId = rankid;
        start = startNum;
        count = cout;
    }

    public override WWW Send()
    {
        string deviceId = SystemInfo.deviceUniqueIdentifier;
        var data = new System.Collections.Generic.Dictionary<string, string>();
        data["message_id"] = msgId.ToString();
        data["session"] = TaskUserLogin.session;
        data["start_num"] = start.ToString();
        data["size"] = count.ToString();
        data["ranking_id"] = rankId;
        WWW res = HttpServers.CreateLeadBoardHttpNewHandler("/RankingInfo/GetPlayerRanking", data);
        return res;
    }

    public override void Receive(JSONObject obj)
    {
        int result = (int)obj["result"].n;
        if (result == 0)
        {
            KTPlayLeaderboard.KTLeaderboardPaginator pairObj = new KTPlayLeaderboard.KTLeaderboardPaginator();
            if (obj["data"]["score"] != null)
            {
                // The rank is read only when a score entry exists; its JSON text is unquoted and
                // parsed, so "37" yields 37, and non-numeric text throws.
                pairObj.myRank = int.Parse(obj["data"]["rank"].ToString().Replace("\"" , string.Empty));
            }
            else
            {
                pairObj.myRank = 0;
            }

            myRank = (int)pairObj.myRank;
            // Reported after every successful reply, including one that gives rank 0.
            SingletonTemplate<ServerManager>.Instance.reportRange(myRank);
        }
        else
        {
            Util.LogError("TaskGetRangeData error" + result);
        }
    }
}
