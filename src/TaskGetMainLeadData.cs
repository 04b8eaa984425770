/*
 * Requests the same ranking page as TaskGetLeadboradData, but appends the other players to
 * LeadBoardApater.Ins.Infos instead of broadcasting them, so repeated pages accumulate in one
 * list.
 */
using System.Collections;
using UnityEngine;

public class TaskGetMainLeadData : HttpTask
{
    string rankId;
    int start;
    int count;
    public TaskGetMainLeadData(string rankid, int startNum, int cout)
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
                // Unlike TaskGetLeadboradData, the score text keeps its JSON form here, with no
                // quote removal.
                pairObj.myScore = obj["data"]["score"].ToString();
                pairObj.myRank = obj["data"]["rank"].n;
            }
            else
            {
                pairObj.myScore = "0";
                pairObj.myRank = 0;
            }

            pairObj.items = new ArrayList();
            // The list is the adapter's own; it is extended in place and then assigned back
            // through the Infos property.
            System.Collections.Generic.List<LeadBoardApater.PlayerLeadInfo> data = LeadBoardApater.Ins.Infos;
            int sum = data.Count;
            // Entries are added in reply order after whatever is already there, e.g. a second page
            // of 10 after a first page of 10 gives 20 entries.
            for (int i = 0; i < obj["data"]["otherPlayer"].list.Count; i++)
            {
                LeadBoardApater.PlayerLeadInfo user = new LeadBoardApater.PlayerLeadInfo();
                user.name = obj["data"]["otherPlayer"].list[i]["userName"].str;
                user.rank = obj["data"]["otherPlayer"].list[i]["rank"].n + string.Empty;
                user.score = obj["data"]["otherPlayer"].list[i]["score"].str;

                data.Add(user);

            }

            LeadBoardApater.Ins.Infos = data;
        }
        else
        {
            Util.LogError("TaskGetMainLeadData error" + result);
        }
    }

    /// <summary>
    /// Appends ten sample players named hello0 to hello9, ranked upward from the current count;
    /// with 5 existing entries, for example, their ranks are 5 to 14.
    /// </summary>
    void TestData()
    {
        System.Collections.Generic.List<LeadBoardApater.PlayerLeadInfo> data = LeadBoardApater.Ins.Infos;
        int sum = data.Count;
        for (int i = 0; i < 10; i++)
        {
            LeadBoardApater.PlayerLeadInfo user = new LeadBoardApater.PlayerLeadInfo();
            user.name = "hello"+i;
            user.rank = (sum+i).ToString();
            user.score = i.ToString();
            data.Add(user);
        }
        LeadBoardApater.Ins.Infos = data;
    }
}
