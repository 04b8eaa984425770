/*
 * Shows the limited-time offers: on Start it fills one panel slot per RestrictionProp from
 * RestrictionManager and subscribes to RESTRICTION_BUY_PROP. When that message arrives with a
 * RestrictionProp body, the prop's remaining count is lowered by one in the manager and every slot
 * is filled again. FullItem shows the item either as available at a price that depends on how many
 * are left, or as sold out.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


//限时
public class RestrictionPanle : View
{
    public GameObject[] panle;

    //refresh panle when buy msg recieved

    protected List<string> MessageList
    {
        get
        {
            // Built anew on each get. RemoveMessage in OnDestroy therefore receives a new list
            // with the same single name that Start registered.
            List<string> temp = new List<string>();
            temp.Add("RESTRICTION_BUY_PROP");
            return temp;
        }
    }

    void OnDestroy()
    {
        Debug.Log("exit RestrictionPanle");
        RemoveMessage(this, MessageList);
    }

    public override void OnMessage(IMessage message)
    {
        base.OnMessage(message);
        // A message whose body is not a RestrictionProp is ignored.
        RestrictionProp boughtProp = message.Body as RestrictionProp;
        if (boughtProp != null)//买到道具
        {
            //刷新道具信息
            RestrictionManager.Ins.SetPropNum(boughtProp.Id, boughtProp.num - 1);
            DataInit();
        }
    }

    // Use this for initialization
    void Start ()
	{
        RegisterMessage(this, MessageList);
	    DataInit();
	}

    //init data
    private void DataInit()
    {
        // Slot i shows prop i, so panle needs at least as many slots as propList.
        List<RestrictionProp> propList = RestrictionManager.Ins.propList;
        for (int i = 0; i < propList.Count; i++)
        {
            FullItem(panle[i], propList[i]);
        }
    }

    //set data for item
    public void FullItem(GameObject item, RestrictionProp prop)
    {
        Image icon = item.transform.FindChild("icon").GetComponent<Image>();
        GameObject announced = item.transform.FindChild("bg_1").gameObject;
        GameObject unannounced = item.transform.FindChild("bg_0").gameObject;
        Text propName = item.transform.FindChild("propName").GetComponent<Text>();
        Text propIntro = item.transform.FindChild("propIntro").GetComponent<Text>();
        Text diamondPriceTxt = item.transform.FindChild("Button/SourcePriceTxt").GetComponent<Text>();
        Text promotionPriceTxt = item.transform.FindChild("bargainPrice/Image/Price").GetComponent<Text>();
        Text alertTxt = item.transform.FindChild("alert").GetComponent<Text>();

        icon.sprite = ResTools.CreateUiSprite(prop.prop.iconId);

        GameObject overTip = item.transform.FindChild("salerOverTxt").gameObject;
        GameObject bargainPrice = item.transform.FindChild("bargainPrice").gameObject;

        propName.text = MyLocalization.ins.Translate(prop.prop.name);

        diamondPriceTxt.text = prop.prop.diamPrice.ToString();

        GameObject button = item.transform.FindChild("Button").gameObject;
        button.GetComponent<BtnBuyRestrictionProp>().prop = prop;

        if (prop.num > 0)
        {
            announced.SetActive(true);
            unannounced.SetActive(false);
            propIntro.text = MyLocalization.ins.Translate(prop.prop.description);
            
            bargainPrice.SetActive(true);
            alertTxt.gameObject.SetActive(false);
            // The price index is 3 minus the count left: 3 left uses price[0] and 1 left uses
            // price[2]. So price needs at least three entries for counts of 1 to 3.
            promotionPriceTxt.text = prop.price[(3 - prop.num)].ToString();
          
            button.SetActive(true);
        }
        else
        {
            // A count of 0 or less shows the sold-out background, the thank-you alert and the over
            // tip, and hides the price and the buy button.
            announced.SetActive(false);
            unannounced.SetActive(true);
            propIntro.text = MyLocalization.ins.Translate(AttributeTabel.GetString("DayCanExperience"));
            
            bargainPrice.SetActive(false);
            alertTxt.gameObject.SetActive(true);
            alertTxt.text = MyLocalization.ins.Translate(AttributeTabel.GetString("ThankYou"));
            overTip.SetActive(true);

            button.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update ()
	{

	}
}
