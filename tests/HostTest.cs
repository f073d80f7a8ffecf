using System;
using UnityEngine;

/// <summary>Resets the host before each test and drives it as a player would.</summary>
public abstract class HostTest
{
    protected HostTest()
    {
        UnityHost.Reset();
        UnityHost.Scenes.AddRange(Scenes.BuildList);
    }

    /// <summary>Loads the scene with its builder and runs its first frame.</summary>
    protected static void Load(string scene, Action build)
    {
        UnityHost.Builders[scene] = build;
        UnityHost.LoadScene(scene);
        UnityHost.Step();
    }

    protected static void Run(float seconds) => UnityHost.Run(seconds);

    protected static void Tap(float x, float y)
    {
        UnityHost.Press(x, y);
        UnityHost.Step();
        UnityHost.Release();
        UnityHost.Step();
    }

    /// <summary>Presses at one point, moves to another and, unless held, releases there.</summary>
    protected static void Drag(float fromX, float fromY, float toX, float toY, bool hold = false)
    {
        UnityHost.Press(fromX, fromY);
        UnityHost.Step();
        UnityHost.Move(toX, toY);
        UnityHost.Step();
        UnityHost.Step();
        if (hold) return;
        UnityHost.Release();
        UnityHost.Step();
    }

    protected static GameObject Find(string name) => UnityHost.Find(name);

    protected static int Saved(string key) => PlayerPrefs.GetInt(key, -99);
}
