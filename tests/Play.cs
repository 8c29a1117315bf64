using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game afresh from the example's start, with its own saved values, and plays it by commands.
public abstract class Play : IDisposable
{
    /// <summary>
    /// A fresh prefs file per test keeps saved values from leaking between tests.
    /// </summary>
    readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");

    protected Play() => Game.Start(prefs);
    public void Dispose() => File.Delete(prefs);

    protected static string Do(params string[] lines)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        // Restoring in finally keeps the console intact when a command throws.
        try { foreach (string line in lines) Game.Run(line); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    protected static GameObject Find(string name) => GameObject.Find(name);
    protected static string Text(string name) => Find(name).GetComponent<Text>().text;
    protected static bool Pressable(string name) => Find(name).GetComponent<Button>().interactable;
    protected static GameObject Player => GameObject.FindGameObjectWithTag("Player");
    protected static GameObject[] Others => GameObject.FindGameObjectsWithTag("MPlayer");
    protected static int Coins => PlayerPrefs.GetInt("Coins");
    /// <summary>
    /// Reads the tab-separated file directly as type, key, value; throws if the key was never
    /// saved.
    /// </summary>
    protected static string Saved(string key) => File.ReadAllLines(Engine.prefsFile).First(l => l.Split('\t')[1] == key).Split('\t')[2];
    /// <summary>
    /// The speed label starts with the number, followed by the unit.
    /// </summary>
    protected static float Kmh => float.Parse(Text("speedt").Split(' ')[0]);

    // Single race on the first track, one lap.
    protected static void Race(int lap = 1) => Do("click Single Player", "click Next", "click Track0", "click Lap" + lap);
}
