using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example's scenes from a fresh engine and a PlayerPrefs file of the test's own, and
/// plays them with the example's commands; what the game prints is kept in Output.
/// </summary>
public abstract class Play
{
    readonly StringWriter output = new StringWriter();
    protected string Output => output.ToString();

    protected Play()
    {
        Engine.Reset();
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
        Scenes.Register();
        Console.SetOut(output);
    }

    // Opens a scene with saved prefs such as "LevelSelected=2", and plays its first frame.
    protected void Start(string scene, params string[] prefs)
    {
        foreach (var pref in prefs) PlayerPrefs.SetInt(pref.Split('=')[0], int.Parse(pref.Split('=')[1]));
        Engine.LoadScene(scene);
        Engine.Frame();
    }

    // Opens MainGame on a level after the first launch, with the tutorial done unless prefs say otherwise.
    protected void Level(int level, params string[] prefs)
    {
        Start("MainGame", new[] { "settingsDone0005=1", "FirstPlay=1", "LevelSelected=" + level }.Concat(prefs).ToArray());
    }

    protected static void Do(params string[] lines)
    {
        foreach (var line in lines) Commands.Run(line);
    }

    protected static GameObject Obj(string name) => Commands.Lookup(name);
    protected static T Get<T>(string name) => Obj(name).GetComponent<T>();
    protected static bool Active(string name) => Obj(name).activeInHierarchy;
}
