using UnityEngine;
using Xunit;

/// <summary>
/// The tutorials of levels 2-5 and 17-20, each run to its end as the player does what the overlays
/// ask: tapping an overlay, placing a piece, using a prop. (Level 1's is in MenuTests.)
/// </summary>
public class GuideTests
{
    private const string Guide = "Canvas/FieldScene/GuideCanvas/";

    /// <summary>A first start, then the level chosen on the level-select scene with the stage before it passed.</summary>
    private static FieldScene Open(int level)
    {
        TestGame.NewGame();
        return LevelTests.Open(level - 1);
    }

    private static void Tap(string overlay)
    {
        Assert.True(GameHost.Click(Guide + overlay));
    }

    /// <summary>
    /// A level with a limit (17-20) started: its limit overlay answers once the limit counter has
    /// pulsed, and then shows the first prop.
    /// </summary>
    private static FieldScene Limit(int level)
    {
        FieldScene scene = Open(level);
        LevelTests.Begin();
        Tap("wordTeach(Clone)/Button_Next");
        Assert.Equal(0, GuiManager.ins.curStep);
        GameHost.Wait(4f);
        Tap("wordTeach(Clone)/Button_Next");
        Assert.Equal(1, GuiManager.ins.curStep);
        return scene;
    }

    /// <summary>Places the first drawer piece shown on the first empty cell.</summary>
    private static void PlaceAny()
    {
        GridManager board = Field.ins.gridManager;
        foreach (Grid piece in board.inventoryData)
        {
            if (piece == null || !piece.data.isShow)
                continue;
            for (int row = 0; row < board.GetRows(); row++)
                for (int col = 0; col < board.GetCols(); col++)
                    if (board.GetObject(row, col) == null)
                    {
                        Assert.True(EngineHost.Click(piece.gameObject));
                        Assert.True(EngineHost.Click(LevelTests.Cell(row, col)));
                        GameHost.Wait(4f);
                        return;
                    }
        }
        Assert.Fail("no piece or no empty cell");
    }

    /// <summary>The level won: its last overlay tapped ends the guide after its last step.</summary>
    private static void Finish(FieldScene scene, int steps)
    {
        Assert.True(scene.btnArray[1].activeSelf);
        Tap("willDone(Clone)");
        Assert.Equal(steps, GuiManager.ins.curStep);
        Assert.False(scene.GuideCanvas.gameObject.activeSelf);
        Assert.True(PlayerConfig.GetInstance().GetPlayerStageInfo(scene.curStageData.GetStageNo()).lv > 0);
        Assert.Empty(EngineHost.errors);
    }

