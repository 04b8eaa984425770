/*
 * A Select-type prop derived from TimeRefluxProp that overrides both phases and clears a
 * cross-shaped area. PreUse places its effect on any existing cell, with no check on the cell
 * type, and counts and consumes the use. Use waits until that effect object can no longer be
 * found, then destroys the grids at the centre and its four neighbours and sets them to done. On
 * the next Use call after done, the field's state machine is sent to idle.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;


public class BombProp : TimeRefluxProp
{

    /// <summary>
    /// This redeclares effectName, so within BombProp's own methods the name refers to this value
    /// and not to the base class value.
    /// </summary>
    public string effectName = "effect/zhadan";
    public BombProp()
    {
        PropType = PropManager.PropType.Bomb;
        CurState = PropUseState.init;
        UseType = PropUseType.Select;
        // This replaces the one-cell array set by the base constructor, which has already run. The
        // offsets are (row, col) pairs: the centre, then down, up and along each side by one.
        mCleanArray = new Vector2[5] { Vector2.zero, new Vector2(1, 0), new Vector2(-1, 0), new Vector2(0, 1), new Vector2(0, -1) };
        UseNum = 0;
    }

    public int GetScoreImp()
    {
        // Gives 1000 per use, so two uses give 2000. The method is not virtual, so a caller
        // holding a TimeRefluxProp reference gets the base rate of 200 instead.
        int score = (UseNum) * 1000;
        return score;
    }



    /// <summary>
    /// 生效前的数据整理
    /// </summary>
    public override PropUseState PreUse(Dictionary<string, string> param)
    {
        data = param;

        // The state is set to useIn before the cell check. If the cell is empty, no effect is
        // spawned, so the next Use finds none and clears the pattern at once.
        CurState = PropUseState.useIn;

        int row = int.Parse(data["row"]);
        int col = int.Parse(data["col"]);

        //先判断是否有该格子
        System.Object o = Field.ins.gridManager.GetObject(row, col);
        if (o != null)
        {

            //播放特效然后做时空流逆转
            Grid grid = o as Grid;

            Vector3 pos = grid.gameObject.transform.TransformPoint(Vector3.zero);
            // The world position of the grid's origin is taken, and z is forced to 80 so the
            // effect is drawn at a fixed depth.
            pos.z = 80.0f;
            GameObject effect = grid.GenerateEffect(pos, effectName);
            effect.name = EffectObjectName(effectName);


        }


        // The use is counted and the stock consumed whether or not a grid existed at the cell.
        UseNum++;

        //数量减一
        PlayerConfig.GetInstance().consumeProp(PropType);



        return CurState;
    }

    public override PropUseState Use()
    {
        if (CurState == PropUseState.useIn)
        {
            if (GameObject.Find(EffectObjectName(effectName)))
            {
                //这里播放特效
            }
            else
            {
                foreach (Vector2 v2 in mCleanArray)
                {

                    // Offsets are added to the stored centre. Cells where GetObject returns null,
                    // for example a neighbour that is already cleared, are skipped.
                    int row = int.Parse(data["row"]) + (int)v2.x;
                    int col = int.Parse(data["col"]) + (int)v2.y;


                    //先判断是否有该格子
                    System.Object o = Field.ins.gridManager.GetObject(row, col);
                    if (o != null)
                    {

                        //播放特效然后做时空流逆转
                        Grid grid = o as Grid;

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
