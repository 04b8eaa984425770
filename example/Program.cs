// The example host: starts the game's server stand-in on this machine (unless GAME_SERVER_URL
// points elsewhere), boots the game and reads commands from standard input until the game quits.
using System;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        GameServer.Server server = null;
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER_URL")))
        {
            server = GameServer.Server.Start();
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Url);
        }
        GameHost.Boot();
        GameHost.Wait(1f);
        Console.WriteLine("levels loaded: " + StageManager.GetInstance().StageCount + ", props loaded: " + PropDAO.Instance.GetAllProps().Count);
        Console.WriteLine(EngineHost.Tree(true));
        // Ends when the game quits (Application.Quit), as the engine's player does.
        string line;
        while (!EngineHost.quitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            if (line.Trim().Length > 0)
                Console.WriteLine(GameHost.Command(line));
        }
        if (!EngineHost.quitRequested)
            EngineHost.Quit();
        if (server != null)
            server.Stop();
        return 0;
    }
}
