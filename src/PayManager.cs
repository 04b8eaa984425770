/*
 * Starts a carrier billing purchase for a diamond pack or a recharge bonus, and credits the player
 * only when the billing callback reports payment. Amounts come from rows of Tag.diamondBuy and
 * Tag.presentDiamond, and the same index also picks the pay code at that position. The recharge
 * bonus checks its caps before any charge. The diamond pack relies on AddDiamond's result inside
 * the callback.
 */
using UnityEngine;

/// <summary>
/// 支付：钻石包（Tag.diamondBuy）和充值赠送（Tag.presentDiamond）经移动计费购买，计费回答已支付才发放
/// </summary>
public class PayManager
{
    private static PayManager instance;

    public static PayManager ins
    {
        get
        {
            if (instance == null)
            {
                instance = new PayManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// 爱游戏渠道（没有渠道）
    /// </summary>
    public bool IsAiGame = false;

    /// <summary>
    /// 和游戏渠道（没有渠道）
    /// </summary>
    public bool IsAndGame = false;

    /// <summary>
    /// 计费点：钻石包 0-4，对应 Tag.diamondBuy 的行
    /// </summary>
    private static string[] diamondPayCodes = new string[] { "001", "002", "003", "004", "005" };

    /// <summary>
    /// 计费点：充值赠送 0-2，对应 Tag.presentDiamond 的行
    /// </summary>
    private static string[] presentPayCodes = new string[] { "006", "007", "008" };

    private PayManager()
    {
    }

    /// <summary>
    /// 购买钻石包：付款成功后加上钻石和赠送的钻石（60 送 5 共 65）
    /// </summary>
    public void Pay(int index)
    {
        // Both columns of the row are summed before paying, so the callback credits one total.
        int diamonds = Tag.diamondBuy[index, 0] + Tag.diamondBuy[index, 1];
        // An index past diamondPayCodes throws while the arguments are built, so Pay is never
        // reached.
        CmBillingAndroid.Instance.Pay(diamondPayCodes[index], delegate(bool paid)
        {
            // If payment succeeds but AddDiamond returns false, the buyFail toast is shown.
            if (paid && PlayerConfig.GetInstance().AddDiamond(diamonds))
            {
                Toast.ShowToast(MyLocalization.ins.Translate(AttributeTabel.GetString("buySuccess")));
            }
            else
            {
                Toast.ShowToast(MyLocalization.ins.Translate(AttributeTabel.GetString("buyFail")));
            }
        });
    }

    /// <summary>
    /// 充值赠送：付款成功后加上钻石，并送返回次数（60 钻石送 5 次返回）
    /// </summary>
    public void PaySendGoBack(int index)
    {
        int diamonds = Tag.presentDiamond[index, 0];
        int goBack = Tag.presentDiamond[index, 1];
        PlayerConfig config = PlayerConfig.GetInstance();
        // Nothing is charged when the diamonds or the go-back count would pass their caps.
        if (!config.isCanBuy(diamonds) || !config.CanaddRebackCount(goBack))
        {
            Toast.ShowToast(MyLocalization.ins.Translate(AttributeTabel.GetString("propLimit")));
            return;
        }
        // The callback uses config, diamonds and goBack as they were captured when this method
        // ran.
        CmBillingAndroid.Instance.Pay(presentPayCodes[index], delegate(bool paid)
        {
            if (paid)
            {
                config.AddDiamond(diamonds);
                config.addRebackCount(goBack);
                Toast.ShowToast(MyLocalization.ins.Translate(AttributeTabel.GetString("buySuccess")));
            }
            else
            {
                Toast.ShowToast(MyLocalization.ins.Translate(AttributeTabel.GetString("buyFail")));
            }
        });
    }
}
