/*
 * Shared base for the scene tests: the constructor resets the engine and the game's static flags,
 * then subscribes to Unity's log so each message is kept with its type, and Dispose unsubscribes.
 * Helpers step frames, look objects up by tag or type, and count or filter the kept messages.
 * Parallel runs are off because this state is static.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the app afresh: an empty engine, the game's flags at their start, the log caught.</summary>
public abstract class scene_test : IDisposable
{
    protected readonly List<(string text, LogType type)> log = new List<(string, LogType)>();

    protected scene_test()
    {
        Engine.Reset();
        game_data.is_game_end = false;
        GameManager1.make_weapon_selection = GameManager1.isMusicMute = GameManager1.isSoundMute = false;
        Application.logMessageReceived += on_log;
    }

    void on_log(string text, string stack, LogType type) => log.Add((text, type));

    public void Dispose() => Application.logMessageReceived -= on_log;

    /// <summary>
    /// Each step passes 1/30 as the frame time.
    /// </summary>
    protected static void frames(int n) { for (int i = 0; i < n; i++) Engine.Frame(1f / 30); }

    protected static GameObject tagged(string tag) => GameObject.FindGameObjectWithTag(tag);

    protected static GameObject[] all(string tag) => GameObject.FindGameObjectsWithTag(tag);

    protected static T find<T>() where T : UnityEngine.Object => (T)UnityEngine.Object.FindObjectOfType(typeof(T));

    protected int count(string text) => log.Count(l => l.text == text);

    protected string[] errors => log.Where(l => l.type == LogType.Error).Select(l => l.text).ToArray();
}
