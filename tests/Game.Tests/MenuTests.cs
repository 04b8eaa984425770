using System;
using System.Collections;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The level-select scene (stage cells, chapter lock, settings corner and its windows) and the
/// level-1 tutorial.
/// </summary>
public class MenuTests
{
    /// <summary>A first start; the chapter lock and the menu counters are process-wide, reset as a new process has them.</summary>
    private static void NewGame()
    {
        Button_Setting.count = 0;
        Button_readDescription.count = 1;
        typeof(LockPanel).GetField("ins", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        TestGame.NewGame();
        GameHost.Wait(1f);
    }

    private static void Restart()
    {
        typeof(LockPanel).GetField("ins", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        TestGame.Restart();
        GameHost.Wait(1f);
    }

    private static bool LastCondition(ArrayList tasks)
    {
        return ((GuideTask)tasks[tasks.Count - 1]).condition();
    }

    /// <summary>Stage 20 passed with one star and stages 1-7 with three: 22 stars, the chapter's end reached.</summary>
    private static void ReachTheChapterEnd()
    {
        PlayerConfig config = PlayerConfig.GetInstance();
        for (int i = 1; i <= 7; i++)
            config.Save(new StageInfo { number = i, score = 100, lv = 3 });
        config.Save(new StageInfo { number = 20, score = 60, lv = 1 });
    }

    private const string Middle = "Canvas/Grid/Page1/middle";

    private const string Cells = "Canvas/Grid/Page1/StageGrid/";

    /// <summary>Clicks a stage's cell; true when its level starts.</summary>
    private static bool Choose(string cell)
    {
        Assert.True(GameHost.Click(Cells + cell));
        GameHost.Wait(1f);
        return EngineHost.loadedScene == "FieldScene";
    }

    [Fact]
    public void OnAFreshSaveOnlyLevel1Starts()
    {
        NewGame();
        Assert.Same(NewGameController.ins, GuiManager.ins.scene);
        Assert.Equal("GKScene", GuiManager.ins.scene.name);
        Assert.False(EngineHost.Find("Canvas/loading_center").activeSelf);
        // Another guide's last step does not count the level-select scene as its result screen.
        Assert.False(LastCondition(new GkTask3().GenerateTask()));

        // Level 1's cell shows its number, no star and no lock; the stages after it show locked
        // and do not start.
        Assert.Equal("1", EngineHost.Find(Cells + "icon0/" + Tag.gkStageTextPre).GetComponent<Text>().text);
        Assert.False(EngineHost.Find(Cells + "icon0/" + Tag.gkStageStarPre + 1).activeSelf);
        Assert.False(EngineHost.Find(Cells + "icon0/" + Tag.gkStageIconPre).activeSelf);
        Assert.True(EngineHost.Find(Cells + "icon1/" + Tag.gkStageIconPre).activeSelf);
        Assert.False(Choose("icon1"));
        Assert.False(Choose("icon20"));
        Assert.Equal(20, (int)PlayerConfig.GetInstance().physicalNum);

        Assert.True(Choose("icon0"));
        Assert.Equal("第1关", ((FieldScene)Scene.instance).GkinfoName.text);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void TheFirstLevelTutorialRunsItsStepsAsPiecesArePlaced()
    {
        NewGame();
        Assert.True(GameHost.Click("Canvas/Grid/Page1/StageGrid/icon0"));
        GameHost.Wait(1f);
        FieldScene scene = (FieldScene)Scene.instance;
        Transform guide = scene.GuideCanvas.transform;
        Assert.NotNull(scene.propPorItems[0].FindChild("isMask(Clone)"));
        Assert.True(GameHost.Click("Canvas/FieldScene/GuideCanvas/start(Clone)"));
        LevelTests.Begin();
        Assert.Equal(2, GuiManager.ins.curStep);

        LevelTests.Place(0, 1, 0);
        Assert.True(GameHost.Click("Canvas/FieldScene/GuideCanvas/Gk1_1(Clone)"));
        LevelTests.Place(1, 1, 2);
        Assert.True(GameHost.Click("Canvas/FieldScene/GuideCanvas/Gk1_2(Clone)"));
        Assert.Equal(4, GuiManager.ins.curStep);
        LevelTests.Place(2, 1, 3);
        Assert.Equal(0, Field.ins.gridManager.dataSize);
        // The cleared board's tip ends the level.
        Assert.True(GameHost.Click("Canvas/FieldScene/GuideCanvas/Gk1_3(Clone)"));
        GameHost.Wait(3f);
        Assert.True(scene.winPanle.activeSelf);
        Assert.Equal(3, PlayerConfig.GetInstance().GetPlayerStageInfo(1).lv);
        Assert.Equal(5, GuiManager.ins.curStep);
        Assert.NotNull(guide.Find("next(Clone)/Button_Next").GetComponent<Btn_freshNext>());
        Assert.False(EngineHost.Find("Canvas/FieldScene/WinPanel/Reset").GetComponent<ResetGame>().enabled);
        Assert.False(EngineHost.Find("Canvas/FieldScene/WinPanel/Button_Share").GetComponent<Button_ShareSuccess>().enabled);
        // The endless level's guide reaches its last step on the same result screen.
        Assert.True(LastCondition(new GkTaskEndless().GenerateTask()));

        // The overlay's next button ends the guide and starts level 2 with its own guide.
        Assert.True(GameHost.Click("Canvas/FieldScene/GuideCanvas/next(Clone)/Button_Next"));
        Assert.Equal("第2关", scene.GkinfoName.text);
        Assert.False(scene.winPanle.activeSelf);
        GameHost.Wait(0.5f);
        Assert.NotNull(EngineHost.Find("Canvas/FieldScene/GuideCanvas/start(Clone)"));
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void BuyingStarsUnlocksTheChapterAndIsRemembered()
    {
        NewGame();
        ReachTheChapterEnd();
        Assert.True(PlayerConfig.GetInstance().AddDiamond(120));
        Restart();
        PlayerConfig config = PlayerConfig.GetInstance();
        GameObject lockPanel = EngineHost.Find(Middle + "/unLock(Clone)");
        Assert.Equal("累计<color=#0c726d>30</color>颗星开启下一关", lockPanel.transform.Find("unlockText").GetComponent<Text>().text);
        Assert.True((bool)config.isLock);

        // 8 stars are missing: 15 diamonds each.
        Assert.True(GameHost.Click("Button_buyStar"));
        Assert.Equal(0, config.GetDiamonds());
        Assert.Equal(8, config.GetBuyStarNum());
        Assert.False((bool)config.isLock);
        Assert.False(EngineHost.Find(Cells + "icon20/" + Tag.gkStageIconPre).activeSelf);
        GameHost.Wait(1.5f);
        Assert.Null(EngineHost.Find(Middle + "/unLock(Clone)"));

        Restart();
        Assert.Null(EngineHost.Find(Middle + "/unLock(Clone)"));
        Assert.Equal(8, PlayerConfig.GetInstance().GetBuyStarNum());
        Assert.False((bool)PlayerConfig.GetInstance().isLock);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void ALockedChapterNeedsTheStarsOrTheDiamonds()
    {
        // Before the chapter's last stage is passed, no lock shows.
        NewGame();
        Assert.Null(EngineHost.Find(Middle + "/unLock(Clone)"));

        // Too few stars and too few diamonds: the diamond shop opens and nothing is bought.
        ReachTheChapterEnd();
        Assert.True(PlayerConfig.GetInstance().AddDiamond(119));
        Restart();
        Assert.True(EngineHost.Find(Cells + "icon20/" + Tag.gkStageIconPre).activeSelf);
        Assert.False(Choose("icon20"));
        PlayerConfig config = PlayerConfig.GetInstance();
        Assert.True(GameHost.Click("Button_buyStar"));
        GameHost.Wait(1.5f);
        Assert.NotNull(EngineHost.Find("Canvas_window/diamondPanel(Clone)"));
        Assert.Equal(119, config.GetDiamonds());
        Assert.Equal(0, config.GetBuyStarNum());
        Assert.True((bool)config.isLock);
        Assert.NotNull(EngineHost.Find(Middle + "/unLock(Clone)"));

        // Enough stars earned: the chapter opens without a lock or a charge.
        config.Save(new StageInfo { number = 8, score = 100, lv = 3 });
        config.Save(new StageInfo { number = 9, score = 100, lv = 3 });
        config.Save(new StageInfo { number = 10, score = 100, lv = 3 });
        Restart();
        Assert.Null(EngineHost.Find(Middle + "/unLock(Clone)"));
        Assert.False((bool)PlayerConfig.GetInstance().isLock);
        Assert.Equal(0, PlayerConfig.GetInstance().GetBuyStarNum());
        Assert.True(Choose("icon20"));
        Assert.Equal("第21关", ((FieldScene)Scene.instance).GkinfoName.text);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void TogglingMusicAndSoundIsSaved()
    {
        NewGame();
        Assert.True(GameHost.Click("Canvas/Foot Panel/Setting Panel"));
        Assert.True(GameHost.Click("Canvas/Foot Panel/Details Panel/Button_Music"));
        Assert.True(GameHost.Click("Canvas/Foot Panel/Details Panel/Button_Audio"));
        Assert.False(AudioManager.Instance.isEffectOn);

        Restart();
        Assert.False((bool)PlayerConfig.GetInstance().isMusic);
        Assert.False((bool)PlayerConfig.GetInstance().isAudio);
        Assert.False(AudioManager.Instance.isEffectOn);
        // The toggles show the saved settings (on is off).
        Assert.True(EngineHost.Find("Canvas/Foot Panel/Details Panel/Button_Music").GetComponent<Toggle>().isOn);
        Assert.True(EngineHost.Find("Canvas/Foot Panel/Details Panel/Button_Audio").GetComponent<Toggle>().isOn);
        // A level starts without its music.
        Assert.True(Choose("icon0"));
        Assert.Null(AudioManager.Instance.musicSource.clip);

        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void TheSettingsCornerOpensAndClosesItsWindows()
    {
        NewGame();
        GameObject mask = EngineHost.Find("Canvas_window/mask");
        Assert.True(GameHost.Click("Canvas/Foot Panel/Setting Panel"));
        Assert.Equal("isShow", EngineHost.Find("Canvas/Foot Panel/Details Panel").GetComponent<Animator>().triggers[0]);

        Assert.True(GameHost.Click("Button_Setup"));
        Assert.NotNull(EngineHost.Find("Canvas_window/setupPanel(Clone)").GetComponent<setupPanelController>());
        Assert.True(mask.activeSelf);
        Assert.True(GameHost.Click("Canvas_window/setupPanel(Clone)/Button_Close"));
        Assert.Null(EngineHost.Find("Canvas_window/setupPanel(Clone)"));
        Assert.False(mask.activeSelf);

        // Help opens at page 1; once closed, the next page is page 2.
        Assert.True(GameHost.Click("Button_Help"));
        Assert.NotNull(GameObject.Find("HelpPanel1"));
        Assert.True(GameHost.Click("Button_CloseHelp"));
        GameHost.Wait(0.5f);
        Assert.Null(GameObject.Find("HelpPanel1"));
        Assert.Equal(2, Button_readDescription.count);
        Assert.False(mask.activeSelf);

        // The disclaimer; more games does nothing without a channel; the exit dialog cancelled
        // closes every window, confirmed quits.
        Assert.True(GameHost.Click("Button_Exemption"));
        Assert.True(mask.activeSelf);
        Assert.True(GameHost.Click("Button_MoreGame"));
        Assert.True(GameHost.Click("Button_Exit"));
        Assert.True(GameHost.Click("cancleExitBtn"));
        Assert.Equal(1, EngineHost.Find("Canvas_window").transform.childCount);
        Assert.False(mask.activeSelf);
        Assert.False(EngineHost.quitRequested);
        Assert.True(GameHost.Click("Button_Exit"));
        Assert.True(GameHost.Click("Btn_ExitGame"));
        Assert.True(EngineHost.quitRequested);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void SharingAWonLevelEndsInTheShareServicesFailure()
    {
        NewGame();
        LevelTests.Open(5);
        LevelTests.Begin();
        LevelTests.Place(0, 1, 1);
        LevelTests.Place(1, 1, 1);
        GameHost.Wait(3f);
        StringWriter log = new StringWriter();
        TextWriter stdout = Console.Out;
        Console.SetOut(log);
        try
        {
            Assert.True(GameHost.Click("Canvas/FieldScene/WinPanel/Button_Share"));
            GameHost.Wait(0.5f);
        }
        finally
        {
            Console.SetOut(stdout);
        }
        // The share text ends with the download link; no share service is here.
        Assert.Contains("download.html\n", log.ToString().Replace("\r", ""));
        Assert.Contains("分享失败", log.ToString());
        Assert.Empty(EngineHost.errors);
    }
}
