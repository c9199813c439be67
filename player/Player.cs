// The console player: the engine's host part. It sets a scene up, takes commands one a line, runs
// the frames and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Player
{
    /// <summary>Game time run after each command, in seconds.</summary>
    public const float Step = 1f;

    public static void Setup(string scene)
    {
        Engine.Reset();
        switch (scene)
        {
            case "game": Scenes.Game(); break;
            case "saga": Scenes.Saga(); break;
            case "bumper": Scenes.Bumper(); break;
            case "hex": Scenes.Hex(); break;
            default: throw new ArgumentException("unknown scene " + scene + " (game, saga, bumper, hex)");
        }
        Engine.Frame(1f / 60f);
    }

    /// <summary>Carries out one command, runs the frames for a while and prints the screen.</summary>
    public static void Execute(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        Console.WriteLine("> " + line.Trim());
        float seconds = Step;
        switch (words[0])
        {
            case "press": Press(string.Join(" ", words.Skip(1))); break;
            case "tile": Scenes.PressTile(Int(words[1]), Int(words[2])); break;
            case "down": Input.MouseDown(Point(words)); break;
            case "move": Input.MouseMove(Point(words)); break;
            case "up": Input.MouseUp(Point(words)); break;
            case "wait": seconds = float.Parse(words[1], CultureInfo.InvariantCulture); break;
            case "show": seconds = 0; break;
            case "quit": Application.Quit(); return;
            default: Console.WriteLine("commands: press NAME, tile X Y, down X Y, move X Y, up X Y, wait SECONDS, show, quit"); return;
        }
        Engine.Run(seconds);
        Console.Write(Engine.Render());
    }

    private static int Int(string s) => int.Parse(s, CultureInfo.InvariantCulture);
    private static Vector3 Point(string[] w) => new Vector3(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture));

    /// <summary>The active objects in drawing order, the topmost last.</summary>
    public static List<GameObject> Shown()
    {
        var list = new List<GameObject>();
        void Walk(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            list.Add(go);
            foreach (Transform child in go.transform) Walk(child.gameObject);
        }
        foreach (var root in Engine.Roots.ToList()) Walk(root);
        return list;
    }

    /// <summary>Presses the topmost button (or pointer-down trigger) shown under that name.</summary>
    public static void Press(string name)
    {
        var target = Shown().LastOrDefault(go => go.name.Replace("(Clone)", "") == name
            && (go.GetComponent<Button>() != null || go.GetComponent<EventTrigger>() != null));
        if (target == null)
        {
            Console.WriteLine("nothing to press named " + name);
            return;
        }
        if (target.GetComponent<Button>() is Button button) button.onClick.Invoke();
        else target.GetComponent<EventTrigger>().Trigger(EventTriggerType.PointerDown);
    }
}
