using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game keeps its state in statics, as Unity does: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the game through the example host's commands, as a player does.
static class Player
{
    // A new game on a device whose saved preferences are the given ones ("key", value, ...).
    public static void Launch(params object[] prefs)
    {
        PlayerPrefs.DeleteAll();
        for (int i = 0; i < prefs.Length; i += 2) PlayerPrefs.SetInt((string)prefs[i], (int)prefs[i + 1]);
        Host.Start();
    }

    // A device that has played before: the first-launch reset is done, with these preferences on top.
    public static void Returning(params object[] prefs)
    {
        Launch(new object[] { "LevelSettings21", 1, "Level1", 1 }.Concat(prefs).ToArray());
    }

    // From the menu with the free car (or the car on that page) to the level's briefing.
    public static void Brief(int level, int carPage = 0)
    {
        Host.Click("play");
        Host.Page(carPage);
        Host.Click("selectCar");
        Host.Click("level" + level);
    }

    // On to Play, past the 2.4 s countdown.
    public static void Drive(int level, int carPage = 0)
    {
        Brief(level, carPage);
        Host.Click("ok");
        Host.Wait(2.5f);
    }

    public static bool Shown(string name) { return Host.Find(name) != null; }

    public static string Text(string name) { return Host.Find(name).GetComponent<Text>().text; }

    public static T Get<T>(string name) { return Host.Find(name).GetComponent<T>(); }

    public static string Scene() { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; }

    // Runs frames until the condition holds, for at most the given seconds.
    public static bool WaitFor(Func<bool> condition, float seconds)
    {
        for (int i = 0; i < seconds * 60 && !condition(); i++) Engine.Frame();
        return condition();
    }

    // What the game printed while the action ran.
    public static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }
}
