using UnityEngine;

/// <summary>
/// Asks whether a name is taken; a free name becomes the player's. The answer goes to
/// ServerManager.reportDup (true = taken).
/// </summary>
public class TaskIsDuplica : HttpTask
{
    string newName;
    public TaskIsDuplica(string newName)
    {
        msgId = 1004;
        this.newName = newName;
    }

    public override WWW Send()
    {
        var data = new System.Collections.Generic.Dictionary<string, string>();
        data["message_id"] = msgId.ToString();
        data["session"] = TaskUserLogin.session;
        data["user_name"] = newName;
        WWW res = HttpServers.CreateLeadBoardHttpNewHandler("/User/IsDuplicate", data);
        return res;
    }

    public override void Receive(JSONObject obj)
    {
        int result = (int)obj["result"].n;
        if (result == 0)
        {
            ServerManager.Instance.reportDup((int)obj["data"]["isDuplicate"].n != 0);
        }
        else
        {
            Util.LogError("TaskIsDuplica error" + result);
        }
    }
}
