using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game afresh through the host's scenes, with its own prefs file.</summary>
public abstract class GameTest : IDisposable
{
    readonly string prefs = Path.GetTempFileName();

    protected GameTest()
    {
        Engine.Reset();
        PlayerPrefs.path = prefs;
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(7);
        Scenes.Register();
    }

    public void Dispose()
    {
        Engine.Reset();
        File.Delete(prefs);
    }

    protected static void Run(params string[] commands)
    {
        foreach (string c in commands) Program.Run(c);
        Assert.Empty(Engine.errors);
    }

    protected static void Load(string scene)
    {
        Engine.LoadScene(scene);
        Engine.Frame();
    }

    /// <summary>The level as the preloader hands it on, with hints on and the graphics level measured.</summary>
    protected static void Level(int graf = 1, int help = 1)
    {
        PlayerPrefs.SetInt("LANGUAGE", 2);
        PlayerPrefs.SetInt("isgraf0", 1);
        Global.GRAF1 = graf;
        Global.NeedHelp = help;
        Load("18-11");
        // The spawned animals keep away: a test that wants an attack sets its kind hostile.
        Global.isBearEnemy = Global.isWolfEnemy = Global.isBoarEnemy = 0;
    }

    protected static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

    protected static GameObject Go(string name) { return GameObject.Find(name); }

    protected static string Text(string name) { return Go(name).GetComponent<Text>().text; }
}
