/*
 * Defines the per-piece states run by each Grid's state machine, each timing itself with the
 * owner's shared actionCoolDown counter. A piece sits in Idle, goes to Touch when clicked or given
 * a destination, Move while sliding toward DesPos, then MoveDes for a short pause before Idle,
 * which reports the finished move to the field. Clean plays the elimination sequence on a copy of
 * the piece, IceClean handles ice pieces, and Clean, Dead and IceClean report to the field state
 * machine through messages. Show plays the appear animation and returns to Idle.
 */
using System;
using UnityEngine;

/*---------------------------------------------*/
//Grid状态
/*---------------------------------------------*/

/// 
/// clean状态
/// 
public class Clean : FSMState<Grid>
{
    /// <summary>
    /// Copy of the owner made on entry; it plays the shake and death animations while the owner
    /// plays its own, and it is destroyed on exit or before a new copy is made.
    /// </summary>
    public GameObject cleanO;
    public bool isClean;
    public bool isPlayShake;
    public bool isShow;
    public bool isActionOver;
    public float shakeTime = 0.56f;  //震动时间
    public float cleanTime = 0.25f;//消除动画时间
    public float showTime = 0.6f;//再生动画时间
    private void CopyGrid()
    {
        if (cleanO != null)
        {
            UnityEngine.Object.Destroy(cleanO);
            cleanO = null;
        }
        cleanO = Owner.Copy();
    }
    public override void OnEnter()
    {
        base.OnEnter();
        Owner.PlayerAudio();
        Owner.isActionClean = false;
        Owner.actionCoolDown = 0.0f;
        this.CopyGrid();
        isClean = false;
        isPlayShake = false;
        isShow = false;
        isActionOver = false;
        //如果是第一个消除，要播震动
        if (PlayerState.GetInstance().combo == 0)
        {
            Util.Log("-----------isShake COMBO:" + PlayerState.GetInstance().combo);
            cleanO.GetComponent<Animator>().Play("dongdong" + Owner.getAnimatorIdx());
            isPlayShake = true;
            Owner.isShake = true;
            Owner._ani.Play("HideBlock");
        }
        else
        {
            this.isClean = true;
            cleanO.GetComponent<Animator>().Play("dead" + Owner.getAnimatorIdx());
            Owner.RemoveLayerFSM();
            Owner.data.isRemoveFlag = false;
        }
    }
    public override void OnExit()
    {
        Owner.isActionClean = false;
        Owner.data.isRemoveFlag = false;
        if (cleanO != null)
        {
            UnityEngine.Object.Destroy(cleanO);
            cleanO = null;
        }
        base.OnExit();
    }
    public override void OnUpdate()
    {
        // Timeline for a first elimination: the shake holds until 0.56 s, then the death animation
        // starts and the timer resets; after cleanTime/5 = 0.05 s the rebirth animation plays and
        // the timer resets again; after showTime + 0.05 = 0.65 s more, the copy is destroyed,
        // GridCrash goes to the field and the piece returns to Idle.
        Owner.actionCoolDown += Time.deltaTime;
        if (isPlayShake && Owner.actionCoolDown < this.shakeTime)
            return;
        isPlayShake = false;
        // A removal flag set while in this state strips another layer and marks the action as
        // over.
        if (Owner.data.isRemoveFlag)
        {
            Owner.RemoveLayerFSM();
            Owner.data.isRemoveFlag = false;
            Owner.actionCoolDown = 0;
            this.isActionOver = true;
        }
        // A dead owner skips the rest of the sequence and switches to Dead.
        if (Owner.isDead == true)
        {
            UnityEngine.Object.Destroy(cleanO);
            cleanO = null;
            Owner.fsm.ChangeState(GridState.Dead.ToString());
        }
        else
        {
            if (this.isClean == false)
            {
                cleanO.GetComponent<Animator>().Play("dead" + Owner.getAnimatorIdx());
                Owner.actionCoolDown = 0.0f;
                this.isClean = true;
            }
            else if (this.isClean && (isPlayShake == false) && this.isShow == false && Owner.actionCoolDown > cleanTime / 5.0f)
            {
                Owner._ani.Play("benchu" + Owner.getAnimatorIdx());
                Owner.actionCoolDown = 0.0f;
                this.isShow = true;
            }
            else if (this.isShow == false && Owner.actionCoolDown < this.showTime + cleanTime / 5.0f)
            {
                return;
            }
            else if (this.isShow == true && Owner.actionCoolDown < this.showTime + cleanTime / 5.0f)
            {
                return;
            }
            else
            {
                UnityEngine.Object.Destroy(cleanO);
                cleanO = null;
                Owner.field.fsm.HandleMessage(new FSMMessage(Owner, MSGType.GridCrash));
                Owner.fsm.ChangeState(GridState.Idle.ToString());
            }
        }
    }
}

