// Test support: every test starts a fresh run of the player (engine, host app and game state
// cleared, MainLevel open) with its own preferences folder and a fixed random seed.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Run
{
    public static void Start(int seed = 1, string data = null)
    {
        data = data ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Player.Start(data, seed);
    }

    /// <summary>A fresh run in which the host has unlocked level n (a test's own call), entered from the menu.</summary>
    public static void Enter(int level, int seed = 1)
    {
        Start(seed);
        Host.HostApp.Unlock(level);
        Do("wait 0.1", "click Level" + level, "wait 0.1");
    }

    /// <summary>Runs commands (one a line) and returns what they printed.</summary>
    public static string Do(params string[] lines)
    {
        return string.Concat(lines.Select(Player.Execute));
    }

    /// <summary>The one line `show` would print for the active object NAME (NAME#k the k-th).</summary>
    public static string Shown(string name) { return Player.Describe(Player.Find(name)); }

    public static bool IsActive(string name) { return Player.Active().Any(g => g.name == name); }

    public static T Get<T>(string name) { return Player.Find(name).GetComponent<T>(); }

    public static void Wait(float seconds) { Player.Execute("wait " + seconds.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
}
