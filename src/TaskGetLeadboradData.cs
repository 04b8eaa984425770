/*
 * Requests one page of a ranking and broadcasts it as a paginator through AppFacade under the name
 * Leadboard_Event.
 */
using System;
using System.Collections;
using UnityEngine;

public class TaskGetLeadboradData : HttpTask
{
    string rankId;
    int start;
    int count;
    /// <summary>
    /// msgId 1001 is shared with the other ranking requests; startNum and cout become the page's
    /// start_num and size.
    /// </summary>
    public TaskGetLeadboradData(string rankid, int startNum, int cout)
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
            pairObj.leaderboardName = rankId;
            // Without a score entry, the player is treated as unranked, with score "0" and rank 0.
            if (obj["data"]["score"] != null)
            {
                // The score is taken as JSON text with its quotes removed, so the string value
                // "1200" becomes 1200.
                pairObj.myScore = obj["data"]["score"].ToString().Replace("\"" , string.Empty);
                pairObj.myRank = obj["data"]["rank"].n;
            }
            else
            {
                pairObj.myScore = "0";
                pairObj.myRank = 0;
            }

            pairObj.items = new ArrayList();
            for (int i = 0; i < obj["data"]["otherPlayer"].list.Count; i++)
            {
                KTUser user = new KTUser();
                user.nickname = obj["data"]["otherPlayer"].list[i]["userName"].str;
                // The numeric rank is turned into a string by concatenating it with an empty
                // string.
                user.rank = obj["data"]["otherPlayer"].list[i]["rank"].n + string.Empty;
                user.score = obj["data"]["otherPlayer"].list[i]["score"].str;
                
                pairObj.items.Add(user);
            }

            // Only a successful reply is broadcast; an error result is logged and nothing is sent.
            AppFacade.Instance.SendMessageCommand("Leadboard_Event", pairObj);
        }
        else
        {
            Util.LogError("TaskGetLeadboradData error" + result);
        }
    }
}
