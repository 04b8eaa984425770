/*
 * Single lazily created instance that reads and changes prop counts stored in PlayerConfig.
 * GetPropCount and Use cover only the four counted props: GoBack, Time, Clean and Move. addProp
 * routes every enum value except none to its matching PlayerConfig adder. BuyProp gets a diamond
 * price from PropDAO, spends the diamonds, then adds one prop, refunding the diamonds if the add
 * fails. NeedBuyProp and CanUse both just test whether GetPropCount is above zero.
 */
using UnityEngine;

public class PropManager  
{

    /// <summary>
    /// Prop values lie in 1001–1010 and currency values in 2001–2003; the declaration order does
    /// not follow value order.
    /// </summary>
    public enum PropType
    {
        none = 0,
        GoBack = 1001,              //回退
        Time = 1002,                //计时器
        Clean = 1003,               //清空遇到过各种数字
        Move = 1004,                //当前块移动
        Bomb = 1007,                //炸弹
        ScoreUp = 1008,             //分数加倍
        TimeReflux = 1005,          //时光倒流道具
        Hammer = 1006,              //锤子道具
        NoLimitEnergy = 1009,		//无限体力
		NoLimitGoBack = 1010,		//无限悔棋

        coins = 2003,               //金币
        energy = 2002,              //体力
        cash = 2001                 //钻石
    }

    private int GoBackCount;            //回退
    private int TimeCount;              //补时
    private int CleanCount;             //清除机会
    private int MoveCount;              //移动机会

    private PlayerConfig playerConfig;      //玩家配置文件

    private static PropManager ins;

    private PropManager()
    {
    }

    /// <summary>
    /// The instance is created and init runs on first access, so playerConfig is set before any
    /// other member can be reached through Ins.
    /// </summary>
    public static PropManager Ins{
		get{
			if(ins == null){
				ins = new PropManager();
				ins.init();
			}
			return ins;
		}
	}

    public bool NeedBuyProp(PropManager.PropType item)
    {
        // A zero or negative count means a purchase is needed; types outside the four counted
        // props always report 0, so they always need buying.
        if (GetPropCount(item) > 0)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// 购买道具
    /// </summary>
    /// <returns></returns>
    public bool BuyProp(PropManager.PropType item)         //单个商品
    {
        // One item per purchase; the cost charged is price times count.
        int iCount = 1;
        int iPrice = SingletonTemplate<PropDAO>.Instance.GetDiamonPriceByType(item);

        // A price of -1 means the type has no price, and nothing is spent.
        if (iPrice == -1)
        {
            return false;
        }

        // Diamonds are taken before the prop is added, which is why a failed add must refund them
        // below.
        bool ret = PlayerConfig.GetInstance().reduceDiamond(iPrice * iCount);
        if (!ret)
        {
            return false;
        }

        ret = PlayerConfig.GetInstance().addProp(item, iCount);
        if (!ret)
        {
            // Refunds exactly what was taken; a price of 30 gives back 30.
            PlayerConfig.GetInstance().AddDiamond(iPrice * iCount);
            return false;
        }

        return true;
    }

    private void init()
    {
        playerConfig = PlayerConfig.GetInstance();

        GoBackCount = (int)playerConfig.rebackCount;
        TimeCount = (int)playerConfig.timeCount;
        CleanCount = (int)playerConfig.chanceCount;
        MoveCount = (int)playerConfig.stepCount;
    }

    /// <summary>
    /// 获取商品数量
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    public int GetPropCount(PropManager.PropType item)
    {
        // Bomb, Hammer, the unlimited props and the currencies all report 0 here.
        switch (item)
        {
            case PropType.GoBack:
                return (int)playerConfig.rebackCount;
            case PropType.Time:
                return (int)playerConfig.timeCount;
            case PropType.Clean:
                return (int)playerConfig.chanceCount;
            case PropType.Move:
                return (int)playerConfig.stepCount;
            default:
                return 0;
        }
    }

    public bool Use(PropManager.PropType item, int num)
    {
        bool ret = false;
        // Any type outside the four counted props leaves ret false without touching PlayerConfig;
        // for those four, the PlayerConfig method decides success.
        switch (item)
        {
            case PropType.GoBack:
                ret = playerConfig.reduceRebackCount(num);
                break;
            case PropType.Time:
                ret = playerConfig.cutTime(num);
                break;
            case PropType.Clean:
                ret = playerConfig.cutChance(num);
                break;
            case PropType.Move:
                ret = playerConfig.cutStep(num);
                break;
        }

        return ret;
    }

    /// <summary>
    /// 使用商品
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    public bool Use(PropManager.PropType item)      //个数默认为1
    {
        return Use(item, 1);
    }

    /// <summary>
    /// 是否可以使用道具
    /// </summary>
    /// <param name="itme"></param>
    /// <returns></returns>
    public bool CanUse(PropManager.PropType itme)
    {
        if (GetPropCount(itme) > 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 增加商品
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    public bool addProp(PropManager.PropType item, int num)
    {
        // The sign is dropped, so addProp never subtracts; for example, -3 adds 3.
        num = Mathf.Abs(num);
        playerConfig = PlayerConfig.GetInstance();
        bool ret = false;
        switch (item)
        {
            case PropType.GoBack:
                ret = playerConfig.addRebackCount(num);
                break;
            case PropType.Time:
                ret = playerConfig.addTime(num);
                break;
            case PropType.Clean:
                ret = playerConfig.addChance(num);
                break;
            case PropType.Move:
                ret = playerConfig.addStep(num);
                break;
            case PropType.Bomb:
                ret = playerConfig.addBomb(num);
                break;
            case PropType.Hammer:
                ret = playerConfig.addHammer(num);
                break;
            case PropType.ScoreUp:
                ret = playerConfig.addScoreUp(num);
                break;
            case PropType.TimeReflux:
                ret = playerConfig.addSpaceTime(num);
                break;
            case PropType.NoLimitEnergy:
                // The two unlimited props ignore num.
                ret = playerConfig.AddNoLimitEnergy();
                break;
            case PropType.NoLimitGoBack:
                ret = playerConfig.AddNoLimitReback();
                break;
            case PropType.coins:
                ret = playerConfig.addCoins(num);
                break;
            case PropType.energy:
                ret = playerConfig.AddPhysical(num);
                // isPresent is set for every energy addition, even when AddPhysical returns false.
                playerConfig.isPresent = true;
                break;
            case PropType.cash:
                ret = playerConfig.AddDiamond(num);
                break;

        }

        // none, or any value not listed above, returns false.
        return ret;
    }

    
}
