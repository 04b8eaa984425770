/*
 * Exercises the limited game types and the props through the same clicks a player makes. Each test
 * starts from a fresh save, sometimes changes the prop stock or diamonds in PlayerConfig first,
 * then opens a stage by its list index with LevelTests.Open and starts it with LevelTests.Begin.
 * The helpers read the board through Field.ins.gridManager: PlaceAt selects a drawer piece by its
 * inventory position, PlaceApart uses Touches to find a placement that triggers no clear, and Tap
 * checks that a tapped block survives while a prop's effect plays. Sent only looks at server
 * requests recorded after a count taken before the action.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The game types that limit a level (time, move, clean, endless), the props used in a level, and
/// buying in a level. Levels 22-25 are the time, move, endless and clean levels without a guide.
/// </summary>
public class PropTests
{
    /// <summary>
    /// Path prefix of the prop bar; the slot index is appended, so Bar + "0" is the first prop's
    /// button and Bar + "0/propGameClickBtn" opens that slot's buy panel.
    /// </summary>
    private const string Bar = "Canvas/FieldScene/PropPanle/prop";

    private static PlayerConfig Config
    {
        get { return PlayerConfig.GetInstance(); }
    }

    private static Grid At(int row, int col)
    {
        // The as cast gives null both for an empty cell and for an object there that is not a
        // Grid.
        return Field.ins.gridManager.GetObject(row, col) as Grid;
    }

    /// <summary>Picks the drawer piece shown in the slot and places it on the cell.</summary>
    private static void PlaceAt(int slot, int row, int col)
    {
        // Unlike LevelTests.Place, this matches the piece by data.inventoryPos and not by the
        // slot's object path. If no shown piece has that position, nothing is selected, but the
        // cell is still clicked and the 4 s wait still runs.
        foreach (Grid piece in Field.ins.gridManager.inventoryData)
            if (piece != null && piece.data.isShow && piece.data.inventoryPos == slot)
                Assert.True(EngineHost.Click(piece.gameObject));
        Assert.True(EngineHost.Click(LevelTests.Cell(row, col)));
        GameHost.Wait(4f);
    }

    /// <summary>Places a drawer piece on an empty cell where it clears nothing.</summary>
    private static void PlaceApart()
    {
        foreach (Grid piece in Field.ins.gridManager.inventoryData)
        {
            if (piece == null || !piece.data.isShow)
                continue;
            // Only a piece's top colour, the first entry of colorIdxList, is compared with each
            // neighbour's top colour.
            int top = piece.data.colorIdxList[0];
            // Scans rows, then columns, and takes the first empty cell with no matching neighbour.
            // For example, a piece with top colour 2 skips an empty (1,1) when the block at (0,1)
            // also has top colour 2.
            for (int row = 0; row < Field.ins.gridManager.GetRows(); row++)
                for (int col = 0; col < Field.ins.gridManager.GetCols(); col++)
                    if (At(row, col) == null && !Touches(row + 1, col, top) && !Touches(row - 1, col, top)
                        && !Touches(row, col + 1, top) && !Touches(row, col - 1, top))
                    {
                        PlaceAt(piece.data.inventoryPos, row, col);
                        return;
                    }
        }
        // Reached only when no shown piece has a cell that fits, for example on a nearly full
        // board.
        Assert.Fail("no cell apart");
    }

    private static bool Touches(int row, int col, int color)
    {
        Grid grid = At(row, col);
        // The Count check stops index 0 from being read on a block whose colour list is empty.
        return grid != null && grid.data.colorIdxList.Count > 0 && grid.data.colorIdxList[0] == color;
    }

    /// <summary>
    /// Taps the board block at the cell (a prop waiting for a cell takes it); the block stays while
    /// the prop's effect plays.
    /// </summary>
    private static void Tap(int row, int col)
    {
        // A cell without a block makes block.gameObject throw, which fails the test.
        Grid block = At(row, col);
        Assert.True(EngineHost.Click(block.gameObject));
        GameHost.Wait(0.5f);
        // After 0.5 s the same block object must still be at the cell, so removal waits for the
        // effect; the later 1 s lets the effect finish.
        Assert.Same(block, At(row, col));
        GameHost.Wait(1f);
    }

    private static int IceCount()
    {
        int count = 0;
        for (int row = 0; row < Field.ins.gridManager.GetRows(); row++)
            for (int col = 0; col < Field.ins.gridManager.GetCols(); col++)
                if (At(row, col) != null && At(row, col).data.gridType == GridType.Ice)
                    count++;
        return count;
    }

    /// <summary>Whether the server has received, after the first requests, one holding both parts.</summary>
    private static bool Sent(int after, string part, string other)
    {
        TestGame.Replies();
        List<string> all = TestGame.Server.Requests();
        // Only requests after the first `after` are searched. With 5 recorded before the action
        // and 8 now, indices 5 to 7 are checked.
        return all.GetRange(after, all.Count - after).Exists(r => r.Contains(part) && r.Contains(other));
    }

    [Fact]
    public void ATimedLevelRunsOutAndTheTimePropGivesMoreTime()
    {
        TestGame.NewGame();
        FieldScene scene = LevelTests.Open(21);
        LevelTests.Begin();
        // Counted after Begin, so level-start traffic never satisfies Sent below.
        int requests = TestGame.Server.Requests().Count;

        // The alarm opens the buy-time offer and the pause button the pause panel; the clock
        // stands still until they are closed.
        Assert.True(GameHost.Click("Canvas/FieldScene/functionIcon"));
        Assert.True(scene.BuyTimePanle.activeSelf);
        float left = Field.ins.Countdown;
        // While the buy-time panel is open, 5 s pass and the countdown must not change.
        GameHost.Wait(5f);
        Assert.Equal(left, Field.ins.Countdown);
        Assert.True(GameHost.Click("Canvas/FieldScene/BuyTimePanle/cancleBtn"));
        Assert.False(scene.BuyTimePanle.activeSelf);
        Assert.True(GameHost.Click("Canvas/FieldScene/TopPanle/pauseBtn"));
        left = Field.ins.Countdown;
        GameHost.Wait(5f);
        Assert.Equal(left, Field.ins.Countdown);
        Assert.True(GameHost.Click("Canvas/FieldScene/pausePanel/continueBtn"));
        Assert.False(scene.pausePanel.gameObject.activeSelf);

        // Out of time below the first star, a Time prop from the stock is offered: 11 s more.
        GameHost.Wait(61f);
        Assert.Equal("0", scene.Top_left_time_Txt.text);
        Assert.True(scene.usePropConfirmPanel.activeSelf);
        Assert.True(GameHost.Click("Canvas/FieldScene/usePropConfirmPanel/submitBtn"));
        // A range rather than an exact value, because the clock may tick between the use of the
        // prop and this read.
        Assert.InRange(Field.ins.Countdown, 10f, 11f);
        Assert.Equal(1, (int)Config.timeCount);

        // Declining the next offer ends the level, lost, and the prop used is reported.
        GameHost.Wait(12f);
        Assert.True(GameHost.Click("Canvas/FieldScene/usePropConfirmPanel/cancleBtn"));
        GameHost.Wait(1f);
        Assert.True(scene.winPanle.activeSelf);
        Assert.False(scene.btnArray[1].activeSelf);
        // Both parts of the use report's path must appear in the same request.
        Assert.True(Sent(requests, "/Prop/Use/", "/prop_name/Time/prop_num/1/"));
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void AMoveLevelEndsWhenTheStepsRunOutUnlessMoreAreBought()
    {
        TestGame.NewGame();
        Config.cutStep(2);
        Config.AddDiamond(30);
        FieldScene scene = LevelTests.Open(22);
        LevelTests.Begin();
        // The label counts down once for each placement that clears nothing: 10, 9, … 1.
        for (int steps = 10; steps > 0; steps--)
        {
            Assert.Equal(steps.ToString(), scene.Top_left_time_Txt.text);
            PlaceApart();
        }

        // Out of steps with no Move prop: buying one for 20 diamonds gives 3 steps.
        Assert.True(scene.BuyStepPanle.activeSelf);
        Assert.True(GameHost.Click("Canvas/FieldScene/BuyStepPanle/buyBtn"));
        Assert.Equal("3", scene.Top_left_time_Txt.text);
        // On a fresh save, 30 diamonds added and 20 spent on the Move prop leaves 10.
        Assert.Equal(10, (int)Config.diamondNum);
        Assert.Equal(0, (int)Config.stepCount);
        // The three bought steps are spent the same way, and the buy panel returns without the
        // level ending.
        for (int steps = 3; steps > 0; steps--)
            PlaceApart();
        Assert.True(scene.BuyStepPanle.activeSelf);
        Assert.False(scene.winPanle.activeSelf);

        Assert.True(GameHost.Click("Canvas/FieldScene/BuyStepPanle/cancleBtn"));
        GameHost.Wait(1f);
        Assert.True(scene.winPanle.activeSelf);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void ACleanLevelCountsItsClearsAndTheCleanPropAddsOne()
    {
        TestGame.NewGame();
        FieldScene scene = LevelTests.Open(24);
        LevelTests.Begin();
        // The label holds the clears still needed. Placing slot 1 at (1,2) clears once (3 to 2),
        // the Clean prop adds one back (2 to 3), and two more clears bring it to 1, so the level
        // is not yet won.
        Assert.Equal("3", scene.Top_left_time_Txt.text);
        PlaceAt(1, 1, 2);
        Assert.Equal("2", scene.Top_left_time_Txt.text);
        Assert.True(GameHost.Click(Bar + "0"));
        Assert.Equal("3", scene.Top_left_time_Txt.text);
        Assert.Equal(1, (int)Config.chanceCount);
        PlaceAt(2, 2, 0);
        PlaceAt(0, 1, 0);
        Assert.Equal("1", scene.Top_left_time_Txt.text);
        Assert.False(scene.winPanle.activeSelf);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void AnEndlessLevelFillsWithIceUntilNoCellIsLeft()
    {
        TestGame.NewGame();
        FieldScene scene = LevelTests.Open(23);
        LevelTests.Begin();
        int ice = IceCount();
        PlaceApart();
        // The drawer holds 5 pieces after one placement on this level.
        Assert.Equal(5, Field.ins.gridManager.GetInventSize());
        GameHost.Wait(15f);
        Assert.True(IceCount() > ice);
        Assert.False(scene.winPanle.activeSelf);

        // Steps 240 s in 0.5 s ticks so the ice can take every cell. The level then ends in the
        // FieldOver stage.
        EngineHost.Run(240f, 0.5f);
        Assert.Equal("FieldOver", Field.ins.stageName);
        Assert.True(scene.winPanle.activeSelf);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void HammerAndBombClearTheCellTappedAfterSelection()
    {
        TestGame.NewGame();
        FieldScene scene = LevelTests.Open(23);
        LevelTests.Begin();

        // The hammer takes ice only; a block is refused and costs nothing.
        Assert.True(GameHost.Click(Bar + "0"));
        // Selecting a prop that needs a cell switches the field to FieldUseProp until a cell is
        // tapped.
        Assert.Equal("FieldUseProp", Field.ins.stageName);
        Tap(0, 3);
        // The block at (0,3) is not ice, so it stays and the hammer count is still 2.
        Assert.NotNull(At(0, 3));
        Assert.Equal(2, (int)Config.hammerCount);
        Assert.True(GameHost.Click(Bar + "0"));
        Tap(0, 1);
        Assert.Null(At(0, 1));
        Assert.Equal(1, (int)Config.hammerCount);
        Assert.Equal("FieldIdle", Field.ins.stageName);

        // The bomb clears the cell and its four neighbours.
        PlaceAt(0, 2, 1);
        Assert.True(GameHost.Click(Bar + "1"));
        Tap(2, 0);
        Assert.Null(At(2, 0));
        Assert.Null(At(2, 1));
        // (2,2) is two columns from (2,0) and not one of its four neighbours, so it survives the
        // bomb.
        Assert.NotNull(At(2, 2));
        Assert.Equal(1, (int)Config.bombCount);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void UndoTimeRefluxAndScoreUpInANormalLevel()
    {
        TestGame.NewGame();
        FieldScene scene = LevelTests.Open(5);
        LevelTests.Begin();
        PlaceAt(0, 1, 1);
        // Placing at (1,1) clears one block, taking dataSize from 3 to 2; the undo on slot 0
        // brings it back to 3.
        Assert.Equal(2, Field.ins.gridManager.dataSize);

        Assert.True(GameHost.Click(Bar + "0"));
        Assert.Equal(3, Field.ins.gridManager.dataSize);
        Assert.Equal(9, (int)Config.rebackCount);

        Assert.True(GameHost.Click(Bar + "1"));
        // Time reflux takes a cell: the tap removes the block at (1,2).
        Tap(1, 2);
        Assert.Null(At(1, 2));
        Assert.Equal(4, (int)Config.spaceTimeCount);

        Assert.True(GameHost.Click(Bar + "2"));
        Assert.Equal(4, (int)Config.scoreUpCount);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void APropWithNoneLeftOpensItsBuyInsteadOfBeingUsed()
    {
        TestGame.NewGame();
        // Empties the undo stock and lowers the score-up stock. The 10 diamonds match exactly one
        // undo.
        Config.saveRebackCount(0);
        Config.cutScoreUp(5);
        Config.AddDiamond(10);
        FieldScene scene = LevelTests.Open(5);
        LevelTests.Begin();
        PlaceAt(0, 1, 1);

        // Score-up: the slot's diamond buy opens; closing it leaves the prop unused.
        Assert.True(GameHost.Click(Bar + "2"));
        Assert.True(GameHost.Click("Canvas_window/secGameBuyPropPanel(Clone)/closeBtn"));
        GameHost.Wait(1f);
        Assert.Equal(0, Field.ins.GetProp(PropManager.PropType.ScoreUp).UseNum);

        // Undo: its buy panel opens; its buy button buys one for 10 diamonds and undoes.
        Assert.True(GameHost.Click(Bar + "0"));
        Assert.True(scene.BuyGoBackCountPanle.activeSelf);
        Assert.Equal(2, Field.ins.gridManager.dataSize);
        Assert.True(GameHost.Click("Canvas/FieldScene/BuyGoBackCountPanle/buyBtn"));
        Assert.Equal(3, Field.ins.gridManager.dataSize);
        // The bought undo is used at once, so the stock is back to 0 and the 10 diamonds are gone.
        Assert.Equal(0, (int)Config.rebackCount);
        Assert.Equal(0, (int)Config.diamondNum);
        Assert.False(scene.BuyGoBackCountPanle.activeSelf);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void BuyingAPropInALevelTakesDiamondsAndAPropWithNoneLeftOffersItsBuy()
    {
        TestGame.NewGame();
        Config.cutTime(2);
        FieldScene scene = LevelTests.Open(21);
        LevelTests.Begin();

        float left = Field.ins.Countdown;
        Assert.True(GameHost.Click(Bar + "0"));
        // With the time stock cut, tapping the prop adds no time and opens the buy-time panel
        // instead.
        Assert.True(Field.ins.Countdown <= left);
        Assert.True(scene.BuyTimePanle.activeSelf);
        Assert.True(GameHost.Click("Canvas/FieldScene/BuyTimePanle/cancleBtn"));

        // The buy panel pauses the level; with too few diamonds nothing is bought.
        Assert.True(GameHost.Click(Bar + "0/propGameClickBtn"));
        Assert.True(Field.ins.isPause);
        Assert.True(GameHost.Click("Canvas_window/secGameBuyPropPanel(Clone)/propBuyBtn"));
        // The toast must be the sheet's text for that key, read through TestGame.Say.
        Assert.Equal(TestGame.Say("diamondUnable"), TestGame.Toast());
        Assert.Equal(0, (int)Config.timeCount);
        Assert.False(Field.ins.isPause);
        GameHost.Wait(3f);

        Config.AddDiamond(50);
        int requests = TestGame.Server.Requests().Count;
        Assert.True(GameHost.Click(Bar + "0/propGameClickBtn"));
        Assert.True(GameHost.Click("Canvas_window/secGameBuyPropPanel(Clone)/propBuyBtn"));
        Assert.Equal(1, (int)Config.timeCount);
        // 50 diamonds less the price leaves 30. The bag update sends this as URL-encoded JSON,
        // %22diamond%22%3A30, which is "diamond":30.
        Assert.Equal(30, (int)Config.diamondNum);
        Assert.True(Sent(requests, "/Bag/Update/", "%22diamond%22%3A30"));
        left = Field.ins.Countdown;
        Assert.True(GameHost.Click(Bar + "0"));
        Assert.True(Field.ins.Countdown > left + 10f);
        Assert.Equal(0, (int)Config.timeCount);

        // A full stock: the diamonds come back.
        Config.addTime(99);
        Assert.True(GameHost.Click(Bar + "0/propGameClickBtn"));
        Assert.True(GameHost.Click("Canvas_window/secGameBuyPropPanel(Clone)/propBuyBtn"));
        Assert.Equal(99, (int)Config.timeCount);
        Assert.Equal(30, (int)Config.diamondNum);

        // Closing the panel resumes the level.
        Assert.True(GameHost.Click(Bar + "1/propGameClickBtn"));
        Assert.True(GameHost.Click("Canvas_window/secGameBuyPropPanel(Clone)/closeBtn"));
        Assert.False(Field.ins.isPause);
        GameHost.Wait(1f);
        Assert.Null(EngineHost.Find("Canvas_window/secGameBuyPropPanel(Clone)"));
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void SkippingTheLastLevelCostsDiamondsAndWinsItWithNoNextStage()
    {
        TestGame.NewGame();
        // List index 24 is stage 25, the last stage, recorded under number 25 below.
        FieldScene scene = LevelTests.Open(24);
        LevelTests.Begin();
        Assert.True(GameHost.Click("Canvas/FieldScene/TopPanle/skipBtn"));
        GameHost.Wait(0.5f);
        Assert.True(Field.ins.isPause);
        Assert.True(GameHost.Click("Canvas_window/skipConfirmPanel(Clone)/submitBtn"));
        Assert.Equal(TestGame.Say("diamondNotToBuy"), TestGame.Toast());
        Assert.True(GameHost.Click("Canvas_window/skipConfirmPanel(Clone)/closeBtn"));
        Assert.False(Field.ins.isPause);

        Config.AddDiamond(250);
        Assert.True(GameHost.Click("Canvas/FieldScene/TopPanle/skipBtn"));
        GameHost.Wait(0.5f);
        Assert.True(GameHost.Click("Canvas_window/skipConfirmPanel(Clone)/submitBtn"));
        GameHost.Wait(3f);
        Assert.True(scene.winPanle.activeSelf);
        // 250 added on a fresh save and 50 left means the skip cost 200 diamonds.
        Assert.Equal(50, (int)Config.diamondNum);
        Assert.Equal(3, Config.GetPlayerStageInfo(25).lv);

        // The last stage offers no next stage: Next leaves the win panel up, and again still plays.
        Assert.True(GameHost.Click("Canvas/FieldScene/WinPanel/next"));
        GameHost.Wait(1f);
        Assert.True(scene.winPanle.activeSelf);
        Assert.True(GameHost.Click("Canvas/FieldScene/WinPanel/again"));
        Assert.True(scene.GkInfoPanle.activeSelf);
        Assert.Empty(EngineHost.errors);
    }
}
