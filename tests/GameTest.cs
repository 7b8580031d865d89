using System;
using System.IO;
using UnityEngine;
using Xunit;

// Tests share the engine's static state (objects, PlayerPrefs, Lean Touch events), so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game afresh from host/, in scene 0, and plays it with the host's commands.</summary>
public abstract class GameTest
{
    protected readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Console.SetError(TextWriter.Null);
        Console.SetOut(output);
        GameManager.missionSelect = 0;
        Commands.Start();
    }

    protected static void Run(params string[] lines)
    {
        foreach (var line in lines) Commands.Execute(line);
    }

    protected static T Live<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

    protected static int Pref(string key) { return PlayerPrefs.GetInt(key); }

    protected static int Scene { get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex; } }

    /// <summary>Runs frames until the condition holds, for at most the given seconds.</summary>
    protected static void RunUntil(Func<bool> done, float seconds = 30)
    {
        for (int i = 0; i < seconds * 60 && !done(); i++) Commands.Frames(1);
    }

    protected static bool Shown(string name) { return Find(name) != null; }

    /// <summary>The active object of that name.</summary>
    protected static GameObject Find(string name)
    {
        foreach (var go in Engine.World()) if (go.name == name && go.activeInHierarchy) return go;
        return null;
    }
}
