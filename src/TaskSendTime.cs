using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Sends its arguments to the feedback host as a time report; the reply is not read.
/// </summary>
public class TaskSendTime : HttpTask
{
    Hashtable args;
    public TaskSendTime(Hashtable args)
    {
        msgId = 10002;
        this.args = args;
    }

    public override WWW Send()
    {
        var data = new System.Collections.Generic.Dictionary<string, string>();
        data["message_id"] = msgId.ToString();
        data["session"] = TaskMachineCollection.gameSession;
        if (args != null)
        {
            foreach (DictionaryEntry item in args)
            {
                data[item.Key.ToString()] = Convert.ToString(item.Value);
            }
        }
        WWW res = HttpServers.CreatePlatfomHttpHandler("/Machine/SendTime", data);
        return res;
    }
}
