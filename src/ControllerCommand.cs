/*
 * Base for command classes: Execute receives a message and does nothing unless a subclass
 * overrides it.
 */
using UnityEngine;

/*---------------------------------------------*/
//所有Command基类，业务逻辑类
/*---------------------------------------------*/

public class ControllerCommand : ICommand
{
    public ControllerCommand()
        : base()
    {
    }

    public virtual void Execute(IMessage message)
    {
    }

}
