/*
 * Spends the prop by asking the field to undo a step. A use is counted and one is taken from stock
 * only when no undo is already running and Undo reports success.
 */
using System.Collections.Generic;

/// <summary>
/// 1001 回退
/// 生效和全局的回退不一样，这里为记录上一步
/// </summary>
/// 
public class GoBackProp : BaseProp
{
    public GoBackProp()
    {
        PropType = PropManager.PropType.GoBack;
        CurState = PropUseState.init;
        UseType = PropUseType.Nomal;
        UseNum = 0;
    }

    public override PropUseState PreUse(Dictionary<string, string> data)
    {
        // While an undo is already in progress, Undo is called again, but that call neither counts
        // a use nor consumes stock.
        if (Field.ins.isUndoIng != true)
        {
            if (Field.ins.Undo())
            {
                UseNum++;

                //数量减一
                PlayerConfig.GetInstance().consumeProp(PropType);
            }
        }
        else if (Field.ins.isUndoIng == true)
        {
            Field.ins.Undo();
        }

        // The state ends as done whatever the undo returned, so a failed undo also finishes the
        // prop.
        CurState = PropUseState.done;
        return CurState;
    }

    public override PropUseState Use()
    {
        return CurState;
    }
}
