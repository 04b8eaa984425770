/*
 * Fills the gift shop list with rows from ExtDataParser.GetActivitymallDatas, read through
 * CsvHelp. Start sizes the scroll content to one 100-unit row per data row. It then walks the
 * existing child buttons: the first ones get price texts and a package level, and the rest are
 * hidden.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 礼包界面面板
/// </summary>
public class ActivityGiftShopPanle : MonoBehaviour {
    const float itemHieght = 100;
    public CsvHelp csvHelp;
    // Use this for initialization
    void Start () {

        // On any other object, only this component is removed; the GameObject itself stays.
        if (!("giftShopPanle".Equals(gameObject.name)))
        {
            Destroy(this);
            return;
        }

        csvHelp = new CsvHelp(ExtDataParser.GetActivitymallDatas());
        int row = csvHelp.GetCount();

        //调整物品栏的高度
        Transform GridRewards = transform.FindChild("scrollPanel/content");
        float width = GridRewards.GetComponent<RectTransform>().rect.width;
        // Height is rows times itemHieght, so 4 rows give 400, while the current width is kept.
        GridRewards.GetComponent<RectTransform>().sizeDelta = new Vector2(width, row * itemHieght);

        // No buttons are created here, so data rows beyond the child count are not shown.
        for (int i = 0; i < GridRewards.childCount; i++)
        {
            GameObject giftBtn = GridRewards.GetChild(i).gameObject;
            if (i < row)
            {
                Text buttonText = giftBtn.transform.FindChild("Button_expense/money_count").gameObject.GetComponent<Text>();
                Text priceText = giftBtn.transform.FindChild("buyCountDes").gameObject.GetComponent<Text>();
                
                priceText.text = string.Format(MyLocalization.ins.Translate(AttributeTabel.GetString("rigiPrice")), csvHelp.GetOneLiseValueForKey(i, "originalprice_i"));
                buttonText.text = (csvHelp.GetOneLiseValueForKey(i, "presentprice_i"));
                // Levels are 1-based, so the first row buys level 1.
                giftBtn.transform.FindChild("Button_expense").GetComponent<BtnBuyGiftPackage>().level = i +1;
                giftBtn.SetActive(true);
            }
            else
            {
                giftBtn.SetActive(false);
            }
            
        
        }
    }
}
