/*
 * A Select-type prop that clears a single Ice cell. PreUse checks the chosen cell. For Ice, it
 * spawns a 2D effect in the grid's parent at the grid's local position, counts the use, takes one
 * from stock and enters useIn. Any other cell type ends the prop as done, with no use counted and
 * no stock taken. Use waits until the effect object is gone, then destroys and nulls that grid.
 * The call after that switches the field to idle.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;


public class HammerProp : BaseProp
{
    public Vector2[] mCleanArray;
    public string effectName = "effect/HammerProp";

    public HammerProp()
    {
        PropType = PropManager.PropType.Hammer;
        CurState = PropUseState.init;
        UseType = PropUseType.Select;
        mCleanArray = new Vector2[1] { Vector2.zero };
        UseNum = 0;
    }

    public int GetScoreImp()
    {
        // Gives 300 per use, so three uses give 900.
        int score = (UseNum) * 300;
        return score;
    }


    /// <summary>
    /// 生效前的数据整理
    /// </summary>
    public override PropUseState PreUse(Dictionary<string, string> param)
    {
        // The parameters are stored even if the cell turns out not to be Ice, because Use re-reads
        // row and col from them.
        data = param;

        int row = int.Parse(data["row"]);
        int col = int.Parse(data["col"]);

        //先判断是否有该格子
        System.Object o = Field.ins.gridManager.GetObject(row, col);
        // If there is no grid at the cell, CurState is returned unchanged from whatever it held
        // before this call.
        if (o != null)
        {

            //播放特效然后做时空流逆转
            Grid grid = o as Grid;

            if (grid.data.gridType == GridType.Ice)
            {


                Vector3 pos = grid.gameObject.transform.TransformPoint(Vector3.zero);
                pos.z = 80.0f;
                GameObject effect = grid.GenerateEffect2D(effectName);
                // The 2D effect is placed in the grid's own parent space and copies its local
                // position, so it overlays the cell at normal scale. The world position computed
                // above is not passed to it.
                effect.transform.parent = grid.transform.parent;
                effect.transform.localScale = Vector3.one;
                effect.transform.localPosition = grid.transform.localPosition;
                effect.name = EffectObjectName(effectName);

                CurState = PropUseState.useIn;

                UseNum++;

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
            // Finding the object counts as true here, so the prop stays in useIn on every frame
            // until the effect object has been destroyed.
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
            // Reached on the call after the grids are cleared, because the done state is set in
            // the previous frame.
            Field.ins.fsm.ChangeState(FieldState.FieldIdle.ToString());
        }

        return CurState;
    }
}
