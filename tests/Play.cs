using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts scenes through the example host, as the start does, and keeps what it prints.</summary>
public static class Play
{
    public static readonly List<string> Lines = new List<string>();

    public static void Start(string scene)
    {
        Lines.Clear();
        Kit.Print = Lines.Add;
        Host.Start(scene);
    }

    /// <summary>Starts the Main Menu, selects a level in the profile, then loads GamePlay.</summary>
    public static GameController Level(int level)
    {
        Start("Main Menu");
        PlayerPrefs.SetInt("CurrentLevelSelect", level);
        Host.Command("load GamePlay");
        return GameController.Instance;
    }

    /// <summary>Runs frames until the condition holds or the time is up; true when it held.</summary>
    public static bool Until(System.Func<bool> done, float seconds)
    {
        for (float t = 0; t < seconds; t += Host.Dt)
        {
            if (done())
            {
                return true;
            }
            Host.Run(Host.Dt);
        }
        return done();
    }
}
