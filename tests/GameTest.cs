using System;
using System.IO;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh engine with the game started as the host starts it.</summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Engine.Reset();
        GameLanguage._gameTexts = null;
        MainMenuCTL.ExecuteOnMainThread.Clear();
        pnlCTL.ExecuteOnMainThread.Clear();
        pnlWinCTL.ExecuteOnMainThread.Clear();
        Host.Start();
    }

    protected static void Run(params string[] commands)
    {
        foreach (string c in commands) Host.Run(c);
    }

    protected static T Get<T>(string name) => Host.Find(name).GetComponent<T>();
    protected static string Label(string name) => Get<UILabel>(name).text;
    protected static bool Active(string name) => Host.Find(name) != null;
    protected static float Y(string name) => Host.Find(name).transform.localPosition.y;

    /// <summary>Loads a scene as the game does, through SceneManager, and runs its first frames.</summary>
    protected static void Load(string scene, int level = 0)
    {
        if (level > 0) Func._instance.LevelSelect = level;
        SceneManager.LoadScene(scene);
        Engine.Frame();
        Engine.Frame();
    }

    /// <summary>What the game prints while the action runs.</summary>
    protected static string Output(Action action)
    {
        TextWriter old = Console.Out;
        StringWriter s = new StringWriter();
        Console.SetOut(s);
        try { action(); }
        finally { Console.SetOut(old); }
        return s.ToString();
    }
}
