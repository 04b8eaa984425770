/*
 * Applies its effect immediately in PreUse: it reports the Move prop type to the field, takes one
 * from stock, flies its icon to "TimeCount" and sets the state to done. Use only returns that
 * state.
 */
using System.Collections.Generic;

public class MoveProp : BaseProp
{
    public MoveProp()
    {
        UseType = PropUseType.Nomal;
        PropType = PropManager.PropType.Move;
        CurState = PropUseState.init;
        UseNum = 0;
    }

    public override PropUseState PreUse(Dictionary<string, string> data)
    {
        Field.ins.UseProp(PropType);

        //数量减一
        PlayerConfig.GetInstance().consumeProp(PropType);

        IconFly("TimeCount");
        CurState = PropUseState.done;

        return CurState;
    }

    public override PropUseState Use()
    {

        return CurState;
    }
}
