// The start: loads the menu scene, then plays the game from the commands on stdin (see README).
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Engine.PrefsFile("playerprefs.txt");
        Scenes.Load();
        Engine.Frame();
        string line;
        while ((line = Console.ReadLine()) != null && Host.Do(line)) { }
    }
}
