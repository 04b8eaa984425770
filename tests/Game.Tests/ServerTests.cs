/*
 * Runs the game against the test server at TestGame.Server.Url. The tests drive login,
 * leaderboards, ranks, rename, feedback and failure paths, then check both the screens and the
 * request paths the server recorded. Pace delivers pending replies through TestGame.Replies before
 * each frame. Until repeats that, for at most 300 frames, until a condition holds, and returns it
 * for Assert.True. Rival plays other accounts by calling the server directly over HttpClient.
 * Pages subscribes to LeaderBoardManager.globalLeaderboardEvent and captures every board handed on
 * after the call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using KTPlayLeaderboard;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The game against its server stand-in: login, leaderboards, own rank, rename, feedback chat,
/// background reports, and a server that is down or answers what nobody asked.
/// </summary>
public class ServerTests
{
    /// <summary>
    /// The settings button in the main menu.
    /// </summary>
    private const string Setup = "Canvas/Foot Panel/Details Panel/Button_Setup";
    /// <summary>
    /// One client is shared by every Rival and Get call.
    /// </summary>
    private static readonly HttpClient http = new HttpClient();

    /// <summary>Steps frames, each after the replies on their way have come in, until done (300 frames at most).</summary>
    private static bool Until(Func<bool> done)
    {
        // The condition is checked before each step. It is evaluated again on return, so a
        // condition met on the final step still counts.
        for (int i = 0; i < 300 && !done(); i++)
            Pace(1);
        return done();
    }

    /// <summary>Frames, each after the replies on their way have come in.</summary>
    private static void Pace(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            // Replies come in before the frame runs, so that frame's code sees them.
            TestGame.Replies();
            GameHost.Wait(GameHost.Frame);
        }
    }

    private static void StartLoggedIn()
    {
        TestGame.NewGame();
        // Both the user session and the machine session must be set before a test proceeds.
        Assert.True(Until(() => TaskUserLogin.session != null && TaskMachineCollection.gameSession != null));
    }

    /// <summary>Another player, on another device: logs in, takes a name, submits scores.</summary>
    private static string Rival(string name, params (string board, int score)[] scores)
    {
        // A fresh GUID in "N" form (32 hex digits, no dashes) is a new device, and so a new
        // account each time. .Result blocks until the reply arrives.
        string session = Get("zodiacAnimal.php/User/Login/message_id/1/device_id/" + Guid.NewGuid().ToString("N"))
            .GetProperty("data").GetProperty("session").GetString();
        // This request takes the name; its reply is not read.
        Get("zodiacAnimal.php/User/IsDuplicate/message_id/1/session/" + session + "/user_name/" + name);
        foreach (var s in scores)
            Get("zodiacAnimal.php/RankingInfo/SubmitScore/message_id/1/session/" + session + "/ranking_id/" + s.board + "/score/" + s.score);
        return name;
    }

    private static JsonElement Get(string path)
    {
        // Blocks on the request and parses the body; a body that is not JSON throws.
        return JsonDocument.Parse(http.GetStringAsync(TestGame.Server.Url + path).Result).RootElement;
    }

    /// <summary>The pages the leaderboard manager hands on to the screens (what FieldScene listens to).</summary>
    private static List<KTLeaderboardPaginator> Pages()
    {
        List<KTLeaderboardPaginator> pages = new List<KTLeaderboardPaginator>();
        // Only pages raised after this call are captured. Tests call it just before the action
        // whose boards they count.
        LeaderBoardManager.globalLeaderboardEvent += p => pages.Add(p);
        return pages;
    }

    private static T Component<T>(string path) where T : Component
    {
        return GameHost.Find(path).GetComponent<T>();
    }

    [Fact]
    public void StartLogsInAndReportsTheMachine()
    {
        StartLoggedIn();
        Assert.False(string.IsNullOrEmpty(TaskUserLogin.UserName));
        List<string> sent = TestGame.Server.Requests();
        Assert.Contains(sent, r => r.StartsWith("/zodiacAnimal.php/User/Login/"));
        Assert.Contains(sent, r => r.StartsWith("/Index.php/Machine/Collection/"));
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void AWonLevelReportsScoreBagAndPropsAndShowsTheBoardWithTheRank()
    {
        StartLoggedIn();
        GameView.cur_rank = -1; // as a new process has it (the pop-up shows only a rank not shown before)
        // The random suffix keeps names unique across runs. 999999 on gk6 puts the rival at the
        // top of that board.
        string rival = Rival("R" + Guid.NewGuid().ToString("N").Substring(0, 8), ("gk_level", 20), ("gk6", 999999));
        // Later checks skip the requests made before this point.
        int sent = TestGame.Server.Requests().Count;
        List<KTLeaderboardPaginator> pages = Pages();
        LevelTests.Open(5);
        Assert.True(Until(() => pages.Any(p => p.leaderboardName == "gk6")));
        // Lets the remaining replies from opening the level settle before play starts.
        Pace(10);
        LevelTests.Begin();
        LevelTests.Place(0, 1, 1);
        // The undo between the two placements is what the GoBack bag and prop-use reports below
        // record.
        GameHost.Click("Canvas/FieldScene/Btn_last_step");
        LevelTests.Place(0, 1, 1);
        // The board asked for when the info panel closed comes in first; then the last piece wins,
        // and each reply comes in before the next frame.
        Pace(1);
        // Only boards raised after the winning move are checked against this count.
        int opened = pages.Count;
        GameHost.Click("Canvas/FieldScene/1");
        EngineHost.Click(LevelTests.Cell(1, 1));
        Assert.True(Until(() => pages.Skip(opened).Any(p => p.leaderboardName == "gk6")));
        // The pop-up shows the rank by level.
        KTLeaderboardPaginator byLevel = pages.Single(p => p.leaderboardName == "gk_level");
        Assert.Equal(byLevel.myRank.ToString(), Component<Text>("Canvas_window/RankPanle/rankTxt_1").text);

        // The saved record whose score the gk6 report must carry.
        StageInfo record = PlayerConfig.GetInstance().GetPlayerStageInfo(6);
        List<string> reports = TestGame.Server.Requests().Skip(sent).ToList();
        Assert.Contains(reports, r => r.Contains("/SubmitScore/") && r.EndsWith("/ranking_id/gk6/score/" + record.score));
        Assert.Contains(reports, r => r.Contains("/SubmitScore/") && r.EndsWith("/ranking_id/gk_level/score/6"));
        // The tail is the URL-encoded JSON {"GoBack":9}.
        Assert.Contains(reports, r => r.StartsWith("/Index.php/Bag/Update/") && r.EndsWith("/jsonData/%7B%22GoBack%22%3A9%7D"));
        Assert.Contains(reports, r => r.StartsWith("/Index.php/Prop/Use/") && r.EndsWith("/prop_name/GoBack/prop_num/1/prop_price/10/stage_id/6"));

        // The coins won are reported when the reward is paid.
        Assert.True(Until(() => TestGame.Server.Requests().Skip(sent).Any(r => r.StartsWith("/Index.php/Bag/Update/")
            && r.EndsWith("/jsonData/%7B%22coins%22%3A" + (int)PlayerConfig.GetInstance().coinNum + "%7D"))));
        // A new game starts with 3500 coins, so a total above that means the reward was paid.
        Assert.True((int)PlayerConfig.GetInstance().coinNum > 3500);

        // The level's board: the rival first, the player at its rank.
        Transform rows = GameHost.Find("Canvas/FieldScene/WinPanel/ScorePanel/RangeScroll/Content").transform;
        Assert.Equal(rival, rows.GetChild(0).Find("playerName").GetComponent<Text>().text);
        Assert.Equal("999999", rows.GetChild(0).Find("scoreNum").GetComponent<Text>().text);
        KTLeaderboardPaginator board = pages.Last(p => p.leaderboardName == "gk6");
        Assert.Equal(string.Format(TestGame.Say("myRange"), board.myRank), Component<Text>("Canvas/FieldScene/WinPanel/ScorePanel/myRange").text);
        // Ranks are 1-based, so rank 2 sits in child 1.
        Transform mine = rows.GetChild((int)board.myRank - 1);
        Assert.Equal(TaskUserLogin.UserName, mine.Find("playerName").GetComponent<Text>().text);
        Assert.True(int.Parse(mine.Find("scoreNum").GetComponent<Text>().text) >= record.score);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void PrideListsTheLevelBoardWithTheOwnRankAndTabsListTheirBoardMarkingOnlyTheChosenTab()
    {
        StartLoggedIn();
        // 3,000,000 + 2,000,000 = 5,000,000, the score-board value checked below.
        string rival = Rival("S" + Guid.NewGuid().ToString("N").Substring(0, 8), ("gk_level", 1), ("gk1", 3000000), ("gk2", 2000000));
        List<KTLeaderboardPaginator> pages = Pages();
        GameHost.Click("Canvas/Button_Pride");
        Assert.True(GameHost.Find("Canvas/RangePanel").activeSelf);
        // Opening the panel raises exactly one board, the level board.
        Assert.True(Until(() => pages.Count == 1));
        Assert.Equal("gk_level", pages[0].leaderboardName);
        System.Collections.ArrayList players = pages[0].items;
        Assert.NotEmpty(players);
        Transform rows = GameHost.Find("Canvas/RangePanel/leadScroll/Content").transform;
        for (int i = 0; i < rows.childCount; i++)
        {
            // Rows past the player count are hidden. Row i shows player i with rank i + 1.
            Assert.Equal(i < players.Count, rows.GetChild(i).gameObject.activeSelf);
            if (i < players.Count)
            {
                Assert.Equal(((KTUser)players[i]).nickname, rows.GetChild(i).Find("playerName").GetComponent<Text>().text);
                Assert.Equal((i + 1).ToString(), rows.GetChild(i).Find("prideIcon/rangeNum").GetComponent<Text>().text);
            }
        }
        Assert.Equal(string.Format(TestGame.Say("myRank"), pages[0].myRank), Component<Text>("Canvas/RangePanel/myRank").text);

        string[] tabs = { "Tab_GlobalScore", "Tab_GlobalStar", "Tab_GlobalGk" };
        string[] boards = { "scoreCount", "starCount", "gk_level" };
        for (int i = 0; i < tabs.Length; i++)
        {
            GameHost.Click("Canvas/RangePanel/" + tabs[i]);
            // pages[0] is the board from opening the panel, so tab i's board is pages[i + 1]. For
            // example, the first tab gives pages[1], scoreCount.
            Assert.True(Until(() => pages.Count == i + 2));
            Assert.Equal(boards[i], pages[i + 1].leaderboardName);
            foreach (string tab in tabs)
                Assert.Equal(tab != tabs[i], Component<Button>("Canvas/RangePanel/" + tab).interactable);
            // The score board is the sum of each player's per-level bests.
            if (i == 0)
            {
                Assert.Equal(rival, rows.GetChild(0).Find("playerName").GetComponent<Text>().text);
                Assert.Equal("5000000", rows.GetChild(0).Find("scoreNum").GetComponent<Text>().text);
            }
        }
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void DraggingTheListToItsEndLoadsTheNextPage()
    {
        StartLoggedIn();
        string prefix = "P" + Guid.NewGuid().ToString("N").Substring(0, 6);
        // Fifteen rivals named prefix+'a' to prefix+'o', scoring 1000 down to 986 on gk_level.
        for (int i = 0; i < 15; i++)
            Rival(prefix + (char)('a' + i), ("gk_level", 1000 - i));
        List<KTLeaderboardPaginator> pages = Pages();
        GameHost.Click("Canvas/Button_Pride");
        Assert.True(Until(() => pages.Count == 1));
        GameObject content = GameHost.Find("Canvas/RangePanel/leadScroll/Content");
        // A drag that starts and ends on item0. The first one fills Infos to ten rows; the second
        // one loads more.
        GameHost.Drag("Canvas/RangePanel/leadScroll/Content/item0", "Canvas/RangePanel/leadScroll/Content/item0");
        Assert.True(Until(() => LeadBoardApater.Ins.Infos.Count == 10));
        GameHost.Drag("Canvas/RangePanel/leadScroll/Content/item0", "Canvas/RangePanel/leadScroll/Content/item0");
        Assert.True(Until(() => LeadBoardApater.Ins.Infos.Count > 10));
        Assert.Equal(LeadBoardApater.Ins.Infos.Count, content.transform.childCount);
        // Child 11 is the twelfth row: rival 'l' with 1000 − 11 = 989, at rank 12.
        Transform row = content.transform.GetChild(11);
        Assert.Equal(prefix + "l", row.Find("playerName").GetComponent<Text>().text);
        Assert.Equal("989", row.Find("scoreNum").GetComponent<Text>().text);
        Assert.Equal("12", row.Find("prideIcon/rangeNum").GetComponent<Text>().text);
        // The second page is asked for from offset 10, ten rows at a time.
        Assert.Contains(TestGame.Server.Requests(), r => r.Contains("/start_num/10/size/10/ranking_id/gkCount"));
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void SettingsShowTheNameAndOwnRank()
    {
        StartLoggedIn();
        List<KTLeaderboardPaginator> pages = Pages();
        GameHost.Click("Canvas/Button_Pride");
        Assert.True(Until(() => pages.Count == 1));
        GameHost.Click(Setup);
        Text range = Component<Text>("Canvas_window/setupPanel(Clone)/range");
        // A rank of 0 is shown as the noRank text.
        string rank = pages[0].myRank == 0 ? TestGame.Say("noRank") : pages[0].myRank.ToString();
        Assert.True(Until(() => range.text == rank));
        Assert.Equal(TaskUserLogin.UserName, Component<Text>("Canvas_window/setupPanel(Clone)/name").text);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void RenameRefusesATakenNameAndCostsFiftyDiamondsAfterTheFirst()
    {
        StartLoggedIn();
        // Given no scores, the rival only takes the name.
        string taken = Rival("T" + Guid.NewGuid().ToString("N").Substring(0, 8));
        string free = "F" + Guid.NewGuid().ToString("N").Substring(0, 8);
        string before = TaskUserLogin.UserName;
        GameHost.Click(Setup);
        GameHost.Click("Canvas_window/setupPanel(Clone)/Button_Rename");
        string window = "Canvas_window/renamePanel(Clone)/window";
        // The first rename costs nothing.
        Assert.Equal("0", Component<Text>(window + "/diaCost").text);

        GameHost.Type(window + "/mainInputField", taken);
        GameHost.Click(window + "/submitBtn");
        // A taken name shows nameExits and leaves the user name as it was.
        Assert.True(Until(() => Component<Text>(window + "/fail").text == TestGame.Say("nameExits")));
        Assert.Equal(before, TaskUserLogin.UserName);

        GameHost.Type(window + "/mainInputField", free);
        // Held so that its destruction can be seen through Unity's null check.
        GameObject panel = GameHost.Find("Canvas_window/renamePanel(Clone)");
        GameHost.Click(window + "/submitBtn");
        Assert.True(Until(() => TaskUserLogin.UserName == free && panel == null));
        Assert.Equal(1, PlayerConfig.GetInstance().getRenameTime());
        // A new game has no diamonds, and none were spent.
        Assert.Equal(0, PlayerConfig.GetInstance().GetDiamonds());

        // The second rename costs 50: refused without them, charged once with them.
        GameHost.Click("Canvas_window/setupPanel(Clone)/Button_Rename");
        Assert.Equal(free, Component<Text>("Canvas_window/setupPanel(Clone)/name").text);
        Assert.Equal("50", Component<Text>(window + "/diaCost").text);
        GameHost.Type(window + "/mainInputField", free + "x");
        // Typing alone, with no diamonds, already shows diamonNotTip.
        Assert.Equal(TestGame.Say("diamonNotTip"), Component<Text>(window + "/fail").text);
        PlayerConfig.GetInstance().AddDiamond(120);
        GameHost.Click(window + "/submitBtn");
        Assert.True(Until(() => TaskUserLogin.UserName == free + "x"));
        // 120 − 50 = 70, charged once.
        Assert.Equal(70, PlayerConfig.GetInstance().GetDiamonds());
        Assert.Equal(2, PlayerConfig.GetInstance().getRenameTime());
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void FeedbackMessageAndReplyAreKeptInTheHistory()
    {
        StartLoggedIn();
        GameHost.Click("Canvas/Button_Feedback");
        // With no messages yet, the first poll finds the chat closed.
        Assert.True(Until(() => Util.GetInt("SessionClose") == 1));
        string text = "help-" + Guid.NewGuid().ToString("N").Substring(0, 6);
        GameHost.Type("Canvas_window/feedBackPanel/mainInputField", text);
        GameHost.Click("Canvas_window/feedBackPanel/sendBtn");
        // The prefs history holds the sent text once the send completes.
        Assert.True(Until(() => Util.GetString("FeedData").Contains(text)));
        Assert.Contains(TestGame.Server.Requests(), r => r.Contains("/FeedBack/send/") && r.Contains(text));
        // The server posts a reply as "staff"; the history stores it as "staff:we hear you".
        TestGame.Server.Reply(TaskMachineCollection.gameSession, "staff", "we hear you");
        Assert.True(Until(() => Util.GetString("FeedData").Contains("staff:we hear you")));
        Transform content = GameHost.Find("Canvas_window/feedBackPanel/feedBackScroll/Content").transform;
        Assert.Contains("we hear you", content.GetChild(content.childCount - 1).Find("SenderName").GetComponent<Text>().text);

        // The history comes back from the prefs after a restart.
        TestGame.Restart();
        Assert.True(Until(() => TaskMachineCollection.gameSession != null));
        GameHost.Click("Canvas/Button_Feedback");
        content = GameHost.Find("Canvas_window/feedBackPanel/feedBackScroll/Content").transform;
        // After the restart, the history is rebuilt from prefs. The sent message is second to
        // last, above the reply.
        Assert.Contains(text, content.GetChild(content.childCount - 2).Find("SenderName").GetComponent<Text>().text);
        Assert.Empty(EngineHost.errors);
    }

    /// <summary>A request whose reply carries a message id that no task waits for.</summary>
    private class StrayTask : HttpTask
    {
        /// <summary>
        /// Set only if a reply is routed to this task.
        /// </summary>
        public bool received;

        public StrayTask()
        {
            // The request below asks with message_id 4243, so its reply carries an id other than
            // this task's 4242.
            msgId = 4242;
        }

        public override WWW Send()
        {
            // The "stray" device id lets the server log show that this request arrived.
            return HttpServers.CreateLeadBoardHttpNewHandler("/User/Login", new Dictionary<string, string> { { "message_id", "4243" }, { "device_id", "stray" } });
        }

        public override void Receive(JSONObject obj)
        {
            received = true;
        }
    }

    [Fact]
    public void DownServerGivesTheErrorReplyAndUnknownRepliesAreDropped()
    {
        StartLoggedIn();
        // Binding port 0 takes a free port. Stopping the listener leaves nothing on it, so
        // connections there are refused.
        System.Net.Sockets.TcpListener probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        probe.Start();
        string down = "http://127.0.0.1:" + ((System.Net.IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        // Points the game at the closed port.
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", down);
        // The failed send appends the text plus sendError to the feedback history.
        HttpServers.RegisterTask(new TaskSendContent("lost"));
        Assert.True(Until(() => Util.GetString("FeedData").Contains("lost" + TestGame.Say("sendError"))));

        // Logged out (as a start without the server leaves it), the button logs in instead of opening the board.
        TaskUserLogin.session = null;
        // With the server still down, this click does not log in.
        GameHost.Click("Canvas/Button_Pride");
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", TestGame.Server.Url);
        GameHost.Click("Canvas/Button_Pride");
        Assert.True(Until(() => TaskUserLogin.session != null));
        // The click that logs in does not open the board; the next click does.
        Assert.False(GameHost.Find("Canvas/RangePanel").activeSelf);
        GameHost.Click("Canvas/Button_Pride");
        Assert.True(GameHost.Find("Canvas/RangePanel").activeSelf);

        StrayTask stray = new StrayTask();
        HttpServers.RegisterTask(stray);
        Assert.True(Until(() => TestGame.Server.Requests().Any(r => r.Contains("/device_id/stray"))));
        // Gives the stray reply time to come in and be dropped.
        Pace(10);
        Assert.False(stray.received);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void BridgeBoardReachesTheScreensOnTheNextFrame()
    {
        TestGame.NewGame();
        List<KTLeaderboardPaginator> pages = Pages();
        KTLeaderboardPaginator page = new KTLeaderboardPaginator();
        page.leaderboardName = "gk_level";
        // The bridge callback does not raise the event at once; the board is passed on during the
        // next frame.
        WindowsBridge.GetGlobalLeadBoardComplete(page);
        Assert.Empty(pages);
        GameHost.Wait(GameHost.Frame);
        // The same instance is passed on, exactly once.
        Assert.Same(page, Assert.Single(pages));
    }
}