/// 
/// dead状态
/// 
public class Dead : FSMState<Grid>
{
    public bool isOver;
    public float deadTime = 0.35f;
    public override void OnEnter()
    {
        Owner.PrintTagInfo("Dead");
        Owner.isActionDead = false;
        Owner.PlayerAnim("dead");
        base.OnEnter();
        Owner.actionCoolDown = 0.0f;
    }
    public override void OnExit()
    {
        base.OnExit();
        Owner.isActionDead = false;
    }
    /// <summary>
    /// After deadTime (0.35 s) it sends GridClean to the field on every later frame until something
    /// changes its state.
    /// </summary>
    public override void OnUpdate()
    {
        Owner.actionCoolDown += Time.deltaTime;
        if (Owner.actionCoolDown < deadTime)
            return;
        Owner.field.fsm.HandleMessage(new FSMMessage(Owner, MSGType.GridClean));
    }

}
/// 
/// GridTouch状态
/// 
public class GridTouch : FSMState<Grid>
{
    public override void OnEnter()
    {
        Owner.PrintTagInfo("GridTouch");
        Owner.PlayerAnim("touch");
        // Moves the touched piece to a high sibling index so it draws after lower-indexed
        // siblings.
        Owner.GetComponent<RectTransform>().SetSiblingIndex(500);
        base.OnEnter();
    }
    public override void OnExit()
    {
        Owner.isClick = false;
        base.OnExit();
    }
    /// <summary>
    /// Releasing the click returns the piece to Idle, and a non-zero DesPos means a destination was
    /// set, so the piece moves.
    /// </summary>
    public override void OnUpdate()
    {
        if (Owner.isClick == false)
        {
            Owner.fsm.ChangeState(GridState.Idle.ToString());
            return;
        }
        if (Owner.DesPos != Vector3.zero)
        {
            Owner.fsm.ChangeState(GridState.Move.ToString());
            return;
        }
    }
}
/// 
/// IceClean状态
/// 
class IceClean : FSMState<Grid>
{
    /// <summary>
    /// Casts the owner to Ice, so this state expects an Ice owner; on entry it strips one layer and
    /// clears the removal flag.
    /// </summary>
    public override void OnEnter()
    {
        Ice ice = Owner as Ice;
        ice.RemoveLayerFSM();
        ice.data.isRemoveFlag = false;
    }
    public override void OnExit()
    {

    }
    /// <summary>
    /// A dead ice piece sends GridClean on each update while it stays here; otherwise IceCrash is
    /// sent once and the piece returns to Idle.
    /// </summary>
    public override void OnUpdate()
    {
        if (Owner.isDead == true)
        {
            Owner.field.fsm.HandleMessage(new FSMMessage(Owner, MSGType.GridClean));
        }
        else
        {
            Ice ice = Owner as Ice;
            ice.field.fsm.HandleMessage(new FSMMessage(Owner, MSGType.IceCrash));
            ice.fsm.ChangeState(GridState.Idle.ToString());
        }
    }
}

