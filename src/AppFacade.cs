/*
 * Creates one shared facade on first access, registers the start-up command during framework
 * initialisation, and runs that command once through StartUp.
 */
using UnityEngine;

/*---------------------------------------------*/
//门面类，核心类，负责整个PureMVC的初始化
/*---------------------------------------------*/

public class AppFacade : Facade
{
    private static AppFacade _instance;

    public AppFacade()
    {
    }

    public static AppFacade Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new AppFacade();
            }
            return _instance;
        }
    }

    protected override void InitFramework()
    {
        base.InitFramework();
        this.RegisterCommand("StartUp", typeof(StartUpCommand)); //程序启动Command
    }

    public void StartUp()
    {
        this.SendMessageCommand("StartUp", null);
        // Unregistering here means later "StartUp" messages no longer map to StartUpCommand.
        this.RemoveMultiCommand(new string[] { "StartUp" }); //启动完成之后删除启动Command
    }
}
