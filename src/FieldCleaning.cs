/*
 * Runs the clearing cycle that follows a field move. On entry it flags the grids that can clear,
 * counts one combo and takes a snapshot of the displayed score. Each update waits until no grid is
 * pending in cleanBlock and every block action is over, then rescans the board, counting one more
 * combo per round, and returns to idle when nothing more clears. The GridClean, GridCrash and
 * IceCrash messages drain the cleanBlock and cleanIce lists, and that is what lets the update loop
 * move on. On exit it may spend a step in the clean game type, resets combo to -1, marks blocks
 * for shaking and stores undo data in normal games.
 */
using UnityEngine;
using System.Collections.Generic;
//清理方块状态 收集道具状态
public class FieldCleaning : FSMState<Field>
{
    /// <summary>
    /// True while the last CheckGridAndSetFlag found something to clear; when false, OnUpdate only
    /// waits for the board to settle before going idle.
    /// </summary>
    public bool isNext;
    /// <summary>
    /// Score snapshot that OnUpdate compares with the score text to tell whether the last round has
    /// shown its points yet.
    /// </summary>
    public int score = 0;
    /// <summary>
    /// Whether the grid and ice notifications have been sent for the current round; cleared
    /// whenever a rescan finds a new round.
    /// </summary>
    public bool isNotify = false;
    //是否有消除了
    public bool isClean = false;
    public FieldCleaning()
    {
    }

