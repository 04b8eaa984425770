// The store, currencies and stamina, as the scene and the prefabs would hold them: the
// header buttons of the level-select scene, and the panels those buttons open with the scripts each
// panel carries. Labels that the scripts read but never fill (the coin and stamina packs) hold the
// text the prefab would show.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>Coin packs of CoinsBuyPanel: diamonds asked (coinsBuyBtn's own list) and coins given.</summary>
    private static readonly int[] coinPackPrices = { 15, 30, 60, 120, 300 };

    static partial void StoreScene(GameObject canvas)
    {
        GameObject level = EngineHost.Find("Canvas/FieldScene");
        if (level != null)
        {
            LevelInfoPanel(level.GetComponent<FieldScene>());
            return;
        }
        GameObject head = Child(canvas, "Head Panel");
        Child(head, "Button_coins").AddComponent<Button_coins>();
        Child(head, "Button_diamond").AddComponent<Button_diamond>();
        GameObject physical = Child(head, "Button_physical");
        physical.AddComponent<Button_physical>();
        GameObject energyTime = Child(physical, "energyTime");
        energyTime.AddComponent<Text>();
        energyTime.AddComponent<EnergyTimeWidget>();
        Child(head, "storeButton").AddComponent<storeButton>();
        button_recharge recharge = Child(head, "button_recharge").AddComponent<button_recharge>();
        recharge.rewardPanel = Resources.Load("rechargePanel") as GameObject;
        recharge.mask = EngineHost.Find("Canvas_window/mask").transform;
        Child(head, "Button_propHelp").AddComponent<commonOpenWindowButton>().panelName = "propHelpPanel";
    }

    /// <summary>
    /// The level's info panel: the level's props bought with coins before it starts (on the
    /// panel's prop slots) and the button to the props' demo page.
    /// </summary>
    private static void LevelInfoPanel(FieldScene scene)
    {
        GameObject goal = Child(scene.GkInfoPanle, "propPurpse");
        propPurpseInGoal buy = goal.AddComponent<propPurpseInGoal>();
        buy.items = scene.propPorItems;
        buy.CoinsCount = Child(goal, "CoinsCount").AddComponent<Text>();
        foreach (Transform item in scene.propPorItems)
        {
            item.Find("frameImg").gameObject.AddComponent<Image>();
            item.Find("propName").gameObject.AddComponent<Text>();
            item.Find("propIcon").gameObject.AddComponent<Image>();
            item.Find("coinPanel/propPrice").gameObject.AddComponent<Text>();
            item.gameObject.AddComponent<AddGamePropBtn>();
        }
        Child(scene.GkInfoPanle, "propIntroduceBtn").AddComponent<propIntroduceBtn>();
    }

    static partial void StorePrefab(string path, GameObject go)
    {
        switch (path)
        {
            case "storePanel":
                StorePanel(go);
                break;
            case "buyConfirmPanel":
                BuyConfirmPanel(go);
                break;
            case "diamondPanel":
                DiamondPage(go);
                go.transform.Find("Button_close").gameObject.AddComponent<Button_CloseDiamond>().panel = go;
                break;
            case "CoinsBuyPanel":
                CoinsBuyPanel(go);
                break;
            case "PhysicalBuyPanel":
                PhysicalBuyPanel(go);
                break;
            case "rechargePanel":
                RechargePanel(go);
                break;
            case "secConfirmPanel":
                seConfirmPanelController sec = go.AddComponent<seConfirmPanelController>();
                sec.descriptionText = Label(go, "descriptionText", "");
                sec.BtnOk = go.transform.Find("BtnOK");
                go.transform.Find("BtnCancel").gameObject.AddComponent<destoryWindowButton>();
                break;
            case "propIntroPanel":
                PropIntroPanel(go);
                break;
            case "propHelpPanel":
                PropHelpPanel(go);
                break;
        }
    }

    /// <summary>A text label of a prefab, holding what the prefab shows.</summary>
    private static Text Label(GameObject parent, string path, string text)
    {
        Text label = parent.transform.Find(path).gameObject.AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>The store: a tab and a page for the props, and one for the diamond packs.</summary>
    private static void StorePanel(GameObject go)
    {
        storePanelController panel = go.AddComponent<storePanelController>();
        GameObject tabProp = go.transform.Find("tabProp").gameObject;
        GameObject tabDiamond = go.transform.Find("tabDiamond").gameObject;
        tabProp.AddComponent<activeTab>();
        tabDiamond.AddComponent<activeTab>();
        GameObject propPage = go.transform.Find("ContentProp").gameObject;
        GameObject diamondPage = go.transform.Find("ContentDiamond").gameObject;
        panel.tabs = new GameObject[] { tabProp, tabDiamond };
        panel.contents = new GameObject[] { propPage, diamondPage };

        Transform list = propPage.transform.Find("scroll/ContentProp");
        propPage.transform.Find("scroll").gameObject.AddComponent<ScrollRect>();
        // One row a special prop (store_propController shows the prop of the same index).
        int count = PropDAO.Instance.GetProps(PropDAO.propFlag.special).Count;
        for (int i = 0; i < count; i++)
        {
            GameObject item = list.Find("item" + i).gameObject;
            Text buySize = Label(item, "sizeArea/buySize", "");
            Text moneyCount = Label(item, "expenseBtn/moneyCount", "");
            buyPropBtn buy = item.transform.Find("expenseBtn").gameObject.AddComponent<buyPropBtn>();
            buy.buySize = buySize;
            buy.count = moneyCount;
            Label(item, "PropName", "");
        }
        propPage.transform.Find("propController").gameObject.AddComponent<store_propController>().content = list;

        DiamondPage(diamondPage);
        go.transform.Find("Button_close").gameObject.AddComponent<destoryWindowButton>();
    }

    /// <summary>The diamond packs of Tag.diamondBuy, one row each, paid through Button_expense.</summary>
    private static void DiamondPage(GameObject page)
    {
        Transform list = page.transform.Find("scroll/content");
        for (int i = 0; i < Tag.diamondBuy.GetLength(0); i++)
        {
            GameObject pack = list.Find("pack" + i).gameObject;
            Label(pack, "buySize", "");
            Label(pack, "price", Tag.RMB[i]);
            pack.transform.Find("Button_expense").gameObject.AddComponent<Button_expense>();
        }
        page.AddComponent<store_diamondController>().content = list;
    }

    /// <summary>The store's buy dialog: the prop, the quantity with + and -, and the buttons that buy.</summary>
    private static void BuyConfirmPanel(GameObject go)
    {
        buyConfirmPanelController panel = go.AddComponent<buyConfirmPanelController>();
        panel.moneyCount = Label(go, "moneyCount", "");
        panel.propNum = Label(go, "propNum", "");
        panel.propName = Label(go, "propName", "");
        panel.propIntroduction = Label(go, "propIntroduction", "");
        panel.propIcon = go.transform.Find("propIcon").gameObject.AddComponent<Image>();
        addNumBtn add = go.transform.Find("addNumBtn").gameObject.AddComponent<addNumBtn>();
        add.price = panel.moneyCount;
        add.num = panel.propNum;
        cutNumBtn cut = go.transform.Find("cutNumBtn").gameObject.AddComponent<cutNumBtn>();
        cut.price = panel.moneyCount;
        cut.num = panel.propNum;
        go.transform.Find("BtnOK").gameObject.AddComponent<BuyConfirm>().textNum = panel.propNum;
        go.transform.Find("submitBuyPropBtn").gameObject.AddComponent<submitBuyPropBtn>();
        go.transform.Find("Button_close").gameObject.AddComponent<destoryWindowButton>();
    }

    /// <summary>Coins for diamonds: five packs, the coins at the item table's rate (ten coins a diamond).</summary>
    private static void CoinsBuyPanel(GameObject go)
    {
        for (int i = 0; i < coinPackPrices.Length; i++)
        {
            GameObject item = go.transform.Find("item" + i).gameObject;
            coinsBuyBtn buy = item.transform.Find("coinsBuyBtn").gameObject.AddComponent<coinsBuyBtn>();
            buy.buySize = Label(item, "buySize", "x" + coinPackPrices[i] * 10);
            buy.moneyCount = Label(item, "coinsBuyBtn/moneyCount", coinPackPrices[i].ToString());
        }
        go.transform.Find("Button_closePhysical").gameObject.AddComponent<Button_closePhysical>();
    }

    /// <summary>Stamina for diamonds: a full stamina bar (20) for 20 diamonds.</summary>
    private static void PhysicalBuyPanel(GameObject go)
    {
        go.AddComponent<physicalBuyManager>();
        GameObject item = go.transform.Find("item0").gameObject;
        expenseBtn buy = item.transform.Find("expenseBtn").gameObject.AddComponent<expenseBtn>();
        buy.buySize = Label(item, "buySize", "+" + Tag.physicalNum);
        buy.moneyCount = Label(item, "expenseBtn/moneyCount", "20");
        buy.aimLocaltion = item.transform.Find("aimLocaltion");
        go.transform.Find("Button_closePhysical").gameObject.AddComponent<Button_closePhysical>();
    }

    /// <summary>The recharge gifts of Tag.presentDiamond (diamonds with go-backs), paid through Button_expenseReward.</summary>
    private static void RechargePanel(GameObject go)
    {
        for (int i = 0; i < Tag.presentDiamond.GetLength(0); i++)
        {
            GameObject item = go.transform.Find("item" + i).gameObject;
            Label(item, "price", Tag.pRMB[i]);
            item.transform.Find("Button_expenseReward").gameObject.AddComponent<Button_expenseReward>();
        }
        go.transform.Find("Button_close").gameObject.AddComponent<Button_CloseDiamond>().panel = go;
    }

    /// <summary>The props' demo page: eight slots, each with its animation area and play button.</summary>
    private static void PropIntroPanel(GameObject go)
    {
        Transform[] items = new Transform[8];
        for (int i = 0; i < items.Length; i++)
        {
            GameObject item = go.transform.Find("item" + i).gameObject;
            Label(item, "item0Title", "");
            Label(item, "item0des", "");
            item.transform.Find("propIcon").gameObject.AddComponent<Image>();
            item.transform.Find("animaArea/anima").gameObject.AddComponent<Image>();
            item.transform.Find("animaArea/mask").gameObject.AddComponent<Image>();
            item.transform.Find("animaArea/animaBtn").gameObject.AddComponent<propIntroAnimaBtn>();
            item.transform.Find("animaArea/animaBtn/animaBtn").gameObject.AddComponent<Image>();
            items[i] = item.transform;
        }
        go.AddComponent<propIntroController>().items = items;
        go.transform.Find("Button_close").gameObject.AddComponent<destoryWindowButton>();
    }

    /// <summary>The props' help page: one slot a special prop, with a frame animation.</summary>
    private static void PropHelpPanel(GameObject go)
    {
        Transform content = go.transform.Find("content");
        for (int i = 0; i < PropDAO.Instance.GetProps(PropDAO.propFlag.special).Count; i++)
        {
            GameObject item = content.Find("item" + i).gameObject;
            item.transform.Find("propIcon").gameObject.AddComponent<Image>();
            Label(item, "itemTitle", "");
            Label(item, "itemDes", "");
        }
        go.AddComponent<propHelpManager>().content = content;
        go.transform.Find("action").gameObject.AddComponent<playActionProp>();
        go.transform.Find("Button_close").gameObject.AddComponent<destoryWindowButton>();
    }
}
