/*
 * Three requests for the feedback chat, each posting the game session to a FeedBack endpoint and
 * passing the reply to FeedBackProxy. The server's lastTime value acts as a shared cursor:
 * requests send the stored value, and successful replies overwrite it.
 */
using UnityEngine;

public class TaskGetContent : HttpTask
{
    public TaskGetContent()
    {
        msgId = 10013;
    }

    /// <summary>
    /// A result of 0 means success; any other result is ignored.
    /// </summary>
    public override void Receive(JSONObject obj)
    {
        int  result = (int)obj["result"].n;
        if (result == 0)
        {

            string newLastTime = obj["data"]["lastTime"].n.ToString();
            // The old value must be read before SetLastTime replaces it, because the comparison
            // below needs it.
            string oldLastTime = FeedBackProxy.lastTime;
            FeedBackProxy.Ins.SetLastTime(newLastTime);
            FeedBackProxy.Ins.SetSessionClose(false);
            // Messages are forwarded only when a previous time exists and differs from the
            // server's. For example, an old value of 0 means a first fetch and nothing is shown,
            // while old 120 and new 150 forwards every content entry.
            if (int.Parse(oldLastTime) != 0)
            {
                if((int.Parse(oldLastTime) - int.Parse(newLastTime)) != 0)
                {
                    // Each entry supplies Content, Sender and Time strings, which are forwarded in
                    // list order.
                    var msg_list = obj["data"]["content"].list;
                    for (int i = 0; i < msg_list.Count; i++)
                    {
                        FeedBackProxy.Ins.ReveiveMessage(msg_list[i]["Content"].str, msg_list[i]["Sender"].str,
                        msg_list[i]["Time"].str);
                    }
                }
            }
        }
    }

    public override WWW Send()
    {
        var data = new System.Collections.Generic.Dictionary<string, string>();
        data["message_id"] = msgId.ToString();
        data["session"] = TaskMachineCollection.gameSession;
        data["lastTime"] = FeedBackProxy.lastTime;

        WWW res = HttpServers.CreatePlatfomHttpHandler("/FeedBack/GetMessage", data);
        return res;
    }
}

public class TaskSendContent : HttpTask
{
    string mConent;
    /// <summary>
    /// Translated when the task is constructed, since field initializers run before the constructor
    /// body.
    /// </summary>
    string errorStr = MyLocalization.ins.Translate(AttributeTabel.GetString("sendError"));
    public TaskSendContent(string content)
    {
        mConent = content;
        msgId = 10011;
    }

    public override void Receive(JSONObject obj)
    {
        int result = (int)obj["result"].n;
        if (result == 0)
        {
            int lastTime = (int)obj["data"]["lastTime"].n;
            FeedBackProxy.Ins.SetLastTime(lastTime.ToString());
            FeedBackProxy.Ins.SetSessionClose(false);
            // The text reaches SendMyMessage either way; on a non-zero result, errorStr is
            // appended and lastTime is left unchanged.
            FeedBackProxy.Ins.SendMyMessage(mConent);
        }
        else
            FeedBackProxy.Ins.SendMyMessage(mConent + errorStr);
    }

    public override WWW Send()
    {
        var data = new System.Collections.Generic.Dictionary<string, string>();
        data["session"] = TaskMachineCollection.gameSession;
        data["sendContent"] = mConent;
        data["message_id"] = msgId.ToString();
        WWW res = HttpServers.CreatePlatfomHttpHandler("/FeedBack/send", data);
        return res;
    }
}

public class TaskUpdateMsg : HttpTask
{
    public TaskUpdateMsg()
    {
        msgId = 10012;
    }

    public override WWW Send()
    {
        var data = new System.Collections.Generic.Dictionary<string, string>();
        data["session"] = TaskMachineCollection.gameSession;
        data["lastTime"] = FeedBackProxy.lastTime;
        data["message_id"] = msgId.ToString();
        WWW res = HttpServers.CreatePlatfomHttpHandler("/FeedBack/GetLastTime", data);
        return res;
    }

    public override void Receive(JSONObject obj)
    {
        int result = (int)obj["result"].n;
        if (result == 0)
        {
            // An isOver value of 2 marks the session closed; any other value passes the new time
            // to CheckSessionNews.
            int isOver = (int)obj["data"]["isOver"].n;
            if (isOver == 2)
            {
                FeedBackProxy.Ins.SetSessionClose(true);
            }
            else
            {
                string newTime = obj["data"]["lastTime"].n.ToString();
                FeedBackProxy.Ins.CheckSessionNews(int.Parse(newTime));
            }
        }
        else
        {
            Util.LogError("TaskUpdateMsg error" + result);
        }
    }
}
