/*
 * Builds gift packs from fixed prop lists for each tier and gives their contents to the player all
 * or nothing. GetPackAccType maps tiers 1-3 to array indices 0-2, reads the tier's diamond price
 * from the activity-mall table, and fills a Hashtable from prop object to count. AddPackage first
 * merges the pack's diamonds, energy, go-back count and props into one total per prop type. It
 * then checks every total against its cap and adds them only after all checks pass, so a failing
 * check leaves the player's holdings unchanged.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 礼包：礼包商店的三档礼包（类型即档位 1-3）和礼包的发放
/// </summary>
/// <remarks>
/// Type n is row n-1 of the activity-mall table, whose presentprice_i is the pack's diamond price.
/// The props of each pack add up, at the item table's diamond prices, to the row's
/// originalprice_i (100, 300, 600).
/// </remarks>
public class PackManager
{
    private static PackManager ins;

    public static PackManager Ins
    {
        get
        {
            if (ins == null)
            {
                ins = new PackManager();
            }
            return ins;
        }
    }

    /// <summary>
    /// 礼包面板要显示的礼包
    /// </summary>
    public static Package currentPack;

    //畅玩礼包、闯关礼包、冲星礼包
    private static string[] packNames = new string[] { "funGift", "challengeGift", "starGift" };

    //每档礼包的道具和数量
    private static string[][] packPropIds = new string[][]
    {
        new string[] { "1001", "1002", "1003", "1004" },
        new string[] { "1006", "1007", "1005" },
        new string[] { "1008", "1006", "1007" },
    };
    /// <summary>
    /// Counts line up by position with packPropIds: tier 1 gives 4 of prop 1001 and 1 each of 1002,
    /// 1003 and 1004.
    /// </summary>
    private static int[][] packPropNums = new int[][]
    {
        new int[] { 4, 1, 1, 1 },
        new int[] { 4, 4, 2 },
        new int[] { 15, 5, 5 },
    };

    private PackManager()
    {
    }

    /// <summary>
    /// 按类型创建礼包；没有这个类型时为 null
    /// </summary>
    public Package GetPackAccType(int packType)
    {
        // Tiers are 1-based, so 0 or any value past the number of names is rejected before any
        // array is indexed.
        if (packType < 1 || packType > packNames.Length)
        {
            Util.LogError("pack type not found:" + packType);
            return null;
        }
        int index = packType - 1;
        Package pack = new Package(AttributeTabel.GetString(packNames[index]), packType, null, 0, 0, 0);
        CsvHelp csv = new CsvHelp(ExtDataParser.GetActivitymallDatas());
        // The tier index is also the table row, so the table's row order must match the tier
        // order.
        pack.Price = int.Parse(csv.GetOneLiseValueForKey(index, "presentprice_i"));
        Hashtable props = new Hashtable();
        for (int i = 0; i < packPropIds[index].Length; i++)
        {
            // Keys are prop objects, so AddPackage reads each entry's PropType and count from
            // them.
            props.Add(PropDAO.Instance.getOneProp(packPropIds[index][i]), packPropNums[index][i]);
        }
        pack.Props = props;
        return pack;
    }

    /// <summary>
    /// 发放礼包里的钻石、体力、返回次数和道具。任何一样超过上限时什么都不发，返回 false
    /// </summary>
    public bool AddPackage(Package pack)
    {
        Dictionary<PropManager.PropType, int> items = new Dictionary<PropManager.PropType, int>();
        AddItem(items, PropManager.PropType.cash, pack.GetDiamondCount());
        AddItem(items, PropManager.PropType.energy, pack.GetPhysicalCount());
        AddItem(items, PropManager.PropType.GoBack, pack.GetReturnCount());
        if (pack.Props != null)
        {
            foreach (DictionaryEntry entry in pack.Props)
            {
                // Props that share a type are summed here, so the cap check sees the whole amount.
                AddItem(items, ((Prop)entry.Key).PropType, (int)entry.Value);
            }
        }

        PlayerConfig config = PlayerConfig.GetInstance();
        foreach (KeyValuePair<PropManager.PropType, int> item in items)
        {
            // PlayerConfig.CanAddProp has no diamond case, so diamonds are checked on their own.
            bool canAdd = item.Key == PropManager.PropType.cash ? config.isCanBuy(item.Value) : config.CanAddProp(item.Key, item.Value);
            if (!canAdd)
            {
                return false;
            }
        }
        foreach (KeyValuePair<PropManager.PropType, int> item in items)
        {
            PropManager.Ins.addProp(item.Key, item.Value);
        }
        return true;
    }

    private void AddItem(Dictionary<PropManager.PropType, int> items, PropManager.PropType type, int num)
    {
        // Zero or negative amounts are skipped, so a pack without diamonds adds no cash entry to
        // check.
        if (num <= 0)
        {
            return;
        }
        int count;
        // A missing key leaves count at 0, so the first amount simply sets the entry.
        items.TryGetValue(type, out count);
        items[type] = count + num;
    }
}