/// 
/// idle状态
/// 
public class Idle : FSMState<Grid>
{
    public float cooldown = 1.82f;
    public override void OnEnter()
    {
        Owner.PrintTagInfo("Idle");
        Owner.PlayerAnim("idle");
        base.OnEnter();
        // Only a return from MoveDes, meaning a finished move, reports FieldMoveOver to the field.
        if (Owner.fsm.GetPreviousStateName() != null && Owner.fsm.GetPreviousStateName() == GridState.MoveDes.ToString())
        {
            Owner.field.fsm.HandleMessage(new FSMMessage(Owner, MSGType.FieldMoveOver));
        }
    }
    public override void OnExit()
    {
        base.OnExit();
    }
    public override void OnUpdate()
    {
        base.OnUpdate();
        if (Owner.isClick == true || Owner.DesPos != Vector3.zero)
        {
            Owner.fsm.ChangeState(GridState.Touch.ToString());
            return;
        }
    }
}

/// 
/// Move状态
/// 
public class Move : FSMState<Grid>
{
    public override void OnEnter()
    {
        Owner.PrintTagInfo("MoveDes");
        base.OnEnter();
        Owner.field.fsm.HandleMessage(new FSMMessage(Owner, MSGType.FieldMove));
    }
    public override void OnExit()
    {
        // Clearing DesPos on exit keeps Idle and Touch from treating the reached target as a new
        // move.
        Owner.DesPos = Vector3.zero;
        base.OnExit();
    }
    public override void OnUpdate()
    {
        var distance = Vector3.Distance(Owner.transform.localPosition, Owner.DesPos);
        Util.Log("distance:" + distance);
        if (distance > 0.1f)
        {
            // Lerps toward the target by deltaTime × MoveSpeed each frame, so the piece covers a
            // fraction of the remaining gap and slows as it nears; within 0.1 units it switches to
            // MoveDes.
            Owner.transform.localPosition = Vector3.Lerp(Owner.transform.localPosition, Owner.DesPos, Time.deltaTime * Owner.MoveSpeed);
        }
        else
        {
            Owner.fsm.ChangeState(GridState.MoveDes.ToString());
        }
    }
}

/// 
/// MoveDes状态
/// 
public class MoveDes : FSMState<Grid>
{
    public float stopTime = 0.3f;

    public override void OnEnter()
    {
        base.OnEnter();
        Owner.PlayerAnim("idle");
        Owner.PlayerAudio(AudioManager.AudioEffect.fruit);
        Owner.actionCoolDown = 0.0f;
    }
    public override void OnExit()
    {
        base.OnExit();
        Owner.isActionMoveDes = false;
        Owner.PrintTagInfo("MoveDesOver");
        // Clearing isClick here keeps Idle from seeing the old click and re-entering Touch right
        // after the move.
        Owner.canTouch = false;
        Owner.isClick = false;
    }
    public override void OnUpdate()
    {
        Owner.actionCoolDown += Time.deltaTime;
        if (Owner.actionCoolDown >= this.stopTime)
        {
            Owner.fsm.ChangeState(GridState.Idle.ToString());
        }
    }
}

/// 
/// Show状态
/// 
public class Show : FSMState<Grid>
{
    public float actionTime = 0.85f;//单个动画的时间（a.clip.length）

    public override void OnEnter()
    {
        base.OnEnter();
        Owner.PlayerAnim("Appear");
        Owner.actionCoolDown = 0;
    }
    public override void OnExit()
    {
        Owner.actionCoolDown = 0;
        base.OnExit();
    }
    public override void OnUpdate()
    {
        base.OnUpdate();

        Owner.actionCoolDown += Time.deltaTime;
        // After 0.85 s the piece returns to Idle, and OnExit resets the shared timer for the next
        // state.
        if (Owner.actionCoolDown >= this.actionTime)
        {
            Owner.fsm.ChangeState(GridState.Idle.ToString());
        }
    }
}
