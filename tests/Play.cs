using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// One run of the host as a player starts it: the host's scenes, a fixed Random seed and an empty
/// save folder. Console output (Debug.Log) and errors are kept; the engine is torn down at the end.
/// </summary>
public sealed class Play : IDisposable
{
    public readonly string SaveFolder = Directory.CreateTempSubdirectory("game-test").FullName;
    public readonly Host Host;
    readonly StringWriter output = new StringWriter();
    readonly StringWriter errors = new StringWriter();
    readonly TextWriter oldOutput = Console.Out;
    readonly TextWriter oldErrors = Console.Error;

    public Play(string scene = "GameScene", int seed = 1, Action<string> beforeStart = null)
    {
        EngineHost.TearDown();
        GameplayManager.isPlaying = false;
        AchievementData.theIngameAchievementTempProgress = default;
        Console.SetOut(output);
        Console.SetError(errors);
        EngineHost.PersistentDataPath = SaveFolder;
        UnityEngine.Random.InitState(seed);
        beforeStart?.Invoke(SaveFolder);
        Scenes.RegisterAll();
        EngineHost.LoadScene(scene);
        Host = new Host(output);
    }

    /// <summary>
    /// Runs typed commands, as the player types them.
    /// </summary>
    public Play Do(params string[] lines)
    {
        foreach (string line in lines)
            Host.Execute(line);
        return this;
    }

    public string Screen => Host.Show();

    public string Log => output.ToString();

    public string Errors => errors.ToString();

    public static SavedData Save => CloudSaveLoadController.theCSLCont.theData;

    /// <summary>
    /// The first component of that type in the scene (of that object name, when one is given).
    /// </summary>
    public static T Find<T>(string name = null) where T : Component
    {
        return EngineHost.Roots.SelectMany(r => r.GetComponentsInChildren<T>()).First(c => name == null || c.name == name);
    }

    public void Dispose()
    {
        EngineHost.TearDown();
        Console.SetOut(oldOutput);
        Console.SetError(oldErrors);
        Directory.Delete(SaveFolder, true);
    }
}
