using System;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

/// <summary>
/// Playing a level of the normal game type: the info panel, the start button, placing drawer
/// pieces on the board, clearing, and the result panel.
/// </summary>
public class LevelTests
{
    private readonly ITestOutputHelper output;

    public LevelTests(ITestOutputHelper output)
    {
        this.output = output;
    }

    /// <summary>Opens the level scene on the stage at the list index, as choosing it does.</summary>
    public static FieldScene Open(int stageIndex)
    {
        StageManager.GetInstance().curStageNo = stageIndex;
        Application.LoadLevel("FieldScene");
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

    private void Dump()
    {
        output.WriteLine(EngineHost.Tree());
        foreach (string e in EngineHost.errors)
            output.WriteLine(e);
    }

    [Fact]
    public void ClearingTheBoardWinsTheLevelAndOpensTheNext()
    {
        TestGame.NewGame();
        FieldScene scene = Open(5);
        Assert.Equal("第6关", scene.GkinfoName.text);
        Begin();
        Assert.Equal(19, (int)PlayerConfig.GetInstance().physicalNum);
        Assert.Equal(3, Field.ins.gridManager.dataSize);

        Place(0, 1, 1);
        Place(1, 1, 1);
        Assert.Equal(0, Field.ins.gridManager.dataSize);
        Assert.True(scene.winPanle.activeSelf);
        GameHost.Wait(3f);
        Dump();
        StageInfo record = PlayerConfig.GetInstance().GetPlayerStageInfo(6);
        Assert.True(record.score >= scene.scoreStar[0]);
        Assert.Equal(3, record.lv);
        Assert.Empty(EngineHost.errors);

        Assert.True(GameHost.Click("Canvas/FieldScene/winPanle/next"));
        GameHost.Wait(1f);
        Assert.Equal("第7关", scene.GkinfoName.text);
    }
}
