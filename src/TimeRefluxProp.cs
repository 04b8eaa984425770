/*
 * A Select-type prop that removes one Rice cell after an effect has played. PreUse checks the
 * chosen cell. For Rice, it counts the use, records undo data on the field, spawns a named effect
 * at the cell and takes one from stock. Any other type ends as done. Use then polls each frame:
 * while the effect object can still be found it waits, and afterwards it destroys and nulls the
 * grids at the offsets in mCleanArray and moves to done. The following call switches the field's
 * state machine to idle. BombProp reuses this field layout with its own pattern.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;


public class TimeRefluxProp : BaseProp
{
    /// <summary>
    /// These are offsets (row, col) from the selected cell, applied in Use. They are public so a
    /// subclass can replace them after this constructor runs.
    /// </summary>
    public Vector2[] mCleanArray;
 
    public string effectName = "effect/shikongluanliu";

    public TimeRefluxProp()
    {
        PropType = PropManager.PropType.TimeReflux;
        CurState = PropUseState.init;
        UseType = PropUseType.Select;
        mCleanArray = new Vector2[1] { Vector2.zero };
        UseNum = 0;
    }

    public int GetScoreImp()
    {
        // Gives 200 per use, so three uses give 600.
        return UseNum * 200;
    }

    public int GetUseNum()
    {
        return UseNum;
    }

    /// <summary>
    /// 生效前的数据整理
    /// </summary>
    public override PropUseState PreUse(Dictionary<string, string> param)
    {
        data = param;
        // Both int.Parse calls below throw if "row" or "col" is missing or not numeric. If the
        // cell is empty, the state stays useIn with no effect spawned, so the next Use clears
        // nothing and goes to done.
        CurState = PropUseState.useIn;
        int row = int.Parse(data["row"]);
        int col = int.Parse(data["col"]);

        //先判断是否有该格子
        System.Object o = Field.ins.gridManager.GetObject(row, col);
        if (o != null)
        {

            //播放特效然后做时空流逆转
            Grid grid = o as Grid;

            if (grid.data.gridType == GridType.Rice)
            {
                UseNum++;

                // Undo data is recorded before the effect is spawned and before Use removes the
                // grid, so the saved snapshot comes from before the cell was changed.
                Field.ins.AddUndoData();

                Vector3 pos = grid.gameObject.transform.TransformPoint(Vector3.zero);
                pos.z = 80.0f;
                GameObject effect = grid.GenerateEffect(pos, effectName);
                // The effect is named without '/' so that the GameObject.Find calls in Use can
                // match it by name.
                effect.name = EffectObjectName(effectName);
                CurState = PropUseState.useIn;
                //数量减一
                PlayerConfig.GetInstance().consumeProp(PropType);
            }
            else
            {
                CurState = PropUseState.done;
            }
        }

        return CurState;
    }


    public override PropUseState Use()
    {
        if (CurState == PropUseState.useIn)
        {

            // The wait ends only when no object with this name exists. Any other object with the
            // same name in the scene would prolong the wait.
            if (GameObject.Find(EffectObjectName(effectName)))
            {
                //这里播放特效
            }
            else
            {
                foreach (Vector2 v2 in mCleanArray)
                {

                    int row = int.Parse(data["row"]) + (int)v2.x;
                    int col = int.Parse(data["col"]) + (int)v2.y;


                    //先判断是否有该格子
                    System.Object o = Field.ins.gridManager.GetObject(row, col);
                    if (o != null)
                    {

                        //播放特效然后做时空流逆转
                        Grid grid = o as Grid;

                        // The GameObject is destroyed and the manager slot is also cleared, so
                        // later lookups at this cell return null even before Unity finishes the
                        // destruction.
                        GameObject.Destroy(grid.gameObject);

                        //最后销毁该格子
                        Field.ins.gridManager.SetObject(row, col, null);

                    }
                }

                CurState = PropUseState.done;
            }
        }
        else if (CurState == PropUseState.done)
        {
            Field.ins.fsm.ChangeState(FieldState.FieldIdle.ToString());
        }

        return CurState;
    }
}
