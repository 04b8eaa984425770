/*
 * A buff prop: each PreUse raises UseNum, flies the icon to the object named "propBuffer", takes
 * one from stock and ends as done. GetScoreUp turns the accumulated uses into a bonus that is 10%
 * of the total score per use. Unlike the other instant props, it does not call Field.UseProp.
 */
using System.Collections.Generic;

/// <summary>
/// 1008 加分buff道具
/// 使用生效，影响其他道具加分,但会置零
/// </summary>
/// 
public class ScoreUpProp : BaseProp
{
    public ScoreUpProp()
    {
        UseType = PropUseType.Nomal;
        PropType = PropManager.PropType.ScoreUp;
        CurState = PropUseState.init;
        UseNum = 0;
    }

    public int GetScoreUp()
    {
        // The total score is truncated to int first, and the product is then truncated again. For
        // example, a total of 1234 with UseNum 2 gives 1234 × 2 × 0.1 = 246.8, which becomes 246.
        int add = (int)(((int)PlayerState.GetInstance().totalScore) * UseNum * 0.1);
       
        return add;
    }

    public override PropUseState PreUse(Dictionary<string, string> data)
    {
        UseNum++;

        IconFly("propBuffer");

        //数量减一
        PlayerConfig.GetInstance().consumeProp(PropType);

        CurState = PropUseState.done;

        return CurState;
    }

    public override PropUseState Use()
    {

        return CurState;
    }
}
