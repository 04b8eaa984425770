// The host's part of the engine (what the Unity player would do): it loads the boot scene, runs
// frames, and delivers the player's clicks, drags and typing to objects named by their path.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class GameHost
{
    public const float Frame = 0.05f;

    /// <summary>Starts a fresh engine on the boot scene and runs its first frame.</summary>
    public static void Boot()
    {
        EngineHost.Reset();
        EngineHost.sceneLoader = Scenes.Load;
        EngineHost.prefabLoader = Scenes.Prefab;
        Scenes.Load("GK1");
        EngineHost.Step(Frame);
    }

    /// <summary>An object by its path from a root, or by name among the active objects.</summary>
    public static GameObject Find(string path)
    {
        return EngineHost.Find(path) ?? GameObject.Find(path);
    }

    public static bool Click(string path)
    {
        bool done = EngineHost.Click(Find(path));
        EngineHost.Step(Frame);
        return done;
    }

    public static bool Drag(string from, string to)
    {
        bool done = EngineHost.Drag(Find(from), Find(to));
        EngineHost.Step(Frame);
        return done;
    }

    public static bool Type(string path, string text)
    {
        GameObject go = Find(path);
        InputField field = go == null ? null : go.GetComponent<InputField>();
        if (field == null)
            return false;
        field.Type(text);
        EngineHost.Step(Frame);
        return true;
    }

    public static void Wait(float seconds)
    {
        EngineHost.Run(seconds, Frame);
    }

    /// <summary>
    /// Runs one typed command: click PATH, drag PATH > PATH, type PATH = TEXT, wait SECONDS, tree, all.
    /// </summary>
    public static string Command(string line)
    {
        line = line.Trim();
        int space = line.IndexOf(' ');
        string verb = space < 0 ? line : line.Substring(0, space);
        string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
        switch (verb)
        {
            case "click":
                return Click(rest) ? "clicked " + rest : "no active object " + rest;
            case "drag":
                string[] ends = rest.Split('>');
                if (ends.Length != 2)
                    return "usage: drag PATH > PATH";
                return Drag(ends[0].Trim(), ends[1].Trim()) ? "dragged" : "no active object " + ends[0].Trim();
            case "type":
                int eq = rest.IndexOf('=');
                if (eq < 0)
                    return "usage: type PATH = TEXT";
                return Type(rest.Substring(0, eq).Trim(), rest.Substring(eq + 1).Trim()) ? "typed" : "no input field " + rest;
            case "wait":
                float seconds;
                if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                    return "usage: wait SECONDS";
                Wait(seconds);
                return "waited " + rest + " s";
            case "tree":
                return EngineHost.Tree(true);
            case "all":
                return EngineHost.Tree(false);
            default:
                return "commands: click PATH | drag PATH > PATH | type PATH = TEXT | wait SECONDS | tree | all | quit";
        }
    }
}
