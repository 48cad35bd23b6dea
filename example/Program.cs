// The start: loads the scene named on the command line, then takes typed commands.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Facebook.Unity;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// With no argument, the first scene is "GamePlay". Commands run until input ends or "quit"
    /// returns false.
    /// </summary>
    public static void Main(string[] args)
    {
        Host.Start(args.Length > 0 ? args[0] : "GamePlay");
        string line;
        while ((line = Console.ReadLine()) != null && Host.Command(line))
        {
        }
    }
}

/// <summary>Does Unity's part: builds the scene being loaded, runs frames and answers commands.</summary>
public static class Host
{
    /// <summary>
    /// A fixed frame step of 0.02 seconds, i.e. 50 frames per simulated second.
    /// </summary>
    public const float Dt = 0.02f;

    static Host()
    {
        // Clears the old scene's watches, then builds the loaded scene. Only "GamePlay" and "Main
        // Menu" have builders; any other name loads with nothing built.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            Kit.ClearWatches();
            Kit.Print("scene loaded: " + scene.name);
            if (scene.name == "GamePlay")
            {
                GamePlayScene.Build();
            }
            else if (scene.name == "Main Menu")
            {
                MainMenuScene.Build();
            }
        };
        FirebaseAnalytics.events.CollectionChanged += (s, e) => PrintEvents(e.NewItems, (AnalyticsEvent a) => "firebase " + a.name + string.Concat(a.parameters.Select(p => " " + p.name + "=" + p.value)));
        FB.appEvents.CollectionChanged += (s, e) => PrintEvents(e.NewItems, (AppEvent a) => "facebook " + a.logEvent + " " + a.valueToSum + string.Concat(a.parameters.Select(p => " " + p.Key + "=" + p.Value)));
        AppsFlyer.events.CollectionChanged += (s, e) => PrintEvents(e.NewItems, (KeyValuePair<string, Dictionary<string, string>> a) => "appsflyer " + a.Key + string.Concat(a.Value.Select(p => " " + p.Key + "=" + p.Value)));
    }

    /// <summary>One line per analytics event a service stand-in records, as it arrives.</summary>
    private static void PrintEvents<T>(IList added, Func<T, string> describe)
    {
        // NewItems can be null for some collection changes, so the null case prints nothing.
        foreach (T a in added ?? new T[0])
        {
            Kit.Print("analytics: " + describe(a));
        }
    }

    public static void Start(string scene)
    {
        Engine.Reset();
        SceneManager.LoadScene(scene);
        // One frame is run so that the load and the build it triggers take effect before the first
        // command.
        Run(Dt);
    }

    public static void Run(float seconds)
    {
        // The 1e-4 margin keeps float drift from adding a frame: "run 0.1" runs 5 frames, and "run
        // 0" runs none.
        for (float t = 0; t < seconds - 1e-4f; t += Dt)
        {
            Engine.Step(Dt);
            Kit.Report();
        }
    }

    /// <summary>A frame passes first, as between a show and a player's tap.</summary>
    public static bool Tap(string name)
    {
        Run(Dt);
        // GameObject.Find only returns active objects, so a hidden or non-interactable button is
        // reported as missing rather than tapped.
        GameObject go = GameObject.Find(name);
        Button button = go == null ? null : go.GetComponent<Button>();
        if (button == null || !button.interactable)
        {
            Kit.Print("no button to tap: " + name);
            return false;
        }
        Kit.Print("tap " + name);
        button.onClick.Invoke();
        Kit.Report();
        return true;
    }

    public static string Describe(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null)
        {
            return name + ": not found or inactive";
        }
        Text text = go.GetComponent<Text>() ?? go.GetComponentInChildren<Text>();
        return name + ": active=" + go.activeInHierarchy + " pos=" + go.transform.position + (text != null ? " text=\"" + text.text + "\"" : "");
    }

    /// <summary>Runs one command line; false on quit.</summary>
    public static bool Command(string line)
    {
        // Splits off the command word. The rest of the line, trimmed and with surrounding quotes
        // removed, is the argument.
        string[] parts = line.Trim().Split(new[] { ' ' }, 2);
        string arg = parts.Length > 1 ? parts[1].Trim().Trim('"') : "";
        switch (parts[0])
        {
            case "tap":
                Tap(arg);
                break;
            case "run":
                // Parsed with the invariant culture, so "0.5" reads the same in every locale.
                Run(float.Parse(arg, CultureInfo.InvariantCulture));
                break;
            case "print":
                Kit.Print(Describe(arg));
                break;
            case "load":
                SceneManager.LoadScene(arg);
                Run(Dt);
                break;
            case "quit":
                // Before stopping, prints how many exceptions the engine recorded.
                Kit.Print("exceptions: " + Engine.Exceptions.Count);
                return false;
            case "":
                break;
            default:
                Kit.Print("commands: tap NAME, run SECONDS, print NAME, load SCENE, quit");
                break;
        }
        return true;
    }
}
