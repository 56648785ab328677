using System;
using System.IO;
using UnityEngine;
using Xunit;

// The scripts share statics (GameManager.Paused, Time.timeScale), so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from empty PlayerPrefs and loads its scene through the example's builders;
/// what the game prints is kept, and no exception may have been printed by the end.
/// </summary>
public abstract class Play : IDisposable
{
    readonly StringWriter printed = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected Play()
    {
        Scenes.Register();
        Host.Reset();
        Console.SetOut(printed);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Assert.DoesNotContain("Exception:", Printed);
    }

    protected string Printed
    {
        get { return printed.ToString(); }
    }

    protected static void Load(string scene)
    {
        Program.Load(scene);
    }

    protected static GameObject Find(string path)
    {
        return Host.Find(path);
    }

    protected static T Get<T>(string path)
    {
        return Find(path).GetComponent<T>();
    }

    protected static string Text(string path)
    {
        return Get<UILabel>(path).text;
    }

    protected static bool Active(string path)
    {
        return Find(path).activeInHierarchy;
    }

    protected static void Call(string path, string method, object arg = null)
    {
        Find(path).SendMessage(method, arg);
    }

    protected static void Wait(float seconds)
    {
        Host.Run(seconds);
    }

    /// <summary>
    /// With bike "1" chosen in the Store, loads the scene at the mission and plays it past "Go".
    /// </summary>
    protected static void StartMission(int mission = 1)
    {
        PlayerPrefs.SetString("SelectedCar", "1");
        PlayerPrefs.SetInt("Mission", mission);
        Load("Jungle");
        Call("MissionHandler", "PlayThisMission");
        Wait(4.5f);
    }
}
