using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays a new run of the game, on a prefs file of its own.</summary>
static class Play
{
    public static string PrefsFile;

    /// <summary>A new run: fresh engine and game statics, these prefs saved, the main menu loaded.</summary>
    public static void Start(params (string key, object value)[] prefs)
    {
        PrefsFile = Path.GetTempFileName();
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", PrefsFile);
        Driver.Reset();
        foreach (var field in typeof(ControllerPlayer).Assembly.GetTypes()
                     .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                     .Where(f => !f.IsLiteral && !f.IsInitOnly))
            field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
        foreach (var (key, value) in prefs)
        {
            if (value is float f)
                PlayerPrefs.SetFloat(key, f);
            else
                PlayerPrefs.SetInt(key, (int)value);
        }
        PlayerPrefs.Save();
        Scenes.Register();
        Driver.Load("MainMenu");
    }

    /// <summary>Chooses the map in the menu and plays its first frame.</summary>
    public static void Map(int number, params (string key, object value)[] prefs)
    {
        Start(prefs);
        Do("click MenuApgM" + number, "click MapLoad", "wait 0.04");
        Assert.Equal("Map" + number, Application.loadedLevelName);
    }

    /// <summary>Runs the typed commands and returns the screen after them.</summary>
    public static string Do(params string[] commands)
    {
        foreach (var command in commands)
            Commands.Run(command);
        return Commands.Screen();
    }

    /// <summary>What was saved to the prefs file, read as a new run would.</summary>
    public static string Saved(string key) =>
        File.ReadAllLines(PrefsFile).Select(l => l.Split('\t')).Where(l => l[0] == key).Select(l => l[2]).SingleOrDefault();

    /// <summary>The names on the screen's "shown:" line.</summary>
    public static string[] Shown(string screen) =>
        screen.Split('\n').Single(l => l.StartsWith("shown:")).Split(' ', StringSplitOptions.RemoveEmptyEntries).Skip(1).ToArray();

    public static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);

    public static GameObject[] Enemies => Tagged("TankVrag");

    public static GameObject Named(string name) => Driver.LiveObjects.FirstOrDefault(o => o.name == name);

    /// <summary>The enemies' entry points, 1 to 4.</summary>
    public static readonly Vector3[] Entries = { new Vector3(-2, 1, 0), new Vector3(2, 1, 0), new Vector3(-2, -1, 0), new Vector3(2, -1, 0) };

    /// <summary>The entry points' spawn scripts, provNull to provNull4.</summary>
    public static MonoBehaviour[] Guards =>
        Driver.LiveObjects.SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(s => s.GetType().Name.StartsWith("provNull")).ToArray();

    public static GObjectsControl Control => Named("GObjectsControl").GetComponent<GObjectsControl>();

    /// <summary>
    /// Map 1 with a fixed roll: at 8 s the first enemy has turned right in its corner zone and
    /// drives along the top; the player then stands in its way.
    /// </summary>
    public static void Ambush()
    {
        Map(1);
        Random.seed = 0;
        Do("wait 8");
        Scenes.player.transform.position = Enemies[0].transform.position + new Vector3(2, 0, 0);
    }

    /// <summary>An enemy rocket lands on the player.</summary>
    public static void Shot()
    {
        Object.Instantiate(Enemies[0].GetComponent<IITankVrag>().raketaTankVrag, Scenes.player.transform.position, Quaternion.identity);
        Do("wait 0.02");
    }
}
