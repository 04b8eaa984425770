/*
 * Idle state between player actions that decides when a game ends. Each update branches on the
 * game type. Normal ends once no blocks remain or a limited countdown runs out. Endless ends after
 * a short delay once the board is empty. Clean and move end on an empty board or when steps run
 * out. Time ends on an empty board or when the countdown is over. When the score is below the
 * first star threshold, clean, move and time offer a prop panel or a purchase panel instead of
 * ending. Messages send the field on to the moving, cleaning or prop-use states.
 */
using UnityEngine;

//空闲状态
public class FieldIdel : FSMState<Field>
{
    /// <summary>
    /// Latches true once the game is judged over; OnEnter clears it on every entry, and only the
    /// normal check can set it without the !isGotoOver guard.
    /// </summary>
    private bool isGotoOver = false;
    //空闲状态也要判断是游戏结束
    public float delayGotoOver=3f;//延迟时间
    /// <summary>
    /// Records that this state opened the game-over alert, so OnExit knows it has canvas windows to
    /// close.
    /// </summary>
    private bool isShowAlert = false;
    public FieldIdel()
    {

    }
    public override void OnEnter()
    {
        if (Owner.fieldStageData.GetGameType() == StageData.GameType.normal)
        {
            delayGotoOver = 1f;
        }
        else
        {
            delayGotoOver = 0.5f;
        }
        isGotoOver = false;
        base.OnEnter();
        // Clearing isUseProp lets FieldUseProp call PreUse again the next time a prop is picked.
        Owner.isUseProp = false;
        isShowAlert = false;
    }
    public override void OnExit()
    {
        base.OnExit();
        // Closes the alert only if this state opened it, then clears the flag for the next visit.
        if (isShowAlert)
        {
            UITools.CloseCanvansWindows();
        }
        isShowAlert = false;
    }
    public override void OnUpdate()
    {
        if (Owner.fieldStageData.GetGameType() == StageData.GameType.normal )
        {
            CheckNormal();
            
        
        }
        else if (Owner.fieldStageData.GetGameType()== StageData.GameType.endless)
        {
            CheckEndless();
        }
        else if (Owner.fieldStageData.GetGameType() == StageData.GameType.clean)
        {
            // Once CheckAllGridIsEmpty reports an empty board, isGotoOver stays true and the board
            // is not checked again during this visit.
            if (!isGotoOver)
            {
               
              isGotoOver=  CheckAllGridIsEmpty();
            }

            CheckOneStep();
          
        }
        else if (Owner.fieldStageData.GetGameType() == StageData.GameType.time)
        {
            if (!isGotoOver)
            {
               
                isGotoOver= CheckAllGridIsEmpty();
            }

            CheckTimeModel();
        }
        else if (Owner.fieldStageData.GetGameType() == StageData.GameType.move)
        {
            if (!isGotoOver)
            {
               
                isGotoOver= CheckAllGridIsEmpty();
            }

            CheckOneStep();

        }
    }
    /// <summary>
    /// Example: if the countdown reaches 0 with 800 points against a first star of 1000 and the
    /// board is not empty, a Time prop offer or the buy-time panel opens and the state stays idle.
    /// With 1000 points, or with an empty board, the game goes straight to FieldOver.
    /// </summary>
    private void CheckTimeModel()
    {
        if (isGotoOver||Owner.Countdown<=0f)
        {

            // Only a timeout with a non-empty board and a score below the first star leads to an
            // offer; emptying the board always ends the game.
            if ((int)PlayerState.GetInstance().totalScore < Owner.myScene.scoreStar[0] && Owner.Countdown <=0f && !isGotoOver)
            {
                
                if (PropManager.Ins.CanUse(PropManager.PropType.Time))
                {
                    Owner.myScene.SetUsePropConfirmPanel(true, PropManager.PropType.Time);
                    return;
                }
                else
                {
                    Owner.myScene.SetBuyTimePanle(true);
                    return;
                }

            }
            Owner.fsm.ChangeState(FieldState.FieldOver.ToString());
        }

    }
    /// <summary>
    /// Shared by the clean and move types: an empty board ends the game at once, and running out of
    /// steps either ends it or first opens an offer panel.
    /// </summary>
    private void CheckOneStep()
    {
        //一步消除模式
        //1.清空
        if (isGotoOver)
        {
            Owner.fsm.ChangeState(FieldState.FieldOver.ToString());
            
            return;
        }
        //2.步数为空
        if (!isGotoOver && Owner.step <= 0)
        {

            // Offers appear only below the first star threshold; at or above it, the game goes to
            // FieldOver on the line after this block.
            if ((int)PlayerState.GetInstance().totalScore < Owner.myScene.scoreStar[0])
            {
                if (Owner.fieldStageData.GetGameType() == StageData.GameType.clean)
                {
                    // The clean type offers a Clean prop when one can be used, and otherwise the
                    // buy-clean panel.
                    if (PropManager.Ins.CanUse(PropManager.PropType.Clean))
                    {
                        Owner.myScene.SetUsePropConfirmPanel(true, PropManager.PropType.Clean);
                        return;
                    }
                    else {
                        Owner.myScene.SetBuyCleanPanle(true);
                        return;
                    }
                }
                else
                {
                    // The move type offers a Move prop or the buy-step panel only while
                    // Field.ins.stepCount is below 2; from 2 up it ends the game.
                    if (Field.ins.stepCount < 2)
                    {
                        if (PropManager.Ins.CanUse(PropManager.PropType.Move))
                        {
                            Owner.myScene.SetUsePropConfirmPanel(true, PropManager.PropType.Move);
                            return;
                        }
                        else {
                            Owner.myScene.SetBuyStepPanle(true);

                        }
                        return;
                    }
                    else
                    {
                        Owner.fsm.ChangeState(FieldState.FieldOver.ToString());
                        return;
                    }
                }
            }
            Owner.fsm.ChangeState(FieldState.FieldOver.ToString());
            return;
        }
    }
    //判断清空之后 游戏结束
    private bool CheckAllGridIsEmpty()
    {
        //空了
       return Owner.CheckAllGridIsEmpty();
    }

