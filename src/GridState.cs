/*---------------------------------------------*/
//格子状态名
/*---------------------------------------------*/
public enum GridState
{
    /// <summary>
    /// The values follow declaration order, so Idle is 0 and Show is 6.
    /// </summary>
    Idle,
    Clean,
    Dead,
    Move,
    MoveDes,
    Touch,
    Show,
}
