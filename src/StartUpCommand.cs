/*
 * Startup command that registers the resource manager and the game manager with the facade under
 * their type names, then logs.
 */
using UnityEngine;

public class StartUpCommand : ControllerCommand
{
    public override void Execute(IMessage message)
    {
        AppFacade.Instance.AddManager<SimpleFramework.Manager.ResourceManager>("ResourceManager");
        AppFacade.Instance.AddManager<SimpleFramework.Manager.GameManager>("GameManager");

        Debug.Log("SimpleFramework StartUp-------->>>>>");
    }
}
