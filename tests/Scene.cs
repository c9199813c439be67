using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine is one static scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Sets a scene up as the player does, with settings in a file of its own and Random seeded.</summary>
public static class Scene
{
    public static void Start(string scene, bool keepSettings = false, int seed = 1)
    {
        // Setting the path reads the settings file anew, as a new run of the player does.
        PlayerPrefs.path = keepSettings ? PlayerPrefs.path
            : Path.Combine(Path.GetTempPath(), "tests-playerprefs-" + Guid.NewGuid() + ".json");
        UnityEngine.Random.InitState(seed);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Player.Setup(scene);
    }

    /// <summary>Runs player commands and answers what they printed.</summary>
    public static string Run(params string[] commands)
    {
        var output = new StringWriter();
        TextWriter original = Console.Out;
        Console.SetOut(output);
        try
        {
            foreach (string command in commands) Player.Execute(command);
        }
        finally
        {
            Console.SetOut(original);
        }
        Assert.Empty(Engine.Errors);
        return output.ToString();
    }

    public static T Find<T>() where T : Component
    {
        foreach (GameObject go in Player.Shown())
            if (go.GetComponent<T>() is T found) return found;
        return null;
    }
}
