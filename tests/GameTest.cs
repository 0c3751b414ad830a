using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty world and PlayerPrefs, then plays the example's scene.</summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Open();
    }

    /// <summary>Starts the game anew with these PlayerPrefs (key=value;...).</summary>
    protected static void Open(string prefs = "")
    {
        Engine.Reset();
        foreach (string p in prefs.Split(';', System.StringSplitOptions.RemoveEmptyEntries))
        {
            PlayerPrefs.SetInt(p.Split('=')[0], int.Parse(p.Split('=')[1]));
        }
        Scenes.Load();
        Engine.Frame();
    }

    protected static GameMainCtrl Main { get { return GameMainCtrl.GetSingleton(); } }
    protected static GameRunCtrl Run { get { return Main.gameRunCtrl; } }

    protected static void Do(params string[] lines)
    {
        foreach (string l in lines) Host.Do(l);
    }

    protected static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    protected static string Text(string name)
    {
        return Find<tk2dTextMesh>(name).text;
    }

    protected static string Screen()
    {
        return Host.Show();
    }

    protected static void Menu()
    {
        Do("wait 2", "tap PlayButton", "wait 2.5");
    }

    /// <summary>From the title through the menu's Next buttons into a run.</summary>
    protected static void StartRun()
    {
        Menu();
        Do("tap NextButton", "wait 1", "tap NextButton", "wait 1", "tap NextButton", "wait 1.5");
    }

    /// <summary>Drives on until the custom piece with the pickups lies on the road.</summary>
    protected static void ReachPickups()
    {
        for (int x = 150; x <= 600; x += 150) Do("move Car " + x + " 3", "wait 0.1");
    }
}
