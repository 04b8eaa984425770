/*
 * Abstract base for every prop. It holds the prop's counters, type, state, use type and the
 * row/col parameters. Subclasses do their setup in PreUse and advance in Use, and both return
 * CurState so the caller can see when the prop is finished. EffectObjectName links the two phases:
 * PreUse names a spawned effect with it, and Use later looks the effect up by that same name.
 * IconFly plays the shared flight animation from the prop's icon to a named target.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;


/// <summary>
/// 道具基类
/// </summary>
public abstract class BaseProp
{
    private int mUseNum = 0;
    private int mUseCount = 0;
    private string name;
    private PropManager.PropType mPropType;
    private PropUseState curState;
    private int count = 0;

    /// <summary>
    /// Select-type props store their PreUse parameters here, and Use reads "row" and "col" back
    /// from them on later frames.
    /// </summary>
    public Dictionary<string, string> data;
    private PropUseType useType;

    /// <summary>
    /// 道具每帧更新
    /// </summary>
    public abstract PropUseState Use();
    public abstract PropUseState PreUse(Dictionary<string, string> data);

    protected BaseProp()
    {



    }

    public int UseNum
    {
        get
        {
            return mUseNum;
        }

        set
        {
            mUseNum = value;
        }
    }

    public int UseCount
    {
        get
        {
            return mUseCount;
        }

        set
        {
            mUseCount = value;
        }
    }

    public string Name
    {
        get
        {
            return name;
        }

        set
        {
            name = value;
        }
    }



    public PropManager.PropType PropType
    {
        get
        {
            return mPropType;
        }

        set
        {
            mPropType = value;
        }
    }

    public PropUseState CurState
    {
        get
        {
            return curState;
        }

        set
        {
            curState = value;
        }
    }

    public int Count
    {
        get
        {
            return count;
        }

        set
        {
            count = value;
        }
    }

    /// <summary>
    /// Resets only the use counter. UseCount and CurState keep their current values.
    /// </summary>
    public void Init()
    {
        mUseNum = 0;
    }

    public PropUseType UseType
    {
        get
        {
            return useType;
        }

        set
        {
            useType = value;
        }
    }

    //判断是否可以使用
    public bool CanUse()
    {

        // Usable only while fewer uses have been made than UseCount allows. With both counters at
        // their default of 0, CanUse returns false.
        if (mUseNum >= mUseCount)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// The name an effect object is given and looked up by: its path with no '/', which Find would
    /// read as a path.
    /// </summary>
    protected static string EffectObjectName(string effectName)
    {
        // For example, "effect/zhadan" becomes "effect_zhadan".
        return effectName.Replace("/", "_");
    }

    /// <summary>
    /// The clone starts exactly over the original icon because it shares the icon's parent, local
    /// scale and local position. The icon is chosen from both the prop type and the current stage's
    /// type.
    /// </summary>
    public void IconFly(string name)
    {
        Transform icon = MonoSingleton<propGameController>.Instance.GetTransformByPropType(PropType, Field.ins.fieldStageData.type);

        GameObject iconGo = GameObject.Instantiate(icon.gameObject) as GameObject;
        iconGo.transform.parent = icon.parent;
        iconGo.transform.localScale = icon.transform.localScale;
        iconGo.transform.localPosition = icon.transform.localPosition;

        //buff Icon飞行
        GameObject talkBuff = GameObject.Find(name);

        // If the target is missing, the cloned icon is destroyed at once.
        if (talkBuff == null)
        {
            GameObject.Destroy(iconGo);
            return;
        }
        // The move and the fade to 0.2 alpha both last 1.2 seconds, so the clone has faded when it
        // arrives. The target is looked up again by name on completion because it may be gone by
        // then; AddScoreBuff runs only if the target is still present and has an AutoUpScore
        // component.
        iconGo.transform.DOMove(talkBuff.transform.position, 1.2f, false).OnComplete(delegate
        {
            GameObject.Destroy(iconGo);
            GameObject go = GameObject.Find(name);

            if (go != null && go.GetComponent<AutoUpScore>() != null)
            {
                go.GetComponent<AutoUpScore>().AddScoreBuff();
            }

        });

        iconGo.GetComponent<Image>().DOFade(0.2f, 1.2f);
    }
}
