// The reward screens as the host builds them: the chest lottery and its surprise gift, the star
// reward panel, the activity panel (recharge gifts, gift codes, gift shop), the gift-pack panel and
// the bargain shop, with the scripts each prefab carries; and the buttons that open them.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Prefab passes every loaded prefab's path here; only the six reward paths below attach
    /// anything, and any other path leaves the object unchanged.
    /// </summary>
    static partial void RewardPrefab(string path, GameObject go)
    {
        switch (path)
        {
            case "Panel/LotteryView":
                RewardLottery(go);
                break;
            case "Panel/SuprisePanle":
                SuprisePanle surprise = go.AddComponent<SuprisePanle>();
                surprise.propIcon = Child(Child(go, "prop"), "propIcon").AddComponent<Image>();
                // The prop icon is assigned before Fill so that it keeps the Image built here,
                // while the panel's other unassigned references receive blanks.
                EngineHost.Fill(surprise);
                break;
            case "starRewardPanel":
                Add<starRewardPanel>(go);
                Child(go, "star num").AddComponent<Text>();
                RewardClose(go);
                break;
            case "Panel/rewardPanel":
                RewardActivity(go);
                break;
            case "Panel/ActivityGotRewardPanle":
                Add<ActivityGotRewardPanle>(go);
                // The returned array is dropped; the four slots only remain as children of
                // Panel/Content.
                Children(Child(Child(go, "Panel"), "Content"), "slot", 4);
                RewardButton(Child(go, "BtnGotReward")).AddComponent<BtnSubmitBuyGift>();
                RewardClose(go);
                break;
            case "Panel/RestrictionPanle":
                RestrictionPanle shop = Add<RestrictionPanle>(go);
                // The three items are kept in panle, and each one gets a buy button and a hidden
                // salerOverTxt child.
                shop.panle = Children(go, "item", 3);
                foreach (GameObject item in shop.panle)
                {
                    RewardButton(Child(item, "Button")).AddComponent<BtnBuyRestrictionProp>();
                    Child(item, "salerOverTxt").SetActive(false);
                }
                RewardClose(go);
                break;
        }
    }

    /// <summary>The menu's buttons to the reward screens; in a level, the key panel opens the chests.</summary>
    static partial void RewardScene(GameObject canvas)
    {
        FieldScene level = canvas.GetComponentInChildren<FieldScene>();
        // When the canvas holds a FieldScene, only the key panel's chest button is built and the
        // method returns. Otherwise the menu's full set of buttons follows.
        if (level != null)
        {
            RewardOpen(level.keyPanle, "Button_lottery", "Panel/LotteryView");
            return;
        }
        RewardOpen(canvas, "Button_lottery", "Panel/LotteryView");
        RewardOpen(canvas, "Button_restriction", "Panel/RestrictionPanle");
        RewardButton(Child(canvas, "Button_starReward")).AddComponent<showStarRewardPamel>();
        button_recharge activity = RewardButton(Child(canvas, "Button_activity")).AddComponent<button_recharge>();
        // The activity button keeps the loaded prefab rather than an instance of it. The mask is
        // the child Common made under Canvas_window, so Common must run before this method.
        activity.rewardPanel = Resources.Load("Panel/rewardPanel") as GameObject;
        activity.mask = GameObject.Find("Canvas_window").transform.Find("mask");
    }

    /// <summary>Nine chests in three rows of the chest grid; key, counters and chests apart on the screen.</summary>
    private static void RewardLottery(GameObject go)
    {
        // Add fills the view's unassigned references with blanks, which is why btnKey, the three
        // counters and keyIcon can be used below without building them first.
        LotteryView view = Add<LotteryView>(go);
        RewardButton(view.btnKey);
        view.coins_Txt.gameObject.AddComponent<AutoUpScore>();
        view.diamond_Txt.gameObject.AddComponent<AutoUpScore>();
        view.coins_Txt.transform.localPosition = new Vector3(-200f, 500f, 0f);
        view.diamond_Txt.transform.localPosition = new Vector3(0f, 500f, 0f);
        view.energy_Txt.transform.localPosition = new Vector3(200f, 500f, 0f);
        view.keyIcon.transform.localPosition = new Vector3(0f, -400f, 0f);
        GameObject[] rows = Children(Child(go, "gift"), "row", 3);
        view.obj_box = new GameObject[9];
        for (int i = 0; i < 9; i++)
        {
            // Boxes go three to a row, row i / 3, at x = 150 × (i % 3 − 1) and y = 150 × (1 − i /
            // 3). For example, i = 0 gives Box1 in row 0 at (−150, 150), i = 4 gives Box5 in row 1
            // at (0, 0), and i = 8 gives Box9 in row 2 at (150, −150).
            view.obj_box[i] = RewardButton(Child(rows[i / 3], "Box" + (i + 1)));
            view.obj_box[i].transform.localPosition = new Vector3(150f * (i % 3 - 1), 150f * (1 - i / 3), 0f);
        }
    }

    /// <summary>Tabs 1-3 with their pages: recharge gifts, gift codes, gift shop.</summary>
    private static void RewardActivity(GameObject go)
    {
        // Plain AddComponent fills no blanks, so tabs and contents are assigned by hand further
        // down.
        rewardPanelManager manager = go.AddComponent<rewardPanelManager>();
        GameObject tabs = Child(go, "tabs");
        manager.tabs = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            manager.tabs[i] = Child(tabs, "tab" + (i + 1));
            manager.tabs[i].AddComponent<Image>();
            manager.tabs[i].AddComponent<activityTab>();
        }
        GameObject recharge = Child(go, "rechargePanle");
        foreach (GameObject item in Children(recharge, "item", 3))
            RewardButton(Child(item, "Button_expense")).AddComponent<Button_expenseReward>();

        GameObject exchange = Child(go, "exchangePanle");
        InputField code = Child(exchange, "InputField").AddComponent<InputField>();
        GameObject got = Child(exchange, "rewardGotPanel");
        Add<PackGiftPanel>(got);
        RewardButton(Child(got, "BtnGotReward")).AddComponent<BtnGetRewardAndClose>().panel = got;
        got.SetActive(false);
        getPackageButton getPackage = RewardButton(Child(exchange, "getPackageButton")).AddComponent<getPackageButton>();
        // The field shows what is typed in its Text, which the button reads.
        getPackage.keyCodeText = code.textComponent = Child(code.gameObject, "Text").AddComponent<Text>();
        getPackage.rewardGotPanel = got.transform;
        // Fill runs after keyCodeText and rewardGotPanel are set, so those two keep the objects
        // built here and only the remaining references get blanks.
        EngineHost.Fill(getPackage);

        GameObject shop = Child(go, "giftShopPanle");
        Add<ActivityGiftShopPanle>(shop);
        foreach (GameObject row in Children(Child(Child(shop, "scrollPanel"), "content"), "row", 3))
            RewardButton(Child(row, "Button_expense")).AddComponent<BtnBuyGiftPackage>();
        // The order of contents matches the order of the tabs: tab1 shows recharge, tab2 exchange
        // and tab3 the gift shop.
        manager.contents = new GameObject[] { recharge, exchange, shop };
        RewardClose(go);
    }

    /// <summary>
    /// Returns the same object so that the caller can chain AddComponent onto it.
    /// </summary>
    private static GameObject RewardButton(GameObject go)
    {
        go.AddComponent<Button>();
        return go;
    }

    private static void RewardClose(GameObject panel)
    {
        // Each panel's close button is named Button_close and carries destoryWindowButton.
        RewardButton(Child(panel, "Button_close")).AddComponent<destoryWindowButton>();
    }

    private static void RewardOpen(GameObject parent, string name, string panelName)
    {
        // panelName is given the same resource path that RewardPrefab's switch matches, for
        // example "Panel/LotteryView".
        RewardButton(Child(parent, name)).AddComponent<commonOpenWindowButton>().panelName = panelName;
    }
}
