/*
 * Shows the items of PackManager.currentPack. item0, item1 and item2 are hidden when the pack's
 * diamond, physical or return count is zero. Start only hides them; nothing here shows them again.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 显示 套餐内的物品
/// </summary>
public class PackGiftPanel :MonoSingleton<PackGiftPanel>
{
    public Package pack { get; set; }
    public Transform item0;
    public Transform item1;
    public Transform item2;

    void Start()
    {
        // pack must be non-null, since GetName is called on it at once.
        pack=PackManager.currentPack;
        Debug.Log("currentPack:----"+pack.GetName());
        int diamondCount=pack.GetDiamondCount();
        int physicalCount=pack.GetPhysicalCount();
        int returnCount=pack.GetReturnCount();
        if (diamondCount == 0)
        {
            item0.gameObject.SetActive(false);
        }
        if (physicalCount == 0)
        {
            item1.gameObject.SetActive(false);
        }
        if (returnCount == 0)
        {
            item2.gameObject.SetActive(false);
        }
    }

    void Update()
    {

    }
}
