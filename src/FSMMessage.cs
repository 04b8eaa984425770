/*---------------------------------------------*/
//状态机消息：发送者和消息类型
/*---------------------------------------------*/
public class FSMMessage
{
    public object sender;
    public string name;
    public MSGType type;

    public FSMMessage(object sender, MSGType type)
    {
        // The sender may be any value; BtnUseProp passes the prop type.
        this.sender = sender;
        this.type = type;
        // The name is the enum's name, e.g. MSGType.UseProp gives "UseProp".
        this.name = type.ToString();
    }
}
