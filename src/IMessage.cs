/*---------------------------------------------*/
//消息接口，消息的标识和参数
/*---------------------------------------------*/
public interface IMessage
{
    /// <summary>
    /// Name is read-only here, while Body and Type can be reassigned.
    /// </summary>
    string Name { get; }
    object Body { get; set; }
    string Type { get; set; }
}
