using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts the game for a test as the player would: a fresh save folder (or the same one, for a
/// restart), the game's in-memory singletons forgotten as a new process would have them, then the
/// boot scene.
/// </summary>
public static class TestGame
{
    private static readonly string[][] singletons =
    {
        new[] { "PlayerConfig", "ins" }, new[] { "PlayerState", "instance" }, new[] { "StageManager", "ins" },
        new[] { "PropManager", "ins" }, new[] { "AppFacade", "_instance" }, new[] { "TaskUserLogin", "session" },
        new[] { "TaskMachineCollection", "gameSession" }, new[] { "RestrictionManager", "ins" },
        new[] { "PackManager", "currentPack" }, new[] { "LockPanel", "ins" },
    };

    public static string DataPath { get; private set; }

    /// <summary>The game's server stand-in, on this machine for the whole test run.</summary>
    public static readonly GameServer.Server Server = StartServer();

    private static GameServer.Server StartServer()
    {
        GameServer.Server server = GameServer.Server.Start();
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Url);
        return server;
    }

    /// <summary>A first start of the game on a new machine.</summary>
    public static void NewGame()
    {
        DataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(DataPath);
        Restart();
    }

    /// <summary>The game closed and started again with the same save.</summary>
    public static void Restart()
    {
        if (EngineHost.RootObjects().Count > 0)
            EngineHost.Quit();
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", DataPath);
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", Server.Url);
        Assembly game = typeof(PlayerConfig).Assembly;
        foreach (string[] s in singletons)
        {
            Type t = game.GetType(s[0]);
            FieldInfo f = t == null ? null : t.GetField(s[1], BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            if (f != null)
                f.SetValue(null, null);
        }
        typeof(GameView).GetField("cur_rank", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).SetValue(null, -1);
        foreach (FieldInfo f in typeof(HttpServers).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
            if (f.GetValue(null) is IDictionary)
                ((IDictionary)f.GetValue(null)).Clear();
        GameHost.Boot();
        // The start's requests (login, the machine report) are answered before the player's first step.
        Replies();
        GameHost.Wait(GameHost.Frame);
    }

    /// <summary>
    /// Waits until every request the game has sent has its reply (ten seconds at most), so that the
    /// next frame hands each reply on before a later request with the same message id can take its task.
    /// </summary>
    public static void Replies()
    {
        IDictionary pending = (IDictionary)typeof(HttpServers).GetField("m_DownloadingWWWs", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        SpinWait.SpinUntil(() => pending.Values.Cast<WWW>().All(w => w.isDone), 10000);
    }

    /// <summary>A text of the language sheet by its key, as the game shows it.</summary>
    public static string Say(string key)
    {
        return MyLocalization.ins.Translate(AttributeTabel.GetString(key));
    }

    /// <summary>The text of the newest toast on the window canvas.</summary>
    public static string Toast()
    {
        Transform window = GameObject.Find("Canvas_window").transform;
        for (int i = window.childCount - 1; i >= 0; i--)
            if (window.GetChild(i).name == "Toast")
                return window.GetChild(i).GetComponent<Text>().text;
        return null;
    }
}
