using UnityEngine;

/// <summary>
/// The buy button of the level's buy panels (time, steps, clears, undo): buys the panel's prop if
/// none is left and uses it.
/// </summary>
public class Button_buyProp : UGuiBtnEvent
{
    public PropManager.PropType propType = PropManager.PropType.Time;

    public override void OnClick(GameObject o)
    {
        switch (propType)
        {
            case PropManager.PropType.Time:
                Field.ins.BuyTime();
                break;
            case PropManager.PropType.Move:
                Field.ins.BuyStepCount();
                break;
            case PropManager.PropType.Clean:
                Field.ins.BuyCleanCount();
                break;
            case PropManager.PropType.GoBack:
                Field.ins.BuyGoBackCount();
                break;
        }
    }
}
