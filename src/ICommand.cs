/*---------------------------------------------*/
//命令接口，Command的执行入口
/*---------------------------------------------*/
public interface ICommand
{
    /// <summary>
    /// Called with the message that is passed to this command.
    /// </summary>
    void Execute(IMessage message);
}