    /// <summary>
    /// After the board empties, delayGotoOver keeps counting down each frame, so with the 0.5 s set
    /// on entry FieldOver follows about half a second later.
    /// </summary>
    private void CheckEndless()
    {
        if (!isGotoOver)
        {
            isGotoOver=CheckAllGridIsEmpty();
        }
        if (isGotoOver) delayGotoOver -= Time.deltaTime; 
       
        if (isGotoOver&&delayGotoOver<=0f)
        {
            Owner.fsm.ChangeState(FieldState.FieldOver.ToString());
        }
    }

    /// <summary>
    /// Reports false when the board is empty or the inventory is empty, unless CheckUseProp for
    /// GoBack is true; either check alone is enough to return false.
    /// </summary>
    public bool CheckCanClean() {
      

        //空了
        if (CheckAllGridIsEmpty() && !Owner.CheckUseProp(PropManager.PropType.GoBack))
        {
            return false;
        }
        if (Owner.gridManager.inventoryData.Count == 0 && !Owner.CheckUseProp(PropManager.PropType.GoBack))
        {
            return false;
        }
        return true;
    }

   /// <summary>
   /// Unlike the other types, these checks can set isGotoOver on every frame, and nothing here
   /// clears it until the next entry.
   /// </summary>
   private void CheckNormal()
    {
        if (Owner.CheckNomalNoBlock())
        {
            isGotoOver = true;

        }
        // The countdown only ends the game when passLimit is positive.
        if (Owner.fieldStageData.passLimit> 0 && Owner.Countdown <= 0f)
        {
            isGotoOver = true;
        }

       
        // An empty inventory before the game is over opens the alert panel once. GameObject.Find
        // and isShowAlert together keep it from being added twice.
        if (!isGotoOver && Owner.gridManager.inventoryData.Count == 0)
        {
          



        GameObject go = GameObject.Find("Panel/Panel_GameOverAlert");

            if (go == null&&!isShowAlert)
            {
                isShowAlert = true;

                UITools.AddPanleToCanvasWindows("Panel/Panel_GameOverAlert", false);
               
            }
            
           
         
        }

        if (isGotoOver) delayGotoOver -= Time.deltaTime;
        // The transition also waits while GuiManager.ins.needGuid is true, even after the delay
        // has run out.
        if (isGotoOver && delayGotoOver <= 0f&&!GuiManager.ins.needGuid)
        {
            Owner.fsm.ChangeState(FieldState.FieldOver.ToString());
        }
    }

    public override bool OnMessage(FSMMessage msg)
    {
        if (msg.name.Equals(MSGType.FieldMove.ToString()))
        {
            Owner.fsm.ChangeState(FieldState.FieldMoving.ToString());
            return true;
        }
        else if (msg.name.Equals(MSGType.FieldMoveOver.ToString()))
        {
            // FieldMoveOver goes straight to cleaning from idle, the same step FieldMoving takes.
            Owner.fsm.ChangeState(FieldState.FieldCleaning.ToString());
            return true;
        }
        else if (msg.name.Equals(MSGType.GridClean.ToString()))
        {
            // A GridClean here destroys the grid and empties its slot without touching cleanBlock.
            Grid g = msg.sender as Grid;
            Object.Destroy(g.gameObject);
            Owner.gridManager.SetObject(g.data.row, g.data.col, null);
            return true;
        }
        else if (msg.name.Equals(MSGType.UseProp.ToString()))
        {
            Owner.fsm.ChangeState(FieldState.FieldUseProp.ToString());
            
            return true;
        }
        return base.OnMessage(msg);
    }
}