    /// <summary>
    /// Levels 2-4: a tip once a piece is placed, the cleared board's tip ending the level (level 4's
    /// guide ends it itself), then the next level.
    /// </summary>
    [Theory]
    [InlineData(2, "upToYou", 1, 0, 1, 4, "Gk3_2")]
    [InlineData(3, "Gk5_1", 1, 1, 3, 0, "Gk5_2")]
    [InlineData(4, "upToYou", 1, 1, 2, 0, null)]
    public void TheTutorialsOfLevels2To4LeadToTheNextLevel(int level, string tip, int row0, int col0, int row1, int col1, string clearedTip)
    {
        FieldScene scene = Open(level);
        Tap("start(Clone)");
        LevelTests.Begin();
        LevelTests.Place(0, row0, col0);
        Tap(tip + "(Clone)");
        LevelTests.Place(1, row1, col1);
        if (clearedTip != null)
            Tap(clearedTip + "(Clone)");
        GameHost.Wait(3f);
        Assert.True(scene.btnArray[1].activeSelf);
        Assert.Equal(3, PlayerConfig.GetInstance().GetPlayerStageInfo(level).lv);

        Tap("next(Clone)/Button_Next");
        Assert.Equal("第" + (level + 1) + "关", scene.GkinfoName.text);
        Assert.False(scene.winPanle.activeSelf);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void TheLevel5TutorialShowsThePropsThenTheSettingsAndHelpOnTheLevelSelectScene()
    {
        FieldScene scene = Open(5);
        Tap("Gk5_1_new(Clone)");
        Tap("start(Clone)");
        LevelTests.Begin();
        // The score-up prop; then the piece raised goes on the cell raised.
        Tap("prop2(Clone)");
        Assert.True(GameHost.Click(Guide + "0"));
        Assert.True(GameHost.Click(Guide + "GridBg(Clone)"));
        GameHost.Wait(3f);
        // The time-reflux prop, the piece placed raised; then the undo prop, until a piece is placed.
        Tap("prop1(Clone)");
        Tap("Gk5_5_new(Clone)");
        Transform undo = Field.ins.myScene.propButtonImg[0].transform;
        Assert.Same(scene.GuideCanvas.transform, undo.parent);
        LevelTests.Place(1, 0, 1);
        Assert.Same(scene.PropPanle.transform, undo.parent);
        Tap("upToYou(Clone)");
        // The cleared board ends the level.
        LevelTests.Place(2, 1, 0);
        GameHost.Wait(3f);
        Assert.Equal(3, PlayerConfig.GetInstance().GetPlayerStageInfo(5).lv);

        Tap("Gk5_7_new(Clone)/Button_GoMain");
        GameHost.Wait(1f);
        Assert.Equal("GK1", EngineHost.loadedScene);
        Assert.True(GameHost.Click("Canvas/GKScene/GuideCanvas/GK6_6(Clone)/Setting_Panel_fresh"));
        GameHost.Wait(0.5f);
        Assert.Equal("isShow", EngineHost.Find("Canvas/Foot Panel/Details Panel").GetComponent<Animator>().triggers[0]);
        Assert.True(GameHost.Click("Canvas/GKScene/GuideCanvas/GK6_7(Clone)/Button_Help_fresh"));
        GameHost.Wait(0.5f);
        Assert.NotNull(GameObject.Find("HelpPanel1"));
        Assert.True(EngineHost.Find("Canvas/Foot Panel/Details Panel/Button_Help").activeSelf);
        Assert.Equal(13, GuiManager.ins.curStep);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void TheTimeLevelTutorialHoldsTheClockUntilItsLastTip()
    {
        FieldScene scene = Limit(17);
        float clock = Field.ins.Countdown;
        LevelTests.Place(0, 0, 2);
        // The guide adds 10 s to the timer label once.
        Assert.Equal("70", scene.Top_left_time_Txt.text);
        Tap("prop1(Clone)");
        // A block raised; the next piece placed moves on.
        Assert.Same(scene.GuideCanvas.transform, ((Grid)Field.ins.gridManager.GetObject(0, 1)).transform.parent);
        LevelTests.Place(1, 1, 0);
        Assert.Equal(clock, Field.ins.Countdown);
        Tap("upToYou(Clone)");
        Assert.False(GuiManager.ins.isTimeGuide);
        GameHost.Wait(61f);
        Finish(scene, 7);
    }

    [Fact]
    public void TheMoveLevelTutorialWaitsForTheLastMove()
    {
        FieldScene scene = Limit(18);
        LevelTests.Place(0, 1, 0);
        Assert.Equal(3, GuiManager.ins.curStep);
        LevelTests.Place(1, 0, 1);
        for (int i = 0; i < 8; i++)
            PlaceAny();
        Assert.Equal(0, Field.ins.step);
        Finish(scene, 4);
    }

    [Fact]
    public void TheEndlessLevelTutorialWaitsForTheHammerOnTheIceRaised()
    {
        FieldScene scene = Limit(19);
        PlaceAny();
        Grid ice = Field.ins.gridManager.GetObject(0, 1) as Grid;
        Assert.Same(scene.GuideCanvas.transform, ice.transform.parent);
        PlaceAny();
        Assert.Equal(3, GuiManager.ins.curStep);
        Assert.True(GameHost.Click("Canvas/FieldScene/PropPanle/prop0"));
        Assert.True(EngineHost.Click(ice.gameObject));
        GameHost.Wait(2f);
        Assert.Equal(4, GuiManager.ins.curStep);
        // Ice fills the board.
        EngineHost.Run(300f, 0.5f);
        Finish(scene, 5);
    }

    [Fact]
    public void TheCleanLevelTutorialEndsWithItsLastClear()
    {
        FieldScene scene = Limit(20);
        LevelTests.Place(0, 1, 0);
        Assert.Equal(3, GuiManager.ins.curStep);
        LevelTests.Place(1, 0, 3);
        LevelTests.Place(2, 2, 0);
        Finish(scene, 4);
    }
}
