using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

/// <summary>
/// Playing a level of the normal game type: the info panel, the start button, placing drawer
/// pieces on the board, clearing, and the result panel.
/// </summary>
public class LevelTests
{
    /// <summary>
    /// Opens the level scene on the stage at the list index as the player does: the game started
    /// again on a save that has passed the stage before it (the last stage passed, saved as the
    /// game saves it), then the stage's cell clicked on the level-select scene.
    /// </summary>
    public static FieldScene Open(int stageIndex)
    {
        if (PlayerConfig.GetInstance().curStageNo < stageIndex)
            ObscuredPrefs.SetInt("curStageNo", stageIndex);
        TestGame.Restart();
        GameHost.Wait(1f);
        Assert.True(GameHost.Click("Canvas/Grid/Page1/StageGrid/icon" + stageIndex));
        GameHost.Wait(1f);
        return (FieldScene)Scene.instance;
    }

    public static void Begin()
    {
        Assert.True(GameHost.Click("Canvas/FieldScene/GkInfoPanle/BeginGame"));
        GameHost.Wait(1f);
    }

    /// <summary>The board cell (its background) at the row and column.</summary>
    public static GameObject Cell(int row, int col)
    {
        Vector3 pos = Field.ins.gridManager.GridToWorld(row, col);
        foreach (GameObject bg in GameObject.FindGameObjectsWithTag("GridBg"))
            if (bg.transform.localPosition == pos)
                return bg;
        return null;
    }

    /// <summary>Picks the drawer piece in the slot and places it on the cell, then lets it clear.</summary>
    public static void Place(int slot, int row, int col)
    {
        Assert.True(GameHost.Click("Canvas/FieldScene/" + slot));
        Assert.True(EngineHost.Click(Cell(row, col)));
        GameHost.Wait(4f);
    }

    [Fact]
    public void ClearingTheBoardWinsTheLevelAndOpensTheNext()
    {
        TestGame.NewGame();
        FieldScene scene = Open(5);
        Assert.Equal("第6关", scene.GkinfoName.text);
        // The background's tree is a copy of the bundle's prefab.
        Assert.NotNull(GameObject.Find("tree(Clone)"));
        Begin();
        Assert.Equal(19, (int)PlayerConfig.GetInstance().physicalNum);
        Assert.Equal(3, Field.ins.gridManager.dataSize);

        Place(0, 1, 1);
        Place(1, 1, 1);
        Assert.Equal(0, Field.ins.gridManager.dataSize);
        Assert.True(scene.winPanle.activeSelf);
        GameHost.Wait(3f);
        StageInfo record = PlayerConfig.GetInstance().GetPlayerStageInfo(6);
        Assert.True(record.score >= scene.scoreStar[0]);
        Assert.Equal(3, record.lv);
        Assert.Empty(EngineHost.errors);

        Assert.True(GameHost.Click("Canvas/FieldScene/WinPanel/next"));
        GameHost.Wait(1f);
        Assert.Equal("第7关", scene.GkinfoName.text);
    }

