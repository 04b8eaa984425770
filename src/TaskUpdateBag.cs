using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Reports a change in the bag: args "jsonData" holds a one-entry JSON object (an item name and
/// its count). The reply is not read.
/// </summary>
public class TaskUpdateBag : HttpTask
{
    Hashtable args;
    public TaskUpdateBag(Hashtable args)
    {
        msgId = 10003;
        this.args = args;
    }

    public override WWW Send()
    {
        var data = new System.Collections.Generic.Dictionary<string, string>();
        data["message_id"] = msgId.ToString();
        data["session"] = TaskMachineCollection.gameSession;
        data["jsonData"] = Convert.ToString(args["jsonData"]);
        WWW res = HttpServers.CreatePlatfomHttpHandler("/Bag/Update", data);
        return res;
    }
}