    public override void OnEnter()
    {
        base.OnEnter();
        isNext = true;
        isNotify = false;
        // Decides whether this state has any clearing work at all; its result replaces the true
        // set just above.
        isNext = Owner.CheckGridAndSetFlag();
        int combo = (int)PlayerState.GetInstance().combo;
        // If the previous exit left combo at -1, this first round makes it 0, and only follow-up
        // rounds in OnUpdate push it above zero.
        PlayerState.GetInstance().combo++;
        // int.Parse throws if the score label holds anything but an integer.
        score = int.Parse(Owner.myScene.TopPanle_right_ScoreTxt.text);
        isNotify = false;

        ProcessNomalGoback();

    }
    public override void OnExit()
    {
        base.OnExit();
        // Runs before combo is reset on the next line, so it still sees the combo reached during
        // this visit.
        ProcessCleanMode();
        PlayerState.GetInstance().combo = -1;
        Owner.SetAllBlockShakeTag();
        AddUndoData();
    }
    /// <summary>
    /// In the clean game type, a visit that chained at least one follow-up round costs one step.
    /// Example: entry takes combo from -1 to 0 and two later rounds take it to 2, so step drops by
    /// one; with no follow-up round combo stays 0 and no step is spent.
    /// </summary>
    void ProcessCleanMode()
    {
        if (Owner.fieldStageData.GetGameType() == StageData.GameType.clean)
        {
            if ((int)PlayerState.GetInstance().combo > 0)
            {
                    Owner.step--;
            }

            
        }
    }
    /// <summary>
    /// Undo data is only recorded for the normal game type, and it is taken when cleaning finishes
    /// so the stored state comes after the clears.
    /// </summary>
    void AddUndoData()
    {
        if (Owner.fieldStageData.GetGameType() == StageData.GameType.normal )
        {
            Owner.AddUndoData();
        }
    }
    /// <summary>
    /// Example: with stackCount 3, an undo list of 2 entries passes the 2 &lt;= 2 test and
    /// SubUndoCount is called, while 3 entries skip it.
    /// </summary>
    public void ProcessNomalGoback()
    {
        if (Owner.fieldStageData.GetGameType() == StageData.GameType.normal )
        {
            if (Owner.undoList.Count <= Owner.stackCount - 1)
            {
                Owner.SubUndoCount();
            }
        }

    }
    /// <summary>
    /// Drives the rounds: the first block handles a finished round, the notify and ice code keep a
    /// round running, and the last test leaves when no further round was found.
    /// </summary>
    public override void OnUpdate()
    {
        if (isNext)
        {
            //消除例子，过了消除动画之后，还没有得到回调,之前没有判断是否有盒子处于Clean状态或者动态
            if (Owner.cleanBlock.Count == 0 && Owner.CheckBlockActionOver())
            {
                if (Owner.cleanBlock.Count == 0)
                {
                    Owner.myScene.UpdateScoreAnimatior();
                }
                // Waits while the score label still shows the snapshot, so the next round starts
                // only after the points of this round have appeared.
                if (score == int.Parse(Owner.myScene.TopPanle_right_ScoreTxt.text))
                {
                    return;
                }
                // Also waits until every block has finished its removal.
                if (!Owner.CheckAllBlockRemoveOver())
                {
                    return;
                }
                // Each finished round adds one to combo, which ProcessCleanMode reads on exit.
                PlayerState.GetInstance().combo++;


                Owner.NotifyGridClean();
                Owner.NotfityIceClean();
                int combo = (int)PlayerState.GetInstance().combo;
                Util.Log("combo++" + combo);
                // Rescans the board; CheckGridAndSetFlag may queue new grids in cleanBlock for
                // another round.
                isNext = Owner.CheckGridAndSetFlag();
                score = int.Parse(Owner.myScene.TopPanle_right_ScoreTxt.text);
                // The snapshot for the next comparison is the player's total score, which
                // overwrites the parsed label value on the line above.
                score = (int)PlayerState.GetInstance().totalScore;
                if (isNext)
                {
                    isNotify = false;
                }
               
                // Ends the cycle when the rescan found nothing or left no grid pending.
                if (!isNext || Owner.cleanBlock.Count == 0)//没有能消除的或者消除都没了
                {
                    Owner.fsm.ChangeState(FieldState.FieldIdle.ToString());
                }
                // Returns so that this frame does not send the notifications again or run the
                // final idle test.
                return;

            }
            // The notifications go out once per round; isNotify is cleared only when a rescan
            // starts a new round.
            if (!isNotify)
            {
                //这里只通知大方块的消除 
                Owner.NotifyGridClean();
                Owner.NotfityIceClean();
                isNotify = true;
            }
            // While ice is still pending, the frame ends here and the idle test below is skipped.
            if (ProcessIce())
            {
                return;
            }

        }
        // Reached when no new round was found; it goes idle once nothing is pending or moving and
        // refreshes the score animation.
        if (!isNext && Owner.cleanBlock.Count == 0 && Owner.CheckBlockActionOver())
        {
            Owner.fsm.ChangeState(FieldState.FieldIdle.ToString());
            Owner.myScene.UpdateScoreAnimatior();
        }
    }
    /// <summary>
    /// Reports true while cleanIce holds entries; a null list counts as empty.
    /// </summary>
    bool ProcessIce()
    {
        if (Owner.cleanIce != null&&Owner.cleanIce.Count>0  )
        {
           
            return true;
        }
        return false;
    }
    /// <summary>
    /// Holds the same round-completion steps as the first block of OnUpdate and returns true
    /// whenever it has handled the frame, including the frames where it is still waiting.
    /// </summary>
    bool ProcessBlock()
    {
        //消除例子，过了消除动画之后，还没有得到回调,之前没有判断是否有盒子处于Clean状态或者动态
        if (Owner.cleanBlock.Count == 0 && Owner.CheckBlockActionOver())
        {
            if (Owner.cleanBlock.Count == 0)
            {
                Owner.myScene.UpdateScoreAnimatior();
            }
            if (score == int.Parse(Owner.myScene.TopPanle_right_ScoreTxt.text))
            {
                return true;
            }
            if (!Owner.CheckAllBlockRemoveOver())
            {
                return true;
            }
            PlayerState.GetInstance().combo++;


            Owner.NotifyGridClean();
            Owner.NotfityIceClean();
            int combo = (int)PlayerState.GetInstance().combo;
            Util.Log("combo++" + combo);
            isNext = Owner.CheckGridAndSetFlag();
            score = int.Parse(Owner.myScene.TopPanle_right_ScoreTxt.text);
            score = (int)PlayerState.GetInstance().totalScore;
            if (isNext)
            {
                isNotify = false;
            }

            if (!isNext || Owner.cleanBlock.Count == 0)//没有能消除的或者消除都没了
            {
                Owner.fsm.ChangeState(FieldState.FieldIdle.ToString());
            }
            return true;

        }
        return false;
    }
    //这里只通知大方块的消除 
    void notifyGrid()
    {
     
        int length = Owner.cleanBlock.Count;
        for (int i = length - 1; i >= 0; i--)
        {
            Owner.cleanBlock[i].fsm.ChangeState(GridState.Clean.ToString());
        }
    }
    
 
    /// <summary>
    /// GridClean destroys the grid, empties its board slot and removes it from the pending list.
    /// GridCrash only removes it from the pending list and leaves the object and the slot alone.
    /// IceCrash removes it from cleanIce.
    /// </summary>
    public override bool OnMessage(FSMMessage msg)
    {
        if (msg.name == MSGType.GridClean.ToString())
        {
            Grid grid = msg.sender as Grid;
            // A sender that is not a Grid makes grid null, and this line then throws.
            Object.Destroy(grid.gameObject);
            Owner.gridManager.SetObject(grid.data.row, grid.data.col, null);
            Owner.cleanBlock.Remove(grid);
            return true;
        }
        else if (msg.name == MSGType.GridCrash.ToString())
        {
            Owner.cleanBlock.Remove(msg.sender as Grid);
            return true;
        }
        else if (msg.name == MSGType.IceCrash.ToString()) {
            Owner.cleanIce.Remove(msg.sender as Grid);
            return true;
        }
        return base.OnMessage(msg);
    }
}
