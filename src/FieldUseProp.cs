/*
 * State entered to apply the selected prop. Bomb, Hammer and TimeReflux highlight their frame on
 * entry and wait for a UseProp message, which returns the field to idle. Every other prop gets
 * PreUse once on entry and is marked done on the first update, which sends the field back to idle.
 * The state also returns to idle when the board empties, when a normal game reports no blocks
 * left, or when a TimeOver message arrives. On exit it resets the prop's state, clears the
 * selection and the scene, and clears isUseProp.
 */
using UnityEngine;
using System;

//使用道具状态
public class FieldUseProp : FSMState<Field>
{
    public bool IsUse;
    public FieldUseProp()
    {
    }
    public override void OnEnter()
    {
        try
        {

            BaseProp prop = null;
            int gameType = 0;
            int index = -1;
            switch (Owner.curSelectProp.PropType)
            {

                case PropManager.PropType.Bomb:
                case PropManager.PropType.Hammer:
                case PropManager.PropType.TimeReflux:
                    prop = Field.ins.curSelectProp;
                    gameType = (int)Field.ins.fieldStageData.GetGameType();
                    // GetIndexByPropType depends on the game type; -1 means no frame is
                    // highlighted.
                    index = SingletonTemplate<PropDAO>.Instance.GetIndexByPropType(prop.PropType, gameType);
                    if (index != -1)
                    {
                        Field.ins.myScene.highlightFrame(index);
                    }

                    return;
                default:

                    // isUseProp keeps PreUse to one call until FieldIdle or OnExit clears the
                    // flag.
                    if (!Owner.isUseProp)
                    {
                        Owner.isUseProp = true;
                        Field.ins.curSelectProp.PreUse(null);
                    }
                    break;
            }

        }
        catch (Exception ex)
        {
            // Any exception during entry is only logged, so the state stays active even if the
            // prop was not prepared.
            Util.LogError(ex.ToString());
        }
    }
    public override void OnUpdate()
    {
        if (Owner.curSelectProp != null)

        {
            switch (Owner.curSelectProp.PropType)
            {

                case PropManager.PropType.Bomb:
                case PropManager.PropType.Hammer:
                case PropManager.PropType.TimeReflux:

                    break;
                default:
                    // Forcing done here means the other prop types leave on their first update,
                    // before Use is reached.
                    Owner.curSelectProp.CurState = PropUseState.done;
                    break;

            }
           

            
            if (Owner.curSelectProp.CurState == PropUseState.done)
            {
               
                Owner.fsm.ChangeState(FieldState.FieldIdle.ToString());
          
                return;
            }
            // Only Bomb, Hammer and TimeReflux get here, and Use is called on each frame until
            // they report done.
            Owner.curSelectProp.Use();

        }
        // This leaves when the board is empty, or in a normal game when the normal check reports no
        // blocks.
        if (Owner.CheckAllGridIsEmpty() || ((Owner.fieldStageData.GetGameType() == StageData.GameType.normal) && Owner.CheckNomalNoBlock()))
        {
            Owner.fsm.ChangeState(FieldState.FieldIdle.ToString());
        }

    }

    public override void OnExit()
    {
        // Leaving this state needs a non-null curSelectProp; with none selected, this line throws.
        Owner.curSelectProp.CurState = PropUseState.init;
        Owner.CleanSelectProp();
        Field.ins.myScene.idleReset();
        Owner.isUseProp = false;
        base.OnExit();
    }

    public override bool OnMessage(FSMMessage msg)
    {
        if (MSGType.UseProp.ToString().Equals(msg.name))
        {
            switch (Owner.curSelectProp.PropType)
            {

                case PropManager.PropType.Bomb:
                case PropManager.PropType.Hammer:
                case PropManager.PropType.TimeReflux:
                    //在这里使用道具
                    Owner.fsm.ChangeState(FieldState.FieldIdle.ToString());
                    break;


            }
        }



        // A TimeOver ends prop use in any case and returns to idle.
        if (MSGType.TimeOver.ToString().Equals(msg.name))
        {
            Owner.fsm.ChangeState(FieldState.FieldIdle.ToString());
        }
        return base.OnMessage(msg);
    }
}
