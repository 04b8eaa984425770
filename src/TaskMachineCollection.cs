/*
 * Builds a request from the message id, the device id and any caller arguments, then keeps the
 * session from a successful reply in a static field. TaskSendTime, TaskPropUse and TaskUpdateBag
 * read that field, so they carry a null session if sent before this reply arrives.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Reports the device to the feedback host at start; the reply gives the session used by every
/// feedback request.
/// </summary>
public class TaskMachineCollection : HttpTask
{
    public static string gameSession;
    Hashtable args;
    public TaskMachineCollection(Hashtable args)
    {
        msgId = 10001;
        this.args = args;
    }

    public override WWW Send()
    {
        var data = new System.Collections.Generic.Dictionary<string, string>();
        data["message_id"] = msgId.ToString();
        data["device_id"] = SystemInfo.deviceUniqueIdentifier;
        if (args != null)
        {
            foreach (DictionaryEntry item in args)
            {
                // These keys are written after message_id and device_id, so a caller key with
                // either name replaces it.
                data[item.Key.ToString()] = Convert.ToString(item.Value);
            }
        }
        WWW res = HttpServers.CreatePlatfomHttpHandler("/Machine/Collection", data);
        return res;
    }

    public override void Receive(JSONObject obj)
    {
        int result = (int)obj["result"].n;
        if (result == 0)
        {
            // On a nonzero result, gameSession keeps its earlier value.
            gameSession = obj["data"]["session"].str;
        }
        else
        {
            Util.LogError("TaskMachineCollection error" + result);
        }
    }
}
