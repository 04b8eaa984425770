using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Reports a prop consumed in a level: prop_name, prop_num, prop_price and stage_id. The reply
/// is not read.
/// </summary>
public class TaskPropUse : HttpTask
{
    Hashtable args;
    public TaskPropUse(Hashtable args)
    {
        msgId = 10004;
        this.args = args;
    }

    public override WWW Send()
    {
        var data = new System.Collections.Generic.Dictionary<string, string>();
        data["message_id"] = msgId.ToString();
        data["session"] = TaskMachineCollection.gameSession;
        data["prop_name"] = Convert.ToString(args["prop_name"]);
        data["prop_num"] = Convert.ToString(args["prop_num"]);
        data["prop_price"] = Convert.ToString(args["prop_price"]);
        data["stage_id"] = Convert.ToString(args["stage_id"]);
        WWW res = HttpServers.CreatePlatfomHttpHandler("/Prop/Use", data);
        return res;
    }
}
