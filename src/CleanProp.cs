/*
 * Applies its effect immediately in PreUse: it reports the Clean prop type to the field, takes one
 * from stock, flies its icon to "TimeCount" and sets the state to done. Use only returns that
 * state, and UseNum stays 0.
 */
using System.Collections.Generic;

/// <summary>
/// 1003 增加清屏，并且增加对应分数
/// 使用生效
/// </summary>
/// 
public class CleanProp : BaseProp
{
    public CleanProp()
    {
        UseType = PropUseType.Nomal;
        PropType = PropManager.PropType.Clean;
        CurState = PropUseState.init;
        UseNum = 0;
    }

    public override PropUseState PreUse(Dictionary<string, string> data)
    {
        // The field carries out the actual effect; this class only triggers it and plays the icon
        // flight.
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
