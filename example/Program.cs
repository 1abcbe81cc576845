// The start: does the engine's part for the scripts in src/. It registers the loading scene and the
// game scene, loads the first, runs frames at 1/60 s and takes the player's touches, marker events and
// button presses as commands on standard input, one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    static readonly Dictionary<UILabel, string> shown = new Dictionary<UILabel, string>();
    static bool tracked;

    /// <summary>Arguments: game mode (WallShots, CarShots) and throw mode (Arc, Roll, Pitch).</summary>
    public static void Main(string[] args)
    {
        Launch(args);
        Engine.Run(0.1f);
        Report();
        string line;
        while ((line = Console.ReadLine()) != null) Command(line);
        // As Unity does on quit.
        PlayerPrefs.Save();
    }

    public static void Launch(params string[] args)
    {
        ThrowBallOnSwipe.GameMode gameMode = args.Length > 0 ? Enum.Parse<ThrowBallOnSwipe.GameMode>(args[0], true) : ThrowBallOnSwipe.GameMode.WallShots;
        ThrowBallOnSwipe.ThrowModes throwMode = args.Length > 1 ? Enum.Parse<ThrowBallOnSwipe.ThrowModes>(args[1], true) : ThrowBallOnSwipe.ThrowModes.Arc;
        Engine.Boot();
        Screen.width = 640;
        Screen.height = 960;
        shown.Clear();
        tracked = false;
        Engine.levels[0] = Scenes.Loading;
        Engine.levels[1] = () => Scenes.Game(gameMode, throwMode);
        Engine.LoadLevel(0);
    }

    public static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        Console.WriteLine("> " + line);
        float[] n = words.Skip(1).Select(w => { float f; float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out f); return f; }).ToArray();
        DefaultTrackableEventHandler marker = UnityEngine.Object.FindObjectOfType(typeof(DefaultTrackableEventHandler)) as DefaultTrackableEventHandler;
        Vector2 centre = new Vector2(Screen.width / 2, Screen.height / 2);
        switch (words[0])
        {
            case "tap": FingerGestures.Tap(new Vector2(n[0], n[1])); break;
            case "swipe": FingerGestures.Drag(new Vector2(n[0], n[1]), new Vector2(n[2], n[3])); break;
            case "drag": FingerGestures.Drag(centre, centre + new Vector2(n[0], 0)); break;
            case "pinch": FingerGestures.Pinch(n[0]); break;
            case "found":
                // The tracker puts the camera where it sees the marker from, looking along +z.
                Camera.main.transform.position = new Vector3(n[0], n[1], n[2]);
                Camera.main.transform.rotation = Quaternion.identity;
                if (!tracked) marker.OnTrackingFound();
                tracked = true;
                break;
            case "lost":
                if (tracked) marker.OnTrackingLost();
                tracked = false;
                break;
            case "press": MainController.instance.SendMessage(words[1], words.Length > 2 ? (object)bool.Parse(words[2]) : null); break;
            case "later": GameCommunity.Later(); break;
            case "wait": Engine.Run(n[0]); break;
            default: Console.WriteLine("unknown command: " + words[0]); return;
        }
        Engine.Frame();
        Report();
    }

    /// <summary>Prints the menus that are active and each label whose text changed.</summary>
    static void Report()
    {
        MainController game = MainController.instance;
        GameObject[] menus = { game.MainMenu, game.InGameMenu, game.TooCloseMenu, game.EndGameMenu, game.FindTrackerHelpMenu, game.EndGameButton, game.TutorialMenu };
        Console.WriteLine("menus: " + string.Join(", ", menus.Where(m => m.active).Select(m => m.name)));
        foreach (UILabel label in Engine.Scene.Select(g => g.GetComponent<UILabel>()).Where(l => l != null))
        {
            string before;
            if (shown.TryGetValue(label, out before) ? before == label.text : label.text == string.Empty) continue;
            shown[label] = label.text;
            Console.WriteLine(label.name + ": " + label.text);
        }
    }
}
