using UnityEngine;

/// <summary>
/// Logs in with the device id; the reply gives the session (null while logged out) and the
/// player's name.
/// </summary>
public class TaskUserLogin : HttpTask
{
    public static string session;

    public static string UserName { get; set; }

    public TaskUserLogin()
    {
        msgId = 1002;
    }

    public override WWW Send()
    {
        var data = new System.Collections.Generic.Dictionary<string, string>();
        data["message_id"] = msgId.ToString();
        data["device_id"] = SystemInfo.deviceUniqueIdentifier;
        WWW res = HttpServers.CreateLeadBoardHttpNewHandler("/User/Login", data);
        return res;
    }

    public override void Receive(JSONObject obj)
    {
        int result = (int)obj["result"].n;
        if (result == 0)
        {
            session = obj["data"]["session"].str;
            UserName = obj["data"]["userName"].str;
        }
        else
        {
            Util.LogError("TaskUserLogin error" + result);
        }
    }
}
