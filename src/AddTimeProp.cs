/*
 * Applies its effect immediately in PreUse: it reports the prop type to the field, flies a copy of
 * its icon to the object named "TimeCount", takes one from the player's stock, and finishes in the
 * done state. Use does nothing and only returns that state; UseNum is never raised here.
 */
using System.Collections.Generic;

/// <summary>
/// 1002 时间增加
/// 使用生效
/// </summary>
/// 
public class AddTimeProp : BaseProp
{
    public AddTimeProp()
    {
        UseType = PropUseType.Nomal;
        PropType = PropManager.PropType.Time;
        CurState = PropUseState.init;
        UseNum = 0;
    }

    /// <summary>
    /// The data argument is not read. The state is done after a single call, so the per-frame Use
    /// has nothing left to do.
    /// </summary>
    public override PropUseState PreUse(Dictionary<string, string> data)
    {

        Field.ins.UseProp(PropType);


        IconFly("TimeCount");
        
        //数量减一
        PlayerConfig.GetInstance().consumeProp(PropType);
        CurState = PropUseState.done;
        return CurState;
    }

    public override PropUseState Use()
    {

        return CurState;
    }
}
