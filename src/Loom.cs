using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs queued actions on the main thread: the object holding it is made on first use, and its
/// Update runs everything queued since the last frame.
/// </summary>
public class Loom : MonoBehaviour
{
    private static Loom instance;
    private static List<Action> queued = new List<Action>();

    public static void QueueOnMainThread(Action action)
    {
        lock (queued)
        {
            queued.Add(action);
        }
        if (instance == null)
        {
            GameObject go = new GameObject("Loom");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<Loom>();
        }
    }

    void Update()
    {
        List<Action> running;
        lock (queued)
        {
            running = new List<Action>(queued);
            queued.Clear();
        }
        for (int i = 0; i < running.Count; i++)
        {
            running[i]();
        }
    }
}
