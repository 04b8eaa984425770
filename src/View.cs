using System.Collections.Generic;
using UnityEngine;

/*---------------------------------------------*/
//所有View基类，接收门面转发的消息
/*---------------------------------------------*/
public class View : MonoBehaviour, IView
{
    /// <summary>
    /// Registers the view for the message names; the facade then delivers each such message to it.
    /// </summary>
    protected void RegisterMessage(IView view, List<string> messages)
    {
        if (messages == null || messages.Count == 0)
            return;
        AppFacade.Instance.RegisterViewCommand(view, messages.ToArray());
    }

    protected void RemoveMessage(IView view, List<string> messages)
    {
        if (messages == null || messages.Count == 0)
            return;
        AppFacade.Instance.RemoveViewCommand(view, messages.ToArray());
    }

    public virtual void OnMessage(IMessage message)
    {
    }
}
