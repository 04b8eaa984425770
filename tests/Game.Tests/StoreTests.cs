/*
 * Each test begins with a fresh save from TestGame.NewGame and drives the level-select UI by
 * clicking hierarchy paths through GameHost. It then checks the outcome in two places: the
 * PlayerConfig singleton's counters and the texts of labels and toasts. Clock-based cases backdate
 * the times saved with Util.GetNormalTime, then either restart the game or let the engine run on.
 * Every test ends by asserting that EngineHost.errors stayed empty.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The store, the currencies and stamina, each job from the button the player uses in the
/// level-select scene.
/// </summary>
public class StoreTests
{
    /// <summary>
    /// Path prefixes: the head bar, plus the instantiated store and buy-confirm windows, whose
    /// names carry the "(Clone)" suffix.
    /// </summary>
    private const string Head = "Canvas/Head Panel/";
    private const string Store = "Canvas_window/storePanel(Clone)/";
    private const string Confirm = "Canvas_window/buyConfirmPanel(Clone)/";

    private static PlayerConfig Player
    {
        get { return PlayerConfig.GetInstance(); }
    }

    /// <summary>
    /// Reads the UI Text component of the object GameHost finds at the given path.
    /// </summary>
    private static string Text(string path)
    {
        return GameHost.Find(path).GetComponent<Text>().text;
    }

    /// <summary>The game closes (its objects are destroyed); the save stays for the next start.</summary>
    private static void CloseGame()
    {
        // Quit runs the game's closing path, which the stamina test relies on to save the close
        // time and the seconds left; Reset then clears the host for the next boot.
        EngineHost.Quit();
        EngineHost.Reset();
    }

    [Fact]
    public void StoreSellsPropsForDiamondsByTheQuantityChosen()
    {
        TestGame.NewGame();
        Player.AddDiamond(100);
        Assert.True(GameHost.Click(Head + "storeButton"));
        // item2 is the chance prop, priced at 20 diamonds each.
        Assert.Equal("消除机会", Text(Store + "ContentProp/scroll/ContentProp/item2/PropName"));
        Assert.Equal("20", Text(Store + "ContentProp/scroll/ContentProp/item2/expenseBtn/moneyCount"));

        GameHost.Click(Store + "ContentProp/scroll/ContentProp/item2/expenseBtn");
        // The confirm window opens with a quantity of 1.
        Assert.Equal("1", Text(Confirm + "propNum"));
        GameHost.Click(Confirm + "addNumBtn");
        Assert.Equal("2", Text(Confirm + "propNum"));
        // The price follows the quantity: 2 × 20 = 40.
        Assert.Equal("40", Text(Confirm + "moneyCount"));
        GameHost.Click(Confirm + "BtnOK");
        // Gives the purchase and its toast a moment to finish.
        GameHost.Wait(0.1f);

        // 100 − 40 = 60 diamonds left, and the stock of 2 a new game starts with grows by 2, to 4.
        Assert.Equal(60, (int)Player.diamondNum);
        Assert.Equal(4, (int)Player.chanceCount);
        Assert.Equal(TestGame.Say("buySuccess"), TestGame.Toast());
        // A successful buy also closes the confirm window.
        Assert.Null(EngineHost.Find(Confirm));

        // The diamond tab shows the packs instead of the props.
        GameHost.Click(Store + "tabDiamond");
        Assert.False(GameHost.Find(Store + "ContentProp").activeSelf);
        Assert.Equal("X60送5", Text(Store + "ContentDiamond/scroll/content/pack0/buySize"));
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void StoreRefusesWithTooFewDiamondsOrAFullStock()
    {
        TestGame.NewGame();
        Player.AddDiamond(30);
        GameHost.Click(Head + "storeButton");

        // 2 x 20 diamonds with 30: nothing is taken.
        GameHost.Click(Store + "ContentProp/scroll/ContentProp/item2/expenseBtn");
        // The quantity does not go below 1.
        GameHost.Click(Confirm + "cutNumBtn");
        Assert.Equal("1", Text(Confirm + "propNum"));
        GameHost.Click(Confirm + "addNumBtn");
        GameHost.Click(Confirm + "BtnOK");
        // Two at 20 each cost 40, more than the 30 held, so the buy is refused and both counts
        // stay unchanged.
        Assert.Equal(TestGame.Say("diamondUnable"), TestGame.Toast());
        Assert.Equal(30, (int)Player.diamondNum);
        Assert.Equal(2, (int)Player.chanceCount);

        // A stock of 99 takes no more, and the diamonds stay.
        Player.saveChance(99);
        GameHost.Click(Store + "ContentProp/scroll/ContentProp/item2/expenseBtn");
        // The full-stock check runs on this button too, before any diamonds are taken.
        GameHost.Click(Confirm + "submitBuyPropBtn");
        Assert.Equal("您的'消除机会'已满99个，无法购买!", TestGame.Toast());
        Assert.Equal(30, (int)Player.diamondNum);
        Assert.Equal(99, (int)Player.chanceCount);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void DiamondPacksAndRechargeGiftsAreAddedOnlyWhenPaid()
    {
        TestGame.NewGame();
        GameHost.Click(Head + "Button_diamond");
        GameHost.Click("Canvas_window/diamondPanel(Clone)/scroll/content/pack0/Button_expense");
        // A payment that is not reported as paid adds nothing.
        Assert.Equal(TestGame.Say("buyFail"), TestGame.Toast());
        Assert.Equal(0, (int)Player.diamondNum);

        CmBillingAndroid.Instance.SetNextPaidForTest();
        GameHost.Click("Canvas_window/diamondPanel(Clone)/scroll/content/pack0/Button_expense");
        // Once SetNextPaidForTest is called, the same click adds pack0's 65 diamonds to the 0
        // held.
        Assert.Equal(65, (int)Player.diamondNum);

        GameHost.Click(Head + "button_recharge");
        GameHost.Click("Canvas_window/rechargePanel(Clone)/item0/Button_expenseReward");
        // The recharge gift, too, is added only after a paid result: the first click changes
        // nothing.
        Assert.Equal(65, (int)Player.diamondNum);
        CmBillingAndroid.Instance.SetNextPaidForTest();
        GameHost.Click("Canvas_window/rechargePanel(Clone)/item0/Button_expenseReward");
        // The paid gift brings 60 diamonds (65 → 125) and 5 undo props on top of the 10 a new game
        // starts with (10 → 15).
        Assert.Equal(125, (int)Player.diamondNum);
        Assert.Equal(15, (int)Player.rebackCount);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void CoinsAreBoughtForDiamonds()
    {
        TestGame.NewGame();
        Player.AddDiamond(20);
        GameHost.Click(Head + "Button_coins");
        string pack = "Canvas_window/CoinsBuyPanel(Clone)/item0/";
        // The buySize label has a one-character prefix before its number, so it is cut off before
        // parsing.
        int coins = int.Parse(Text(pack + "buySize").Substring(1));
        int price = int.Parse(Text(pack + "coinsBuyBtn/moneyCount"));
        GameHost.Click(pack + "coinsBuyBtn");
        // A new game starts with 3500 coins, and the pack's size and price are read from its own
        // labels.
        Assert.Equal(3500 + coins, (int)Player.coinNum);
        Assert.Equal(20 - price, (int)Player.diamondNum);

        GameHost.Click("Canvas_window/CoinsBuyPanel(Clone)/Button_closePhysical");
        GameHost.Wait(0.3f);
        Assert.Null(EngineHost.Find("Canvas_window/CoinsBuyPanel(Clone)"));
        // Closing the panel also hides the shared window mask.
        Assert.False(GameHost.Find("Canvas_window/mask").activeSelf);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void CoinsAreRefusedWithTooFewDiamondsOrAFullPurse()
    {
        TestGame.NewGame();
        GameHost.Click(Head + "Button_coins");
        GameHost.Click("Canvas_window/CoinsBuyPanel(Clone)/item0/coinsBuyBtn");
        // With 0 diamonds, the diamond packs open instead and the coins stay at 3500.
        Assert.NotNull(EngineHost.Find("Canvas_window/diamondPanel(Clone)"));
        Assert.Equal(3500, (int)Player.coinNum);

        Player.AddDiamond(20);
        // 999999 is the purse limit: at it the buy is refused and the 20 diamonds stay.
        Player.saveCoins(999999);
        GameHost.Click("Canvas_window/CoinsBuyPanel(Clone)/item0/coinsBuyBtn");
        Assert.Equal("您的'金币'已满999999个，无法购买!", TestGame.Toast());
        Assert.Equal(20, (int)Player.diamondNum);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void StaminaIsBoughtForDiamondsAndKeptAboveTwenty()
    {
        TestGame.NewGame();
        Player.AddDiamond(20);
        GameHost.Click(Head + "Button_physical");
        string pack = "Canvas_window/PhysicalBuyPanel(Clone)/item0/";
        int stamina = int.Parse(Text(pack + "buySize").Substring(1));
        int price = int.Parse(Text(pack + "expenseBtn/moneyCount"));
        GameHost.Click(pack + "expenseBtn");
        // Stamina starts at 20 and may go above that when bought.
        Assert.Equal(20 + stamina, (int)Player.physicalNum);
        Assert.Equal(20 - price, (int)Player.diamondNum);
        // Above 20, the head label shows the surplus as "+N" instead of a countdown.
        Assert.Equal("+" + stamina, Text(Head + "Button_physical/energyTime"));

        // Too few diamonds now: the diamond packs open instead.
        GameHost.Click(pack + "expenseBtn");
        Assert.NotNull(EngineHost.Find("Canvas_window/diamondPanel(Clone)"));
        Assert.Equal(20 + stamina, (int)Player.physicalNum);

        GameHost.Click("Canvas_window/PhysicalBuyPanel(Clone)/Button_closePhysical");
        GameHost.Wait(0.3f);
        Assert.Null(EngineHost.Find("Canvas_window/PhysicalBuyPanel(Clone)"));

        TestGame.Restart();
        GameHost.Wait(0.5f);
        // A restart does not pull stamina back down to 20.
        Assert.Equal(20 + stamina, (int)Player.physicalNum);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void StaminaComesBackEveryHalfHourAlsoWhileTheGameIsClosed()
    {
        TestGame.NewGame();
        CloseGame();
        // Five stamina spent, and the game closed 3700 s ago.
        Player.SavePhysical(15);
        // Saved times count in seconds: 3700 s at one point per 1800 s gives back 2 (15 → 17) with
        // 100 s carried over.
        Player.SaveTime((Util.GetNormalTime() - 3700).ToString());
        TestGame.Restart();
        Assert.Equal(17, (int)Player.physicalNum);
        // 1800 − 100 = 1700 s to the next point; the lower bound allows for time spent while
        // restarting.
        Assert.InRange(Player.getLeftSecond(), 1690f, 1700f);
        // About 1700 s shows as 28:xx, or 27:xx once it passes under 1680.
        Assert.Matches("^2[78]:[0-5][0-9]$", Text(Head + "Button_physical/energyTime"));

        EngineHost.Run(1710, 10f);
        // After the engine runs past the remaining countdown, one more point is back: 18.
        Assert.Equal(18, (int)Player.physicalNum);

        // Closing saves the time and the seconds left; half an hour later one more is back.
        float left = Player.getLeftSecond();
        CloseGame();
        // The saved seconds left are the live countdown truncated to a whole number.
        Assert.Equal((int)left, Player.getLastLeftSecond());
        // milliseconds holds the close time, in the same unit as GetNormalTime.
        Assert.InRange(long.Parse(Player.milliseconds), Util.GetNormalTime() - 1, Util.GetNormalTime());
        // Backdating the close by a full 1800 s regains one point on the next start: 19.
        Player.SaveTime((Util.GetNormalTime() - 1800).ToString());
        TestGame.Restart();
        Assert.Equal(19, (int)Player.physicalNum);

        EngineHost.Run(1800, 10f);
        Assert.Equal(20, (int)Player.physicalNum);
        EngineHost.Run(3600, 10f);
        // At 20 the regeneration stops, and the label switches to the full-energy text.
        Assert.Equal(20, (int)Player.physicalNum);
        Assert.Equal(TestGame.Say("fullEnergy"), Text(Head + "Button_physical/energyTime"));
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void StaminaSpentInALevelIsNotRefilledBackInTheMenu()
    {
        TestGame.NewGame();
        LevelTests.Open(5);
        LevelTests.Begin();
        Application.LoadLevel("GK1");
        GameHost.Wait(1f);
        // Starting level 5 costs one point (20 → 19), and loading the level scene does not refill
        // it.
        Assert.Equal(19, (int)Player.physicalNum);
        // The countdown to regaining that point starts fresh at 1800 s.
        Assert.InRange(Player.getLeftSecond(), 1790f, 1800f);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void UnlimitedStaminaPassShowsTheTimeLeftAndEndsAfterAnHour()
    {
        TestGame.NewGame();
        Player.AddDiamond(50);
        GameHost.Click(Head + "storeButton");
        // item8 is the unlimited-stamina pass, bought here with the 50 diamonds.
        GameHost.Click(Store + "ContentProp/scroll/ContentProp/item8/expenseBtn");
        GameHost.Click(Confirm + "BtnOK");
        // no_limit_energy holds the purchase time, so anything above 0 means an active pass.
        Assert.True(Player.no_limit_energy > 0);
        Assert.Equal(TestGame.Say("kNoLimitEnergy"), Text(Head + "Button_physical/energyTime"));

        // Bought ten minutes ago: the toast says how long is left instead of opening the panel.
        Player.no_limit_energy = Util.GetNormalTime() - 600;
        Player.SaveNo_limit_Prop();
        GameHost.Click(Head + "Button_physical");
        Match left = Regex.Match(TestGame.Toast(), "^无限体力还剩(\\d+)分(\\d+)秒$");
        Assert.True(left.Success, TestGame.Toast());
        // Bought 600 s ago, the hour-long pass has 3600 − 600 = 3000 s left; the toast's minutes ×
        // 60 + seconds may be one or two seconds short.
        Assert.InRange(int.Parse(left.Groups[1].Value) * 60 + int.Parse(left.Groups[2].Value), 2998, 3000);
        Assert.Null(EngineHost.Find("Canvas_window/PhysicalBuyPanel(Clone)"));

        // Over an hour old: the pass ends and stamina is bought again.
        Player.no_limit_energy = Util.GetNormalTime() - 3601;
        Player.SaveNo_limit_Prop();
        GameHost.Wait(1f);
        // Within a second of running, the expired pass is reset to 0.
        Assert.Equal(0, (long)Player.no_limit_energy);
        GameHost.Click(Head + "Button_physical");
        Assert.NotNull(EngineHost.Find("Canvas_window/PhysicalBuyPanel(Clone)"));
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void PropHelpListsTheSpecialProps()
    {
        TestGame.NewGame();
        GameHost.Click(Head + "Button_propHelp");
        // item6 of the help list is the bomb entry.
        Assert.Equal("炸弹", Text("Canvas_window/propHelpPanel(Clone)/content/item6/itemTitle"));
        Assert.Equal("游戏中炸毁4个小动物或障碍物。", Text("Canvas_window/propHelpPanel(Clone)/content/item6/itemDes"));
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void LevelPropsAreBoughtWithCoinsBeforeTheLevelAndRefundedWhenUnselected()
    {
        TestGame.NewGame();
        LevelTests.Open(5);
        string info = "Canvas/FieldScene/GkInfoPanle/";
        Assert.Equal("回退", Text(info + "propItem0/propName"));
        Assert.Equal("100", Text(info + "propItem0/coinPanel/propPrice"));

        GameHost.Click(info + "propItem0");
        GameHost.Click(info + "propItem1");
        GameHost.Wait(0.1f);
        // item0 costs 100 coins and item1 costs 300: 3500 − 400 = 3100. Each selection also adds
        // one of its prop, so undo goes 10 → 11 and item1's count goes 5 → 6.
        Assert.Equal(3500 - 100 - 300, (int)Player.coinNum);
        Assert.Equal(11, (int)Player.rebackCount);
        Assert.Equal(6, (int)Player.spaceTimeCount);
        // The purchase total shown is 100 + 300 = 400.
        Assert.Equal("400", Text(info + "propPurpse/CoinsCount"));

        GameHost.Click(info + "propItem0");
        GameHost.Wait(0.1f);
        // Unselecting item0 refunds its 100 coins and takes back its prop.
        Assert.Equal(3500 - 300, (int)Player.coinNum);
        Assert.Equal(10, (int)Player.rebackCount);
        Assert.Equal("300", Text(info + "propPurpse/CoinsCount"));
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void TooFewCoinsBeforeALevelOffersCoinsForDiamonds()
    {
        TestGame.NewGame();
        Player.saveCoins(150);
        Player.AddDiamond(15);
        LevelTests.Open(5);
        GameHost.Click("Canvas/FieldScene/GkInfoPanle/propItem1");
        GameHost.Wait(0.1f);
        // 150 coins are short of item1's price of 300, so nothing is taken.
        Assert.Equal(150, (int)Player.coinNum);
        // The selection flag stays all zeros, so no prop is selected.
        Assert.Equal("000", propPurpseInGoal.Instance.curSelectFlag);
        Assert.Equal(TestGame.Say("buyCoinTips"), Text("Canvas_window/secConfirmPanel(Clone)/descriptionText"));

        GameHost.Click("Canvas_window/secConfirmPanel(Clone)/BtnOK");
        GameHost.Click("Canvas_window/CoinsBuyPanel(Clone)/item0/coinsBuyBtn");
        GameHost.Click("Canvas_window/CoinsBuyPanel(Clone)/Button_closePhysical");
        GameHost.Wait(0.3f);
        Assert.Null(EngineHost.Find("Canvas_window/secConfirmPanel(Clone)"));
        GameHost.Click("Canvas/FieldScene/GkInfoPanle/propItem1");
        GameHost.Wait(0.1f);
        // The coin pack brought the purse to exactly 300, which item1 then uses up.
        Assert.Equal(0, (int)Player.coinNum);
        Assert.Equal(6, (int)Player.spaceTimeCount);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void UnlimitedUndoPassCountsDownInALevelAndEndsAfterAnHour()
    {
        TestGame.NewGame();
        Player.no_limit_reback = Util.GetNormalTime() - 600;
        Player.SaveNo_limit_Prop();
        Player.saveRebackCount(0);
        FieldScene scene = LevelTests.Open(5);
        LevelTests.Begin();
        // A pass bought 600 s ago shows 3600 − 600 = 3000 s as 50:00, or 49:59 and 49:58 once a
        // second or two pass.
        Assert.Matches("^(50:00|49:5[89])$", Text("Canvas/FieldScene/infinite_mask_panle/TimeLeve"));

        // With none left, the pass still undoes, for free.
        LevelTests.Place(0, 1, 1);
        GameHost.Click("Canvas/FieldScene/PropPanle/prop0");
        // The buy-undo panel stays closed even with 0 undo props.
        Assert.False(scene.BuyGoBackCountPanle.activeSelf);
        Assert.Equal(3, Field.ins.gridManager.dataSize);
        // The undo used is not taken from the stock.
        Assert.Equal(0, (int)Player.rebackCount);

        Player.no_limit_reback = Util.GetNormalTime() - 3601;
        Player.SaveNo_limit_Prop();
        GameHost.Wait(1.5f);
        Assert.Equal(0, (long)Player.no_limit_reback);
        // Once the pass expires, it is reset to 0 and its timer widget is hidden.
        Assert.False(EngineHost.Find("Canvas/FieldScene/infinite_mask_panle").activeSelf);

        // A pass bought after the widget hid shows it again.
        Assert.True(PropManager.Ins.addProp(PropManager.PropType.NoLimitGoBack, 1));
        // A real one-second sleep moves GetNormalTime on, so the timer reads 59:59 or 59:58 rather
        // than 60:00.
        System.Threading.Thread.Sleep(1000);
        GameHost.Wait(1.5f);
        Assert.Matches("^59:5[89]$", Text("Canvas/FieldScene/infinite_mask_panle/TimeLeve"));
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void PropDemoPagePausesTheLevelAndPlaysTheChosenProp()
    {
        TestGame.NewGame();
        LevelTests.Open(5);
        GameHost.Click("Canvas/FieldScene/GkInfoPanle/propIntroduceBtn");
        string page = "Canvas_window/propIntroPanel(Clone)/";
        // Opening the demo page pauses the running level.
        Assert.True(Field.ins.isPause);
        Assert.Equal("时间逆流", Text(page + "item1/item0Title"));

        GameHost.Click(page + "item1/animaArea/animaBtn");
        GameHost.Wait(0.1f);
        // Playing item1 puts an instance of the "time" prefab under anima.
        Assert.Equal("time(Clone)", EngineHost.Find(page + "item1/animaArea/anima").transform.GetChild(0).name);

        GameHost.Click(page + "Button_close");
        // Closing the page resumes the level.
        Assert.False(Field.ins.isPause);
        Assert.Empty(EngineHost.errors);
    }
}
