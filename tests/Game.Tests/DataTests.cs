using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class DataTests
{
    [Fact]
    public void StartUpLoadsTheLevelAndItemTables()
    {
        TestGame.NewGame();

        StageData stage = StageManager.GetInstance().stageDatas[16];
        Assert.Equal("17", stage.stageNo);
        Assert.Equal(StageData.GameType.time, stage.GetGameType());
        Assert.Equal(4, stage.fieldW);
        Assert.Equal(5, stage.fieldH);
        Assert.Equal(60, stage.passLimit);
        Assert.Equal(4, stage.maxInventSize);
        Assert.Equal("120", (string)stage.stageAttributeList["score3"]);
        Assert.Equal(new List<string> { "10401", "302", "023", "320", "902", "913", "920", "931" }, stage.listBlockDatas);

        Prop bomb = PropDAO.Instance.getOneProp("1007");
        Assert.Equal("炸弹", bomb.name);
        Assert.Equal("10007", bomb.iconId);
        Assert.Equal(new[] { 1, 3 }, bomb.typeAdapt);
        Assert.Equal(300, bomb.coinPrice);
        Assert.Equal(30, bomb.diamPrice);
        Assert.Equal(3600, PropDAO.Instance.getOneProp("1009").useTime);
        Assert.Equal(13, PropDAO.Instance.GetAllProps().Count);
        Assert.Contains("1007", PropDAO.Instance.GetKindByGKType(StageData.GameType.time));
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void ThePlayersSaveSurvivesARestart()
    {
        TestGame.NewGame();
        PlayerConfig config = PlayerConfig.GetInstance();
        Assert.True(config.cutCoins(500));
        Assert.True(config.AddDiamond(120));
        Assert.True(config.reduceDiamond(20));
        Assert.True(config.addProp(PropManager.PropType.Hammer, 3));
        Assert.True(config.cutProp("1007", 1));
        // A won level saves its record; the leaderboard object it reports to is a scene object.
        if (LeaderBoardManager.ins == null)
            Scenes.Add<LeaderBoardManager>(Scenes.Root("LeaderBoardManager"));
        config.Save(new StageInfo { number = 1, score = 100, lv = 2 });
        int bagUpdates = TestGame.Server.Requests().FindAll(r => r.Contains("/Bag/Update")).Count;
        GameHost.Wait(1f);

        TestGame.Restart();
        config = PlayerConfig.GetInstance();
        Assert.Equal(3000, (int)config.coinNum);
        Assert.Equal(100, config.GetDiamonds());
        Assert.Equal(5, (int)config.hammerCount);
        Assert.Equal(1, (int)config.bombCount);
        Assert.Equal(100, config.GetPlayerStageInfo(1).score);
        Assert.Equal(2, config.GetPlayerStageInfo(1).lv);
        Assert.Equal(1, config.GetCurStageNo());
        Assert.Equal(2, (int)config.starNum);
        // Outside a level (no Field) the changes stay local: no bag update reaches the server.
        Assert.Equal(bagUpdates, TestGame.Server.Requests().FindAll(r => r.Contains("/Bag/Update")).Count);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void TextsComeFromTheLanguageSheet()
    {
        TestGame.NewGame();
        StringWriter log = new StringWriter();
        TextWriter stderr = System.Console.Error;
        System.Console.SetError(log);
        try
        {
            Assert.Equal("全满", MyLocalization.ins.Translate(AttributeTabel.GetString("fullEnergy")));
            // A literal \n in the sheet is a line break.
            Assert.Equal("点击“回退”\n可回退至上一步", MyLocalization.ins.Translate(AttributeTabel.GetString("Gk2_common_2Txt")));
            // The unlimited-stamina alert shows minutes and seconds.
            Assert.Equal("无限体力还剩50分7秒", string.Format(MyLocalization.ins.Translate(AttributeTabel.GetString("nomilitEnergyAlert")), 50, 7));
        }
        finally
        {
            System.Console.SetError(stderr);
        }
        Assert.DoesNotContain("not found", log.ToString());
        Assert.Equal("全满", MyLocalization._translationData.content[LocalizationManager.Ins.GetCurrentLanguageId()]["全满"]);
    }

    [Fact]
    public void RewardTables()
    {
        TestGame.NewGame();

        // One reward a level, the three stars' items in their columns.
        Assert.Equal(StageManager.GetInstance().StageCount, RewardDAO.Instance.GetAllRewards().Count);
        RewardItem third = RewardDAO.Instance.GetOneReward(18, 3);
        Assert.Equal(new object[] { 1, 150, "1004", 2 }, new object[] { third.phyNum, third.coinNum, third.propId, third.propNum });
        Assert.Null(RewardDAO.Instance.GetOneReward(18, 0));

        // Star tiers: the next after a claimed id, the first when none or an unknown id, none after the last.
        Assert.Equal("1", StarRewardDAO.Instance.GetNextStarReward("").id);
        Assert.Equal("3", StarRewardDAO.Instance.GetNextStarReward("2").id);
        Assert.Equal("1", StarRewardDAO.Instance.GetNextStarReward("99").id);
        Assert.Null(StarRewardDAO.Instance.GetNextStarReward("5"));
        Assert.Equal("1", PlayerConfig.GetInstance().currentStarReward.id);

        // Three props a game type, in the bar's order.
        Assert.Equal(new List<string> { "1002", "1007", "1008" }, SortDAO.Instance.GetOneSort((int)StageData.GameType.time).GetSortProp());
    }
}
