using UnityEngine;

/// <summary>
/// 礼包商店一行的购买按钮：打开领取面板，面板里的 BtnSubmitBuyGift 扣钻石并发放礼包
/// </summary>
public class BtnBuyGiftPackage : UGuiBtnEvent
{
    /// <summary>
    /// 礼包档位，从 1 起（ActivityGiftShopPanle 设置）
    /// </summary>
    public int level;

    public override void OnClick(GameObject o)
    {
        AudioManager.Instance.PlayAudio(AudioManager.GlobalType.Button, o);
        Package pack = PackManager.Ins.GetPackAccType(level);
        if (pack == null)
        {
            return;
        }
        GameObject panel = UITools.AddPanleToCanvasWindows("Panel/ActivityGotRewardPanle");
        // Set before the panel's Start, which fills the rewards and hands the pack to its button.
        panel.GetComponent<ActivityGotRewardPanle>().curPackage = pack;
    }
}
