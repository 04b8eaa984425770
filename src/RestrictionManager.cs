using System.Collections.Generic;

/// <summary>
/// 超值体验：三个道具各限购三次，价格按剩余次数分三档
/// </summary>
/// <remarks>
/// The stock is kept for the running game only. price[0] is charged with 3 left, price[1] with 2,
/// price[2] with 1: a tenth, a third and two thirds of the item's diamond price.
/// </remarks>
public class RestrictionManager
{
    private static RestrictionManager ins;

    public static RestrictionManager Ins
    {
        get
        {
            if (ins == null)
            {
                ins = new RestrictionManager();
                ins.init();
            }
            return ins;
        }
    }

    //时空乱流、小铁锤、炸弹
    private static string[] propIds = new string[] { "1005", "1006", "1007" };

    //每个道具的次数
    private const int maxNum = 3;

    public List<RestrictionProp> propList;

    private RestrictionManager()
    {
    }

    private void init()
    {
        propList = new List<RestrictionProp>();
        for (int i = 0; i < propIds.Length; i++)
        {
            Prop prop = SingletonTemplate<PropDAO>.Instance.getOneProp(propIds[i]);
            RestrictionProp restrictionProp = new RestrictionProp();
            restrictionProp.Id = propIds[i];
            restrictionProp.num = maxNum;
            restrictionProp.prop = prop;
            restrictionProp.price = new int[] { prop.diamPrice / 10, prop.diamPrice / 3, prop.diamPrice * 2 / 3 };
            propList.Add(restrictionProp);
        }
    }

    /// <summary>
    /// 设置道具剩余的次数
    /// </summary>
    public void SetPropNum(string id, int num)
    {
        for (int i = 0; i < propList.Count; i++)
        {
            if (propList[i].Id == id)
            {
                propList[i].num = num;
            }
        }
    }
}
