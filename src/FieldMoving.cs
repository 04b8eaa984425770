/*
 * Holds the field while pieces move and hands over to cleaning when FieldMoveOver arrives; in the
 * move game type, leaving this state costs one step.
 */
using UnityEngine;

public class FieldMoving : FSMState<Field>
{
	public FieldMoving()
	{
	}

	public override void OnEnter()
	{
		base.OnEnter();
	}
   public override void OnExit()
   {
       base.OnExit();
       //如果是一步消除模式        
       if (Owner.fieldStageData.GetGameType() == StageData.GameType.move)
       {
           Owner.step--;
       }
   }


	public override bool OnMessage(FSMMessage msg)
	{
		if (msg.name == MSGType.FieldMoveOver.ToString()) {
			Owner.fsm.ChangeState(FieldState.FieldCleaning.ToString());
			return true;
		}
		return base.OnMessage(msg);
	}
}
