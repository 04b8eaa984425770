/*
 * Drives the reward features through the screens a player uses: the chest lottery, star tiers,
 * gift packs, gift codes and the bargain shop. After each step the tests check the saved counts on
 * PlayerConfig and the texts on screen. Each test starts from TestGame.NewGame and acts through
 * GameHost or EngineHost clicks, frame steps and timed waits. OpenLottery rewrites the drawn gifts
 * before any chest opens, so coin totals can be asserted exactly. NoErrors ends most tests by
 * failing on any engine error collected along the way.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Xunit.Abstractions;

/// <summary>
/// Rewards: a won level's reward, star tiers, the chest lottery, gift packs, gift codes and the
/// bargain shop, each from the button or scene the player uses.
/// </summary>
public class RewardTests
{
    /// <summary>
    /// xUnit's per-test output sink; NoErrors writes the collected engine errors here so a failing
    /// run shows them.
    /// </summary>
    private readonly ITestOutputHelper output;

    public RewardTests(ITestOutputHelper output)
    {
        this.output = output;
    }

    /// <summary>
    /// Fetched again on every access rather than cached, so nothing in this class keeps an instance
    /// across NewGame or Restart.
    /// </summary>
    private static PlayerConfig Config
    {
        get { return PlayerConfig.GetInstance(); }
    }

    /// <summary>
    /// Fails the test if the click is not delivered, then steps one frame so the click's effects
    /// are visible to the next assertion.
    /// </summary>
    private static void Click(GameObject go)
    {
        Assert.True(EngineHost.Click(go));
        EngineHost.Step(GameHost.Frame);
    }

    private void NoErrors()
    {
        // Logged before the assertion so that a failure reports every message, not only the count.
        foreach (string e in EngineHost.errors)
            output.WriteLine(e);
        Assert.Empty(EngineHost.errors);
    }

    /// <summary>Opens the chests from the menu; the next gifts drawn are set to plain coin gifts.</summary>
    private static LotteryView OpenLottery(int keys)
    {
        // Set before the menu button opens the view.
        Config.SetKeyNum(keys);
        Assert.True(GameHost.Click("Canvas/Button_lottery"));
        LotteryView view = Object.FindObjectOfType<LotteryView>();
        Assert.Equal(9, view.box_gifts.Count);
        foreach (Gift gift in view.box_gifts)
        {
            // The real draw is still validated against PropDAO before it is overwritten.
            Assert.NotNull(PropDAO.Instance.getOneProp(gift.Prop_id.ToString()));
            // Each gift becomes 100 of prop 2003 and no surprise. The coin assertions count each
            // opened chest as +100.
            gift.Prop_id = 2003;
            gift.Num = 100;
            gift.Is_surprise = false;
        }
        return view;
    }

    [Fact]
    public void AChestOpenedWithAKeyAddsItsGift()
    {
        TestGame.NewGame();
        LotteryView view = OpenLottery(1);
        // The close button stays hidden while keys remain.
        Assert.False(view.btn_close.gameObject.activeSelf);

        // One key, chest 4. In a new game coins go from 3500 to 3600, and box_gifts[0] is marked
        // open although a different chest was clicked.
        Click(view.obj_box[4]);
        Assert.Equal(3600, (int)Config.coinNum);
        Assert.Equal(0, (int)Config.boxKeyNum);
        Assert.True(view.box_gifts[0].IsOpen);
        // Gives the opening time to finish before the chest shows its "Open" child and tag "1".
        GameHost.Wait(4f);
        Assert.True(view.obj_box[4].transform.Find("Open").gameObject.activeSelf);
        Assert.Equal("1", view.obj_box[4].tag);
        // No keys left: the chests lock, the key button offers three more and closing is allowed.
        Assert.True(view.btn_close.gameObject.activeSelf);
        Assert.Equal("+3", view.key_num_txt.text);
        Assert.False(view.obj_box[0].GetComponent<Button>().interactable);
        NoErrors();
    }

    [Fact]
    public void ASurpriseGiftShowsItsPanelUntilClosed()
    {
        TestGame.NewGame();
        LotteryView view = OpenLottery(2);
        // The first gift drawn is box_gifts[0], as the previous test shows, so the first chest
        // clicked reveals the surprise.
        view.box_gifts[0].Is_surprise = true;

        Click(view.obj_box[0]);
        Assert.Equal(3600, (int)Config.coinNum);
        GameHost.Wait(2f);
        SuprisePanle surprise = Object.FindObjectOfType<SuprisePanle>();
        Assert.Equal("100", surprise.prop_num_txt.text);
        // While the surprise shows, the other chests wait.
        Click(view.obj_box[1]);
        // Still one of the two keys, so the click was ignored.
        Assert.Equal(1, (int)Config.boxKeyNum);

        Click(surprise.btn_close.gameObject);
        GameHost.Wait(2f);
        // Unity's overloaded == reports a destroyed object as null.
        Assert.True(surprise == null);
        Click(view.obj_box[1]);
        Assert.Equal(0, (int)Config.boxKeyNum);
        NoErrors();
    }

    [Fact]
    public void KeysAreBoughtThreeFor25Diamonds()
    {
        TestGame.NewGame();
        // 30 diamonds; three keys cost 25, leaving 5.
        Config.AddDiamond(30);
        LotteryView view = OpenLottery(0);

        Click(view.btnKey);
        Assert.Equal(5, Config.GetDiamonds());
        Assert.Equal(3, (int)Config.boxKeyNum);
        // The key text shows the count while keys remain, and "+3" when none are left.
        Assert.Equal("3", view.key_num_txt.text);
        // Keys are sold only when none are left.
        Click(view.btnKey);
        Assert.Equal(5, Config.GetDiamonds());
        Assert.Equal(3, (int)Config.boxKeyNum);
        NoErrors();
    }

    [Fact]
    public void ChestsRefuseWithoutKeysOrDiamondsAndRenewWhenAllAreOpen()
    {
        TestGame.NewGame();
        LotteryView view = OpenLottery(0);
        // With no keys, a chest click opens nothing.
        Click(view.obj_box[0]);
        Assert.False(view.box_gifts[0].IsOpen);
        // With no keys and fewer than 25 diamonds, the key button shows the diamondUnable toast
        // and adds no keys.
        Click(view.btnKey);
        Assert.Equal(TestGame.Say("diamondUnable"), TestGame.Toast());
        Assert.Equal(0, (int)Config.boxKeyNum);
        // Closes this view so that OpenLottery below builds a fresh one.
        Assert.True(GameHost.Click("Canvas_window/LotteryView(Clone)/btn_close"));

        view = OpenLottery(9);
        List<Gift> first = view.box_gifts;
        foreach (GameObject box in view.obj_box)
            Click(box);
        // 3500 + 9 × 100 = 4400.
        Assert.Equal(4400, (int)Config.coinNum);
        GameHost.Wait(5f);
        // All nine open: a new set of nine closed chests.
        Assert.NotSame(first, view.box_gifts);
        // openboxNum, the count of opened chests, is back to 0.
        Assert.Equal(0, view.openboxNum);
        Assert.All(view.box_gifts, g => Assert.False(g.IsOpen));
        Assert.All(view.obj_box, b => Assert.Equal("0", b.tag));
        NoErrors();
    }

    [Fact]
    public void AStarTierIsClaimedOnceItsStarsAreReached()
    {
        TestGame.NewGame();
        // A single stage saved at lv 3 does not reach the first tier. With the second stage below,
        // the button enables.
        Config.Save(new StageInfo { number = 1, score = 100, lv = 3 });
        Assert.True(GameHost.Click("Canvas/Button_starReward"));
        // Read again after each opening, because every click instantiates a new panel.
        starRewardPanel panel = starRewardPanel.Instance;
        Assert.False(panel.getRewardBtn.interactable);
        Assert.True(GameHost.Click("Canvas_window/starRewardPanel(Clone)/Button_close"));

        Config.Save(new StageInfo { number = 2, score = 100, lv = 3 });
        Assert.True(GameHost.Click("Canvas/Button_starReward"));
        panel = starRewardPanel.Instance;
        Assert.True(panel.getRewardBtn.interactable);
        Click(panel.getRewardBtn.gameObject);
        // Tier 1 (5 stars): two undos.
        Assert.Equal(12, (int)Config.rebackCount);
        Assert.False(panel.getRewardBtn.interactable);
        // The click is still delivered to the disabled button but grants nothing.
        Click(panel.getRewardBtn.gameObject);
        Assert.Equal(12, (int)Config.rebackCount);

        // The claim is remembered: the next tier (15 stars) is not reached yet.
        TestGame.Restart();
        // After the restart, currentStarReward has advanced to id "2", so the claim was saved.
        Assert.Equal("2", Config.currentStarReward.id);
        Assert.True(GameHost.Click("Canvas/Button_starReward"));
        Assert.False(starRewardPanel.Instance.getRewardBtn.interactable);
        NoErrors();
    }

    [Fact]
    public void AGiftPackIsBoughtWithDiamonds()
    {
        TestGame.NewGame();
        // 100 diamonds; row0 costs 60, leaving 40.
        Config.AddDiamond(100);
        Assert.True(GameHost.Click("Canvas/Button_activity"));
        Assert.True(GameHost.Click("Canvas_window/rewardPanel(Clone)/tabs/tab3"));
        string rows = "Canvas_window/rewardPanel(Clone)/giftShopPanle/scrollPanel/content/";
        Assert.Equal("60", GameHost.Find(rows + "row0/Button_expense/money_count").GetComponent<Text>().text);

        // The row button only opens the confirm panel; BtnGotReward charges and pays.
        Assert.True(GameHost.Click(rows + "row0/Button_expense"));
        ActivityGotRewardPanle pack = Object.FindObjectOfType<ActivityGotRewardPanle>();
        Click(pack.transform.Find("BtnGotReward").gameObject);
        Assert.Equal(TestGame.Say("buySuccess"), TestGame.Toast());
        Assert.Equal(40, Config.GetDiamonds());
        // Undos go from 10 to 14.
        Assert.Equal(14, (int)Config.rebackCount);
        Assert.Equal(3, (int)Config.timeCount);
        Assert.True(pack == null);

        // Too few diamonds for the next pack (180): nothing is charged or added.
        Assert.True(GameHost.Click(rows + "row1/Button_expense"));
        pack = Object.FindObjectOfType<ActivityGotRewardPanle>();
        Click(pack.transform.Find("BtnGotReward").gameObject);
        Assert.Equal(TestGame.Say("diamondNotEnough"), TestGame.Toast());
        Assert.Equal(40, Config.GetDiamonds());
        Assert.Equal(2, (int)Config.hammerCount);
        NoErrors();
    }

    [Fact]
    public void EveryGiftCodeIsRefused()
    {
        TestGame.NewGame();
        Assert.True(GameHost.Click("Canvas/Button_activity"));
        Assert.True(GameHost.Click("Canvas_window/rewardPanel(Clone)/tabs/tab2"));
        string page = "Canvas_window/rewardPanel(Clone)/exchangePanle/";

        // A well-formed code (sixteen letters and digits) passes the format check and gets the
        // keyCodeError toast.
        Assert.True(GameHost.Type(page + "InputField", "ABCD1234EFGH5678"));
        Assert.True(GameHost.Click(page + "getPackageButton"));
        Assert.Equal(TestGame.Say("keyCodeError"), TestGame.Toast());
        // Sixteen characters, but not all letters and digits.
        Assert.True(GameHost.Type(page + "InputField", "A-CD1234EFGH5678"));
        Assert.True(GameHost.Click(page + "getPackageButton"));
        Assert.Equal(TestGame.Say("keyCodeUnFormat"), TestGame.Toast());
        // No reward panel was shown for either code.
        Assert.False(GameHost.Find(page + "rewardGotPanel").activeSelf);
        NoErrors();
    }

    [Fact]
    public void TheBargainShopSellsEachPropThreeTimesAtRisingPrices()
    {
        TestGame.NewGame();
        // Prices 3, then 10, then 20: 25 − 3 − 10 = 12 left after two buys.
        Config.AddDiamond(25);
        Assert.True(GameHost.Click("Canvas/Button_restriction"));
        string item = "Canvas_window/RestrictionPanle(Clone)/item0/";
        Assert.Equal("3", GameHost.Find(item + "bargainPrice/Image/Price").GetComponent<Text>().text);

        Assert.True(GameHost.Click(item + "Button"));
        Assert.True(GameHost.Click(item + "Button"));
        Assert.Equal(12, Config.GetDiamonds());
        Assert.Equal(7, (int)Config.spaceTimeCount);
        Assert.Equal("20", GameHost.Find(item + "bargainPrice/Image/Price").GetComponent<Text>().text);
        Assert.True(GameHost.Click(item + "Button"));
        // 12 is less than the price of 20, so the buy is refused and nothing is charged.
        Assert.Equal(TestGame.Say("diamondNotEnough"), TestGame.Toast());
        Assert.Equal(12, Config.GetDiamonds());

        // 12 + 8 = 20 pays the third price exactly, leaving 0.
        Config.AddDiamond(8);
        Assert.True(GameHost.Click(item + "Button"));
        Assert.Equal(0, Config.GetDiamonds());
        Assert.Equal(8, (int)Config.spaceTimeCount);
        // After the third purchase, the buy button hides and the alert reads ThankYou.
        Assert.False(GameHost.Find(item + "Button").activeSelf);
        Assert.Equal(TestGame.Say("ThankYou"), GameHost.Find(item + "alert").GetComponent<Text>().text);
        NoErrors();
    }
}
