/*
 * Helpers that every test imports: Launch starts the game on a prefs file and captures console
 * output, Lines feeds command lines to Game.Run, and ToCars and ToRace walk the menu to the car
 * canvas or into a level. Tests run one at a time because the game, PlayerPrefs, Time.timeScale
 * and the console writers are shared by the whole process.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the example does, each test with saved ints of its own, and keeps what it logs and prints.
static class Play
{
    /// <summary>
    /// Log holds the console error stream, where the tests look for the MoPub, Analytics and other
    /// Debug.Log lines; Printed holds standard output, where the open lines appear.
    /// </summary>
    public static StringWriter Log, Printed;

    /// <summary>
    /// Each call gives a new file name in the temp folder, so the game starts with no saved ints;
    /// passing the same path to a second Launch acts as a restart.
    /// </summary>
    public static string NewPrefs() => Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");

    public static UIManager Launch(string prefs = null)
    {
        // The writers are swapped before Game.Start so that the start-up banner, interstitial and
        // screen lines land in the new Log.
        Console.SetError(Log = new StringWriter());
        Console.SetOut(Printed = new StringWriter());
        Game.Start(prefs ?? NewPrefs());
        return UIManager.Instance;
    }

    public static void Lines(params string[] lines)
    {
        foreach (var line in lines) Game.Run(line);
    }

    public static UIManager ToCars(int map)
    {
        var ui = Launch();
        Lines("_NextVanvas", "_SelectMap " + map, "_NextVanvas");
        return ui;
    }

    public static UIManager ToRace(int map, int car, int level)
    {
        var ui = ToCars(map);
        Lines("_SelectCar " + car, "_SelectLevelButton " + level);
        return ui;
    }

    public static bool Shown(string field) => Game.UI(field).activeInHierarchy;
    public static GameObject Car => GameObject.FindWithTag("Player");
    public static AudioSource Music => GameObject.Find("MusicManager").GetComponent<AudioSource>();
    public static AudioSource Sound => GameObject.Find("AudioManager").GetComponent<AudioSource>();
}
