using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the example from the main menu, with its own PlayerPrefs file, and fails on any exception
/// the scripts threw.
/// </summary>
public abstract class Play : IDisposable
{
    protected Play()
    {
        Console.SetOut(TextWriter.Null);
        Console.SetError(TextWriter.Null);
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
        Scenes.VideoAdId = Scenes.InterstitialAdId = "";
        Screen.width = 1920;
        Screen.height = 1080;
    }

    public void Dispose()
    {
        File.Delete(PlayerPrefs.path);
        Assert.Empty(Engine.errors);
    }

    /// <summary>Starts at the main menu with these saved values.</summary>
    protected static void Start(params (string key, int value)[] prefs)
    {
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
        Game.Start();
    }

    /// <summary>Starts and plays into level n from its tile.</summary>
    protected static void Level(int n, params (string key, int value)[] prefs)
    {
        Start(prefs);
        Do("click Play", "wait 0.2", "click Tile" + n, "wait 0.1");
    }

    protected static void Do(params string[] commands)
    {
        foreach (string c in commands) Game.Run(c);
    }

    protected static GameObject Find(string name) => Game.Active().FirstOrDefault(g => g.name == name);
    protected static T Get<T>(string name) => Find(name).GetComponent<T>();
    protected static string TextOf(string name) => Get<Text>(name).text;
    protected static int Count(string name) => Game.Active().Count(g => g.name == name);
    protected static string Scene => Engine.scenes[Engine.scene].name;
    protected static Arrow Flying => GameManager.s.Player._bow.arrow.GetComponent<Arrow>();

    /// <summary>Places every rune, so the fire button shows, and shoots straight from Cupid.</summary>
    protected static void Shoot(int runes = 1)
    {
        for (int i = 0; i < runes; i++) Do("click UnusedRune(Clone)");
        Do("click Shoot");
    }

    /// <summary>Taps Cupid and drags behind him to aim up at 45 degrees, so the shot misses everything.</summary>
    protected static void AimUp() => Do("down -20 -5", "move -22 -9", "up");

    protected static Color[] Colors(string name) => Find(name).GetComponent<StarDisplayGUI>().stars.Select(s => s.color).ToArray();
    protected static string[] Sprites(string name) => Game.Active().Where(g => g.name == name).Select(g => g.GetComponent<UnityEngine.UI.Image>().sprite.name).ToArray();

    protected static void Near(Vector2 expected, Vector2 actual, float tolerance = 0.05f) =>
        Assert.True(Vector2.Distance(expected, actual) <= tolerance, $"expected {expected}, got {actual}");
}
