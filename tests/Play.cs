using System;
using System.IO;
using Example;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: empty saved data, a fresh engine, the program's scenes and its command
/// runner, with what the game prints kept in Log.
/// </summary>
public abstract class Play : IDisposable
{
    protected readonly Host host = new Host();
    protected readonly StringWriter Log = new StringWriter();
    readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
    readonly TextWriter console = Console.Out;

    protected Play()
    {
        StandIn.Reset();
        PlayerPrefs.path = prefs;
        Advertisement.fill = true;
        Social.scores.Clear();
        Scenes.Snap = false;
        Scenes.Register();
        Console.SetOut(Log);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs);
    }

    /// <summary>Runs program commands, one a line.</summary>
    protected void Do(params string[] lines)
    {
        foreach (string line in lines) host.Run(line);
    }

    protected GameObject Find(string nameOrPath) { return host.Find(nameOrPath); }
    protected T Get<T>(string nameOrPath) { return Find(nameOrPath).GetComponent<T>(); }
    protected string Text(string nameOrPath) { return Get<Text>(nameOrPath).text; }
    protected bool Active(string nameOrPath) { return Find(nameOrPath).activeInHierarchy; }
    protected static int Pref(string key) { return PlayerPrefs.GetInt(key); }
    protected static void Set(string key, int value) { PlayerPrefs.SetInt(key, value); }

    /// <summary>The start scene after a first launch whose intro was already seen.</summary>
    protected void Start_Seen()
    {
        Set("Tutorial_First", 1);
        Do("load Start");
    }

    /// <summary>Plays level n from the menu, as a player reaches it (room list, FadeMenu, MapN).</summary>
    protected void Enter_Level(int n)
    {
        Set("UnlockLevel", Math.Max(n, PlayerPrefs.GetInt("UnlockLevel", 1)));
        Start_Seen();
        Do("tap btn_Menu", "wait 3", "tap Room" + n, "wait 2");
        Assert.Equal("Map" + n, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }
}
