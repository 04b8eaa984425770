/*
 * Base for HTTP requests: Send builds the request and Receive handles the parsed reply.
 */
using UnityEngine;

public class HttpTask
{
    public int msgId;
    public string url;

    public virtual WWW Send()
    {
        return null;
    }

    public virtual void Receive(JSONObject obj)
    {
    }
}
