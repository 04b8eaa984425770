/*
 * Final state that settles the result of a game. On entry it resumes the scene, clears panels,
 * shows the total, plays an effect sound and cleans the field. It then computes the final score
 * from the total, a skip-game floor and the amounts from three scene getters, stores it, opens the
 * win panel, resets stepCount and queues one PropUse task for each listed prop that was consumed.
 * Leaving the state clears isSkipGame and isGameing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
//游戏结束过度到关卡结束

public class FieldOver : FSMState<Field>
{
	public FieldOver()
	{

	}
    public override void OnEnter()
    {
        Field.ins.myScene.resumeGame();
        Owner.myScene.clearPanel();
        Owner.myScene.ColorBanner_center_TotalTxt.text =  PlayerState.GetInstance().totalScore.ToString();
        Owner.playAudio(AudioManager.AudioEffect.super_power_candy_rain_idle);
        Owner.CleanFied();
        bool isClean = FieldIsEmpty();
        int totalScore = (int)PlayerState.GetInstance().totalScore;
        int timeRef = Field.ins.myScene.GetTimeReflux();
        int hammer = Field.ins.myScene.GetHammer();
        int bomb = Field.ins.myScene.GetBomb();
        // Example: with isSkipGame set, a total of 1800 and a third star of 3000, the score
        // becomes 3000, the result counts as cleared and the flag is reset; a total already at or
        // above 3000 is left as it is.
        if (Field.ins.isSkipGame &&
            totalScore < Field.ins.myScene.scoreStar[2])
        {
            totalScore = Field.ins.myScene.scoreStar[2];
            isClean = true;
            Field.ins.isSkipGame = false;
          
        }
        // The time-reflux, hammer and bomb amounts are added after the skip floor, so they can
        // lift the score past the third star.
        totalScore += timeRef + hammer + bomb;
        PlayerState.GetInstance().totalScore = totalScore;
        Owner.myScene.SetWinPanleReslut(totalScore, isClean);
         
        Field.ins.stepCount = 0;
   
        SendProUseDataToServer();

        base.OnEnter();
    }
    /// <summary>
    /// Queues the task first and then waits half a second; the wait only takes effect when this
    /// runs as a coroutine.
    /// </summary>
    IEnumerator delayRequest(Hashtable args)
    {
        TaskFactory.RegisterTask(TaskFactory.TaskType.PropUse, args);
      
        yield return new WaitForSeconds(0.5f);
    }
    public override void OnExit()
    {
        base.OnExit();
        Field.ins.isSkipGame = false;
        Field.ins.isGameing = false;
    }
    bool FieldIsEmpty()
    {
        // Counts as cleared only when the grid manager holds no data and the inventory is empty
        // too.
        return Owner.gridManager.dataSize == 0 && Owner.gridManager.inventoryData.Count == 0;
    }
    void SendProUseDataToServer()
    {
        List<string> proIds = MonoSingleton<propGameController>.Instance.propIds;
        for (int i = 0; i < proIds.Count; i++)
        {
            string proId = proIds[i];
            // Each prop id must be a numeric string; int.Parse throws otherwise, and the number is
            // cast to a PropType.
            PropManager.PropType propType = (PropManager.PropType)(int.Parse(proId));
            int consumeNum = Field.ins.myScene.GetConsumePropNum(propType);
            // Props with no consumption send nothing.
            if (consumeNum > 0)
            {
                Hashtable args = new Hashtable();
                args.Add("prop_name", propType.ToString());
                args.Add("prop_num", consumeNum.ToString());
                args.Add("prop_price", (SingletonTemplate<PropDAO>.Instance.GetDiamonPriceByType(propType)));
                args.Add("stage_id", Field.ins.fieldStageData.GetStageNo().ToString());
                TaskFactory.RegisterTask(TaskFactory.TaskType.PropUse,args);
            }
        }
    }
}
