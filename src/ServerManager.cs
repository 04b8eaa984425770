using UnityEngine;
using System;

public class ServerManager : SingletonTemplate<ServerManager>
{
    public delegate void ServerEventHandler(bool flag);
    public event ServerEventHandler ServerEvent;

    public delegate void ServerRangeHandler(int range);
    public event ServerRangeHandler serverRange;
    public void isDuplica(String newName) {
        
    }

    /// <summary>
    /// Passes the duplicate result to ServerEvent. With no subscribers, nothing happens.
    /// </summary>
    public void reportDup(bool flag) {
        if (ServerEvent != null)
            ServerEvent(flag);

    }

    /// <summary>
    /// Passes the range to serverRange. With no subscribers, nothing happens.
    /// </summary>
    public void reportRange(int range)
    {
        if(serverRange!=null)
            serverRange(range);
    }

    
}