    [Fact]
    public void AWonLevelGrantsItsRewardAndKeysAndTheWayBackShowsItsStarsAndTheNextStageOpen()
    {
        TestGame.NewGame();
        FieldScene scene = Open(5);
        Begin();
        Place(0, 1, 1);
        Place(1, 1, 1);
        GameHost.Wait(3f);

        // Level 6 at three stars: 150 coins, 1 stamina and 2 undos; a first clear gives 3 keys.
        PlayerConfig config = PlayerConfig.GetInstance();
        Assert.Equal(3, scene.lvReslut);
        Assert.Equal("150", scene.rewardItem[0].Find("itemNum").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal(3650, (int)config.coinNum);
        Assert.Equal(12, (int)config.rebackCount);
        Assert.Equal("3", scene.keyNumTxt.text);

        // The key panel takes the way back's place until the keys are spent on the chests and the
        // chests are closed.
        Assert.False(GameHost.Find("Canvas/FieldScene/WinPanel/Btn_GotoGk").activeSelf);
        Assert.True(GameHost.Click("Canvas/FieldScene/keyPanle/Button_lottery"));
        LotteryView chests = UnityEngine.Object.FindObjectOfType<LotteryView>();
        for (int i = 0; i < 3; i++)
        {
            Assert.True(EngineHost.Click(chests.obj_box[i]));
            // An ordinary gift's icon, shown at 0.8 of its size, grows only as it flies, 1.9 s in
            // (a surprise's keeps its size).
            GameHost.Wait(1.5f);
            foreach (Transform icon in chests.gift_icon.transform.parent)
                Assert.True(!icon.gameObject.activeSelf || icon.localScale.x == 0.8f || icon.localScale.x == 1f);
            GameHost.Wait(2.5f);
            // A surprise gift's panel holds the other chests until it is closed; its gift then
            // flies to the counter, and the last one shows the close button.
            SuprisePanle surprise = UnityEngine.Object.FindObjectOfType<SuprisePanle>();
            if (surprise != null)
            {
                Assert.True(EngineHost.Click(surprise.btn_close.gameObject));
                GameHost.Wait(1f);
            }
        }
        Assert.True(GameHost.Click("Canvas_window/LotteryView(Clone)/btn_close"));
        Assert.False(scene.keyPanle.activeSelf);
        Assert.True(GameHost.Click("Canvas/FieldScene/WinPanel/Btn_GotoGk"));
        GameHost.Wait(1f);
        Assert.Equal("GK1", EngineHost.loadedScene);
        string cell = "Canvas/Grid/Page1/StageGrid/icon5/";
        Assert.Equal("6", GameHost.Find(cell + Tag.gkStageTextPre).GetComponent<UnityEngine.UI.Text>().text);
        for (int a = 1; a <= 3; a++)
            Assert.True(GameHost.Find(cell + Tag.gkStageStarPre + a).activeSelf);
        Assert.False(GameHost.Find("Canvas/Grid/Page1/StageGrid/icon6/" + Tag.gkStageIconPre).activeSelf);
        Assert.True(GameHost.Click("Canvas/Grid/Page1/StageGrid/icon6"));
        GameHost.Wait(1f);
        Assert.Equal("第7关", ((FieldScene)Scene.instance).GkinfoName.text);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void PlacingRulesAndScoring()
    {
        TestGame.NewGame();
        FieldScene scene = Open(5);
        Begin();

        // A piece dropped on an occupied cell goes back to the drawer.
        Place(0, 1, 0);
        Assert.Equal(3, Field.ins.gridManager.dataSize);
        Assert.Equal(2, Field.ins.gridManager.GetInventSize());
        Assert.Equal(0, (int)PlayerState.GetInstance().totalScore);

        // A piece whose top colour matches a neighbour's clears both tops; the clearing chain
        // scores each block cleared.
        Place(0, 1, 1);
        Assert.Equal(2, Field.ins.gridManager.dataSize);
        int firstScore = (int)PlayerState.GetInstance().totalScore;
        Assert.True(firstScore > 0);
        Place(1, 1, 1);
        Assert.True((int)PlayerState.GetInstance().totalScore > firstScore);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void ATimedLevelNotClearedEndsOnTheLosePanelAndStoresNothing()
    {
        TestGame.NewGame();
        FieldScene scene = Open(15);
        Begin();
        Assert.False(scene.winPanle.activeSelf);
        GameHost.Wait(62f);
        Assert.True(scene.winPanle.activeSelf);
        Assert.True(scene.btnArray[0].activeSelf);
        Assert.False(scene.btnArray[1].activeSelf);
        Assert.Null(PlayerConfig.GetInstance().GetPlayerStageInfo(16));
        Assert.Empty(EngineHost.errors);

        // Trying again resets the level to its info panel.
        Assert.True(GameHost.Click("Canvas/FieldScene/WinPanel/again"));
        Assert.False(scene.winPanle.activeSelf);
        Assert.True(scene.GkInfoPanle.activeSelf);
    }

    [Fact]
    public void WithoutStaminaTheStartButtonOpensTheStaminaPanel()
    {
        TestGame.NewGame();
        PlayerConfig.GetInstance().SavePhysical(0);
        FieldScene scene = Open(5);
        Begin();
        Assert.NotNull(GameHost.Find("Canvas_window/PhysicalBuyPanel(Clone)"));
        Assert.Null(Field.ins.gridManager);
        Assert.True(scene.GkInfoPanle.activeSelf);
    }

    [Fact]
    public void APlacedPieceIsNotPickedUpAgain()
    {
        TestGame.NewGame();
        Open(5);
        Begin();
        Place(0, 0, 0);
        Grid placed = (Grid)Field.ins.gridManager.GetObject(0, 0);
        Assert.True(EngineHost.Click(Cell(0, 2)));
        Assert.True(EngineHost.Click(placed.gameObject));
        Assert.True(EngineHost.Click(Cell(0, 2)));
        GameHost.Wait(4f);
        Assert.Same(placed, Field.ins.gridManager.GetObject(0, 0));
        Assert.Null(Field.ins.gridManager.GetObject(0, 2));
        Assert.Empty(EngineHost.errors);
    }
}
