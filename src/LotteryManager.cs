/*
 * Loads the gift table once, on the first access to Ins, and sums every row's weight. Each box is
 * then filled by a weighted random choice. Each of the nine draws picks a point in [0,
 * totalWeight) and walks the list, subtracting weights until the point falls inside one gift's
 * span. The chosen row is copied into a new Gift, so changing a box's gift leaves the loaded table
 * row unchanged.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 宝箱抽奖：按权重从礼物表（csv/gift）抽出九个宝箱的礼物
/// </summary>
/// <remarks>
/// Table columns: id, prop_id (an item-table id), num, weight, is_surprise (1 = surprise gift).
/// The nine gifts are drawn one by one, each from the whole table, so a gift may come twice.
/// </remarks>
public class LotteryManager
{
    private static LotteryManager ins;

    public static LotteryManager Ins
    {
        get
        {
            if (ins == null)
            {
                ins = new LotteryManager();
                ins.init();
            }
            return ins;
        }
    }

    //宝箱数
    private const int boxCount = 9;

    private List<Gift> gifts;
    private int totalWeight;

    private LotteryManager()
    {
    }

    private void init()
    {
        gifts = new List<Gift>();
        totalWeight = 0;
        CsvHelp csv = new CsvHelp(ExtDataParser.GetGiftDatas());
        for (int i = 0; i < csv.GetCount(); i++)
        {
            Gift gift = new Gift();
            // int.Parse throws on a blank or non-numeric cell.
            gift.Id = int.Parse(csv.GetOneLiseValueForKey(i, "id"));
            gift.Prop_id = int.Parse(csv.GetOneLiseValueForKey(i, "prop_id"));
            gift.Num = int.Parse(csv.GetOneLiseValueForKey(i, "num"));
            gift.Weight = int.Parse(csv.GetOneLiseValueForKey(i, "weight"));
            gift.Is_surprise = csv.GetOneLiseValueForKey(i, "is_surprise") == "1";
            gifts.Add(gift);
            // Weights are summed as they load, so Draw's range covers exactly the rows read.
            totalWeight += gift.Weight;
        }
    }

    /// <summary>
    /// 九个新的礼物（未打开、未领取），依次对应 Box1..Box9
    /// </summary>
    public List<Gift> GetRandomBoxGifts()
    {
        List<Gift> boxGifts = new List<Gift>();
        for (int i = 0; i < boxCount; i++)
        {
            Gift gift = Draw();
            Gift boxGift = new Gift();
            boxGift.Id = gift.Id;
            boxGift.Prop_id = gift.Prop_id;
            boxGift.Num = gift.Num;
            boxGift.Weight = gift.Weight;
            boxGift.Is_surprise = gift.Is_surprise;
            boxGifts.Add(boxGift);
        }
        return boxGifts;
    }

    private Gift Draw()
    {
        // Example: weights 5, 3 and 2 give a totalWeight of 10. A value of 6 passes the first gift
        // (6 - 5 = 1) and lands in the second, since 1 < 3.
        int value = Random.Range(0, totalWeight);
        for (int i = 0; i < gifts.Count; i++)
        {
            if (value < gifts[i].Weight)
            {
                return gifts[i];
            }
            value -= gifts[i].Weight;
        }
        // Reached only when no row's span holds the value, for example when all weights are zero
        // and Random.Range(0, 0) returns 0.
        return gifts[gifts.Count - 1];
    }
}
