/*---------------------------------------------*/
//状态机消息类型
/*---------------------------------------------*/
public enum MSGType
{
    /// <summary>
    /// Message kinds for the state machine; values start at 0 with GridClean.
    /// </summary>
    GridClean,
    GridCrash,
    IceCrash,
    FieldMove,
    FieldMoveOver,
    UseProp,
    TimeOver,
}
